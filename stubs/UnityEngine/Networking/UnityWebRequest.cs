// Stand-in for the engine's UnityEngine.Networking UnityWebRequest (real HTTP GET, completed on the main loop).
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError
        }

        private UnityWebRequest(string url)
        {
            this.url = url;
        }

        public string url { get; }
        public Result result { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        /// <summary>
        /// Nothing native to release here: the response is closed as soon as it is read.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Fetches on a worker thread; the result is filled in and the operation finished on the
        /// thread that sent it, through its SynchronizationContext (the engine's main loop).
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var operation = new UnityWebRequestAsyncOperation();
            var mainLoop = SynchronizationContext.Current ?? new SynchronizationContext();
            var address = Rewrite(url);
            ThreadPool.QueueUserWorkItem(_ =>
            {
                var (fetched, text, message) = Fetch(address);
                mainLoop.Post(__ =>
                {
                    result = fetched;
                    downloadHandler.text = text;
                    error = message;
                    operation.Finish();
                }, null);
            });
            return operation;
        }

        /// <summary>
        /// STANDIN_URL_REWRITE="PREFIX=REPLACEMENT" points a URL prefix elsewhere (a server on this machine).
        /// </summary>
        private static string Rewrite(string address)
        {
            var rule = Environment.GetEnvironmentVariable("STANDIN_URL_REWRITE");
            var split = rule?.IndexOf('=') ?? -1;
            if (split <= 0 || !address.StartsWith(rule.Substring(0, split), StringComparison.Ordinal))
                return address;

            return rule.Substring(split + 1) + address.Substring(split);
        }

        private static (Result, string, string) Fetch(string address)
        {
            try
            {
                using (var response = WebRequest.Create(address).GetResponse())
                    return (Result.Success, Read(response), null);
            }
            catch (WebException e) when (e.Response is HttpWebResponse response)
            {
                using (response)
                    return (Result.ProtocolError, Read(response), $"HTTP/1.1 {(int)response.StatusCode} {response.StatusDescription}");
            }
            catch (Exception e)
            {
                // No answer from the host (name, connection or transport failure).
                return (Result.ConnectionError, string.Empty, e.Message);
            }
        }

        private static string Read(WebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }
}

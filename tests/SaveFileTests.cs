/*
 * Covers the save-file formats: key:value prefs text, JSON-backed object files, encrypted files on
 * disk through the SaveFiles registry, the encryption key-length rule, and PNG metadata that
 * yields an island seed. Most files are loaded from and saved to strings directly. The encrypted
 * test instead writes under the fresh data folder and reloads after the registry is cleared.
 */
using System.Collections.Generic;
using System.IO;
using NorvaLio;
using NorvaLio.Files;
using NorvaLio.Savefiles;
using ShutterStroll.Photos;
using UnityEngine;
using Xunit;

public class SaveFileTests
{
    [Fact]
    public void PrefsFileParsesLinesAndFallsBackOnMissingOrBadValues()
    {
        var prefs = new PrefsSaveFile("config", false);
        // The text mixes CRLF and LF endings, a value that fails to parse and a line with no
        // colon. LoadData must accept it all without throwing.
        prefs.LoadData("width:1280\r\nfullscreen:False\nvolume:0.5\nbroken:abc\nnoSeparator\n");

        Assert.Equal(1280, prefs.GetInt("width", 0));
        // The stored text "False" parses to false even though the fallback is true.
        Assert.False(prefs.GetBool("fullscreen", true));
        Assert.Equal(0.5f, prefs.GetFloat("volume", 1f));
        // The unparsable "abc" makes GetInt return the fallback 7.
        Assert.Equal(7, prefs.GetInt("broken", 7));
        Assert.True(prefs.GetBool("missing", true));
        // A null fallback for an absent key comes back as null, and setting null afterwards must
        // not throw.
        Assert.Null(prefs.GetString("name", null));
        prefs.SetString("name", null);

        // A missing key keeps its fallback, so the next save writes it.
        string saved = prefs.SaveData();
        Assert.Contains("missing:True", saved);
        // SaveData adds a saveVersion:1 line beside the stored keys.
        Assert.Contains("saveVersion:1", saved);
        var reloaded = new PrefsSaveFile("config", false);
        reloaded.LoadData(saved);
        Assert.Equal(1280, reloaded.GetInt("width", 0));
    }

    [Fact]
    public void ObjectFileKeepsItsObjectAsJson()
    {
        var file = new ObjectSaveFile("memories", false);
        file.LoadData("");
        // Empty text makes GetData return null rather than throw.
        Assert.Null(file.GetData<Dictionary<int, string>>());

        file.SetData(new Dictionary<int, string> { { 42, "cove" } });
        var reloaded = new ObjectSaveFile("memories", false);
        reloaded.LoadData(file.SaveData());
        // The int dictionary keys survive the JSON round trip.
        Assert.Equal("cove", reloaded.GetData<Dictionary<int, string>>()[42]);

        // Loaded and saved again without being read, it keeps its text.
        var unread = new ObjectSaveFile("memories", false);
        unread.LoadData(file.SaveData());
        // An unread file must write back exactly the text it loaded.
        Assert.Equal(file.SaveData(), unread.SaveData());
    }

    [Fact]
    public void EncryptedFileIsUnreadableOnDiskAndReadBackAfterARestart()
    {
        string dir = TestSupport.FreshStart();
        // The registry saves this file as data/memories.spkl under the folder that FreshStart
        // returns.
        var file = SaveFiles.GetSaveFile<ObjectSaveFile>("memories", true);
        file.SetData(new List<string> { "secret island" });
        SaveFiles.SaveAll();

        string onDisk = File.ReadAllText(Path.Combine(dir, "data", "memories.spkl"));
        Assert.DoesNotContain("secret", onDisk);

        // Clearing the registry makes the next GetSaveFile read from disk, as after a restart.
        TestSupport.ForgetSaveFiles();
        var again = SaveFiles.GetSaveFile<ObjectSaveFile>("memories", true);
        Assert.Equal("secret island", again.GetData<List<string>>()[0]);
    }

    [Fact]
    public void EncryptionPadsShortKeysAndCutsLongOnes()
    {
        // The three-character key must match its sixteen-character form, "key" followed by
        // thirteen K. A nineteen-character key must act as its first sixteen.
        string cipher = Encryption.Encrypt("text", "key");
        Assert.Equal("text", Encryption.Decrypt(cipher, "keyKKKKKKKKKKKKK"));

        cipher = Encryption.Encrypt("text", "0123456789abcdefXYZ");
        Assert.Equal("text", Encryption.Decrypt(cipher, "0123456789abcdef"));
    }

    [Fact]
    public void PhotoMetadataReadsBackTheValueSetInMemory()
    {
        string path = Path.GetTempFileName();
        // A 4 by 4 texture encoded as PNG gives a real image file at the temp path.
        File.WriteAllBytes(path, new Texture2D(4, 4).EncodeToPNG());
        var metadata = new ImageMetadata(path);

        metadata.SetMetaData(ImageMetadata.Metadata.Comment, "0031415926ABCDEF");
        Assert.Equal("0031415926ABCDEF", metadata.GetMetaData(ImageMetadata.Metadata.Comment));
        // The test expects GetSeedFromMetadata to read the seed 31415926 from that comment text.
        Assert.Equal(31415926, PhotoAuthentication.GetSeedFromMetadata(metadata));

        // A plain PNG holds no property to start from.
        File.WriteAllBytes(path, System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNgAAAAAgABSK+kcQAAAABJRU5ErkJggg=="));
        // A fresh ImageMetadata reads the replaced file, and a value set in memory must still read
        // back.
        var plain = new ImageMetadata(path);
        plain.SetMetaData(ImageMetadata.Metadata.Comment, "0031415926ABCDEF");
        Assert.Equal("0031415926ABCDEF", plain.GetMetaData(ImageMetadata.Metadata.Comment));

        // Waiting for the file lasts while another holder locks it.
        System.Threading.Tasks.Task waiting;
        // FileShare.None takes the file exclusively, so WaitForFileFree must still be pending
        // inside the using block. After the handle closes, it must complete within 3 seconds of
        // host time.
        using (File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
        {
            waiting = plain.WaitForFileFree(path);
            Assert.False(waiting.IsCompleted);
        }
        Assert.True(EngineHost.RunUntil(() => waiting.IsCompleted, 3f));
    }
}

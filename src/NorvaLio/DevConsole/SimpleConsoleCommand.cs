/*
 * Wraps a delegate as a console command without needing a MonoBehaviour: the constructor passes
 * id, description, format and the close flag to the base command and keeps the delegate, and
 * Process later calls it.
 */
using System;

namespace NorvaLio.DevConsole
{
    /// <summary>
    /// A simple console command, no monobehaviour required
    /// </summary>
    public class SimpleConsoleCommand : DevConsoleCommand
    {
        private Func<string[], string> command;

        /// <summary>
        /// Create a simple console command
        /// </summary>
        /// <param name="id">The id used to look up the function</param>
        /// <param name="description">A description of what the command does</param>
        /// <param name="format">How the command can be formated</param>
        /// <param name="command">The command to perform</param>
        public SimpleConsoleCommand(string id, string description, string format, Func<string[], string> command, bool closeafter = false)
            : base(id, description, format, closeafter)
        {
            this.command = command;
        }

        public override string Process(string[] args)
        {
            // With a null delegate this returns null instead of throwing.
            return command?.Invoke(args);
        }
    }
}

using System.Collections.Generic;
using System.Linq;

namespace NorvaLio.DevConsole
{
    /// <summary>
    /// Base of console commands. Constructing one registers it under its id, so a later command
    /// with the same id replaces the earlier one.
    /// </summary>
    public abstract class DevConsoleCommand
    {
        private static readonly Dictionary<string, DevConsoleCommand> commands = new Dictionary<string, DevConsoleCommand>();

        public readonly string id;
        public readonly string description;
        public readonly string format;
        public readonly bool closeafter;

        protected DevConsoleCommand(string id, string description, string format, bool closeafter)
        {
            this.id = id;
            this.description = description;
            this.format = format;
            this.closeafter = closeafter;
            commands[id] = this;
        }

        public abstract string Process(string[] args);

        /// <summary>
        /// Runs a typed line: the first word picks the command, the other words are its arguments.
        /// </summary>
        public static string Execute(string line)
        {
            var words = line.Split(' ');

            if (!commands.TryGetValue(words[0], out var command))
            {
                return $"Unknown command '{words[0]}'.";
            }

            return command.Process(words.Skip(1).ToArray());
        }
    }
}

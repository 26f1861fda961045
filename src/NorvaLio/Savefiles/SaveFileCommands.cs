/*
 * Defines the saveset console command, which stores a string value under a key in a named,
 * unencrypted prefs save file.
 */
using NorvaLio;
using NorvaLio.DevConsole;
using NorvaLio.Savefiles;

namespace NorvaLio.Savefiles
{
    public class SaveFileCommands
    {
        private const string saveSetFormat = "<file:string> <key:string> <value:string>";

        public static void ActivateCommands()
        {
            new SimpleConsoleCommand("saveset", "Set a persistent game value", saveSetFormat, SaveSet);
        }

        public static string SaveSet(string[] args)
        {
            // Any other argument count returns the format text as a usage hint and changes
            // nothing.
            if (args.Length != 3)
            {
                return saveSetFormat;
            }

            SaveFiles.GetSaveFile<PrefsSaveFile>(args[0]).SetString(args[1], args[2]);
            return $"Set {args[1]} to {args[2]} in {args[0]}";
        }
    }
}

using NorvaLio;
using NorvaLio.DevConsole;
using NorvaLio.Savefiles;

namespace NorvaLio.Savefiles
{
    public class SaveFileCommands
    {
        public static void ActivateCommands()
        {
            new SimpleConsoleCommand("saveset", "Set a persistent game value", null, SaveSet);
        }

        public static string SaveSet(string[] args)
        {
            return string.Empty;
        }
    }
}

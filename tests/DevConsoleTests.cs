/*
 * Runs typed lines through DevConsoleCommand.Execute, which picks a command by the line's first
 * word and hands it the remaining words. Commands take effect when constructed. The save test
 * needs a fresh data folder and an initialized SaveManager before saveset answers, and
 * SaveFiles.SaveAll before the file holds the value.
 */
using System.IO;
using NorvaLio.DevConsole;
using NorvaLio.Savefiles;
using ShutterStroll.Management;
using UnityEngine;
using Xunit;

public class DevConsoleTests
{
    [Fact]
    public void TypedLinePicksTheCommandByItsFirstWordAndALaterIdReplacesAnEarlierOne()
    {
        new SimpleConsoleCommand("echo", "Echo the arguments.", "<words>", args => string.Join("+", args));
        Assert.Equal("a+b", DevConsoleCommand.Execute("echo a b"));

        new SimpleConsoleCommand("echo", "Count the arguments.", null, args => args.Length + " words");
        Assert.Equal("1 words", DevConsoleCommand.Execute("echo a"));

        // An unknown first word gives a message rather than an exception, and the message names
        // only that word.
        Assert.Equal("Unknown command 'nosuch'.", DevConsoleCommand.Execute("nosuch 1"));
    }

    [Fact]
    public void SaveSetFromTheSaveManagerSetsAPrefsValueThatSaveFilesWrites()
    {
        string dir = TestSupport.FreshStart();
        new GameObject("Save").AddComponent<SaveManager>().Initialize(null);

        // With the value missing, saveset answers its argument pattern instead of setting
        // anything.
        Assert.Equal("<file:string> <key:string> <value:string>", DevConsoleCommand.Execute("saveset config width"));
        Assert.Equal("Set width to 800 in config", DevConsoleCommand.Execute("saveset config width 800"));

        SaveFiles.SaveAll();
        Assert.Contains("width:800", File.ReadAllText(Path.Combine(dir, "data", "config.spkl")));
    }
}

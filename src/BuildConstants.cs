/*
 * Holds compile-time build settings: a version string, a build timestamp built from a raw tick
 * count, and enum-typed constants that mark this build as an Itch release for PC on Windows x64
 * with no distribution.
 */
using System;

public static class BuildConstants
{
    public const string version = "1.4.2";
    public static readonly DateTime buildDate = new DateTime(637819317911889798);

    public enum ReleaseType
    {
        None,
        Development,
        Steam,
        Itch
    }

    public enum Platform
    {
        None,
        PC,
        macOS,
        Linux
    }
    
    public enum Architecture
    {
        None,
        Windows_x64,
        macOS,
        Linux_x64
    }
    
    public enum Distribution
    {
        None
    }
    
    public const ReleaseType releaseType = ReleaseType.Itch;
    public const Platform platform = Platform.PC;
    public const Architecture architecture = Architecture.Windows_x64;
    public const Distribution distribution = Distribution.None;
}

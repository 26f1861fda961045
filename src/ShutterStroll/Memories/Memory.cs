using System;
using UnityEngine;

namespace ShutterStroll.Memories
{
    /// <summary>
    /// Serializable so memories can be written to the memories save file.
    /// </summary>
    [System.Serializable]
    public struct Memory
    {
        public int Seed;            // Actual seed
        public string Comment;      // Users comment
        public string thumbPath;    // Thumb to use, can either be in its own file or part of the photo metadata
        public long TimeStamp;      // When the memory was created
        public int Flags;           // Flags that the memory offers

        public Memory(int seed)
        {
            Seed = seed;
            // Ticks of local time, counted in 100 ns units.
            TimeStamp = DateTime.Now.Ticks;
            Comment = string.Empty;
            thumbPath = string.Empty;
            Flags = 0;
        }
    }
}

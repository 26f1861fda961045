/*
 * Array helpers that build new arrays and leave the source unchanged: a shuffle driven by a
 * caller-supplied System.Random, and an inclusive sub-range copy with clamped bounds.
 */
using System;
using System.Collections.Generic;

namespace NorvaLio.Extensions
{
    public static class ArrayExtensions
    {
        public static T[] Shuffle<T>(this T[] array, System.Random random)
        {
            var alist = new List<T>(array);

            var result = new List<T>(array.Length);
            // Drawing a random remaining element on each pass gives every ordering the same
            // chance, and the same seed yields the same order.
            while (alist.Count > 0)
            {
                var index = random.Next(alist.Count);
                result.Add(alist[index]);
                alist.RemoveAt(index);
            }
            return result.ToArray();
        }

        public static T[] GetRange<T>(this T[] array, int start, int end)
        {
            start = start < 0 ? 0 : start;
            start = start >= array.Length ? array.Length : start;
            // Both indexes are inclusive and clamped: for length 5, start 1 and end 9 give end 4
            // and copy elements 1 to 4, while a start of 7 yields an empty array.
            end = end >= array.Length ? array.Length - 1 : end;
            end = end < start ? start : end;
            var newArray = new T[Math.Min((end - start) + 1, array.Length - start)];
            Array.Copy(array, start, newArray, 0, newArray.Length);
            return newArray;
        }
    }
}

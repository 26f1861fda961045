/*
 * Asset mapping island seeds to hand-set names, with a note per entry. GetName throws when no
 * entry has the seed, so HasName is the check to run first; with duplicate seeds the first entry
 * wins.
 */
using System.Linq;
using UnityEngine;

[CreateAssetMenu(menuName = "Island Names", fileName = "Island Names")]
public class IslandNames : ScriptableObject
{
    [System.Serializable]
    public struct IslandName
    {
        public int Seed;
        public string Note;

        public string Name;
    }

    public IslandName[] islandNames;


    public bool HasName(int seed)
    {
        return islandNames.Any(island => island.Seed == seed);
    }
    
    public string GetName(int seed)
    {
        return islandNames.First(island => island.Seed == seed).Name;
    }
}

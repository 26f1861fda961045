/*
 * Contract for generation steps that the island generator passes itself to.
 */
using UnityEngine;

namespace ShutterStroll.Generation
{
    public interface IGeneratorComponent
    {
        public void Generate(IslandGenerator generator);
    }
}

/*
 * Describes one island's bounding volume, sea level and cliffiness, re-rolls height and cliffiness
 * from a seed, and publishes base, total and shore heights as global shader values.
 * GetTranslationMatrix gives the transform that places a mesh built from 0 up to worldDimensions
 * centred on the object with its floor at sea level below.
 */
using System;
using NorvaLio.Extensions;
using UnityEngine;
using Random = System.Random;

[SelectionBase]
public class Island : MonoBehaviour
{
    public int seed;

    public Vector2 Size
    {
        get
        {
            return new Vector2(worldDimensions.x, worldDimensions.z);
        }
    }
    
    public float Height => worldDimensions.y;
    
    [SerializeField] private float seaLevel = 2;
    [Range(0.0f, 0.9999f)]
    public float cliffiness = 0.5f;

    public Vector3 worldDimensions;
    private float? baseHeight;

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        // Box spans from the sea floor at -seaLevel up to the island top, so its centre is raised
        // by half of height minus sea level.
        Gizmos.DrawWireCube(transform.position + (Vector3.up * (worldDimensions.y - seaLevel))/2, worldDimensions + Vector3.up * seaLevel);
    }

    private void OnValidate()
    {
        if (worldDimensions.x < 1)
        {
            worldDimensions.x = 1;
        }
        if (worldDimensions.y < 1)
        {
            worldDimensions.y = 1;
        }
        if (worldDimensions.z < 1)
        {
            worldDimensions.z = 1;
        }
    }

    public void RandomizeAttributes(int seed)
    {
        this.seed = seed;
        Random random = new Random(seed);
        cliffiness = Mathf.Clamp(random.NextFloat(), 0.0f, 0.999f);
        
        Vector3 scaleFactor = Vector3.one;
        // Only height varies by seed, between 0.5 and 1.5 times the height the island started with.
        scaleFactor.y = (0.5f + random.NextFloat());
        
        // The height seen on the first call is cached, so repeated re-rolls scale that original
        // rather than compounding; a base of 10 with a draw of 0.3 gives 8.
        baseHeight ??= worldDimensions.y;
        worldDimensions.y = baseHeight.Value;
        worldDimensions.Scale(scaleFactor);
        
        
        Shader.SetGlobalFloat("_BaseHeight", -seaLevel);
        Shader.SetGlobalFloat("_Height", Height);
        // With sea level 2 and height 10 the normalized sea level is 0.2, so shore colouring
        // extends to 0.25.
        Shader.SetGlobalFloat("_ShoreHeight", GetNormalizedSealevel() + 0.05f);

    }

    public Matrix4x4 GetTranslationMatrix()
    {
        // Centres the mesh in x and z and sinks it so its bottom sits seaLevel below the object.
        Vector3 startingPosition = -worldDimensions / 2f;
        startingPosition.y = -seaLevel;
        return transform.localToWorldMatrix * Matrix4x4.Translate(startingPosition);
    }

    public float GetNormalizedSealevel()
    {
        return Mathf.InverseLerp(0, worldDimensions.y, seaLevel);
    }
}

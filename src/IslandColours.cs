/*
 * Picks island colours, light colours and weather settings from two palettes using a seeded
 * generator, pushes the island colours to global shader properties, and drives a WeatherControl
 * through its apply calls. Because every pick comes from one generator seeded in RandomizeColors,
 * a given seed reproduces the same look as long as the draw order stays the same; adding or moving
 * a draw changes the results for every seed. Inspector edits reapply the colours and the height
 * values directly.
 */
using NorvaLio.Extensions;
using UnityEngine;
using UnityEngine.InputSystem;
using Random = System.Random;

public class IslandColours : MonoBehaviour
{
    [Header("Grass")]
    public Color grassColorBottom;
    public Color grassColorTop;

    [Header("Shore")] 
    public Color shoreColorBottom;
    public Color shoreColorTop;

    [Header("Cliff")]
    public Color cliffColorBottom;
    public Color cliffColorTop;

    [Header("Water")] 
    public Color waterColor;

    public float baseHeight;
    public float height;
    public float shoreHeight;

    public Light globalLight;

    public WeatherControl weather;

    public ColourPalette islandColours;
    public ColourPalette lightColours;

    private int seed;

    /// <summary>
    /// Property IDs are resolved once and shared by all instances, avoiding string lookups on every
    /// set.
    /// </summary>
    static readonly int GrassColorBottom = Shader.PropertyToID("_GrassColorBottom");
    static readonly int GrassColorTop = Shader.PropertyToID("_GrassColorTop");
    static readonly int ShoreColorBottom = Shader.PropertyToID("_ShoreColorBottom");
    static readonly int ShoreColorTop = Shader.PropertyToID("_ShoreColorTop");
    static readonly int CliffColorBottom = Shader.PropertyToID("_CliffColorBottom");
    static readonly int CliffColorTop = Shader.PropertyToID("_CliffColorTop");
    static readonly int WaterColor = Shader.PropertyToID("_WaterColor");
    static readonly int BaseHeight = Shader.PropertyToID("_BaseHeight");
    static readonly int Height = Shader.PropertyToID("_Height");
    static readonly int ShoreHeight = Shader.PropertyToID("_ShoreHeight");

    void Start()
    {
        // Start pushes colours only; the height values are sent only from OnValidate, and Island
        // writes the same three global names, so whichever runs last wins.
        UpdateColors();
    }
    void OnValidate()
    {
        UpdateColors();
        UpdateValues();
    }

    public void SetSeed(int seed)
    {
        this.seed = seed;
        RandomizeColors();
    }
    
    [ContextMenu("Randomize")]
    public void ForceRandomization()
    {
        // Seeds from the current time; the cast keeps only the low 32 bits of the 64-bit value.
        seed = (int)System.DateTime.Now.ToBinary();
        RandomizeColors();
    }

    public void ForceRandomization(InputAction.CallbackContext ctx)
    {
        // Input callbacks also fire for started and canceled phases; only the performed phase
        // re-rolls, so one key press randomizes once.
        if (!ctx.performed)
        {
            return;
        }
        seed = (int)System.DateTime.Now.ToBinary();
        RandomizeColors();
    }

    void LerpColor(ref Color toLerp, Color target, float t)
    {
        toLerp = Color.Lerp(toLerp, target, t);
    }
    
    public void RandomizeColors()
    {
        // Draw order matters: seven island colours, four light colours, then fog, wind, rain and
        // night, all from this one sequence.
        Random random = new Random(seed);

        int coloursSize = islandColours.PaletteSize;
        grassColorBottom = islandColours.GetColour(random.Next(coloursSize));
        grassColorTop = islandColours.GetColour(random.Next(coloursSize));
        shoreColorBottom = islandColours.GetColour(random.Next(coloursSize));
        shoreColorTop = islandColours.GetColour(random.Next(coloursSize));
        cliffColorBottom = islandColours.GetColour(random.Next(coloursSize));
        cliffColorTop = islandColours.GetColour(random.Next(coloursSize));
        waterColor = islandColours.GetColour(random.Next(coloursSize));

        int lightSize = lightColours.PaletteSize;
        globalLight.color = lightColours.GetColour(random.Next(lightSize));
        weather.fogColor = lightColours.GetColour(random.Next(lightSize));
        weather.horizonColor = lightColours.GetColour(random.Next(lightSize));
        weather.skyColor = lightColours.GetColour(random.Next(lightSize));

        // Keeps fog strictly inside 0.01..0.99 whatever the draw.
        weather.fogPercentage = Mathf.Lerp(0.01f, 0.99f, random.NextFloat());

        weather.windSpeed = random.NextFloat();

        // Raising to the fifth power pulls most draws toward zero: 0.5 becomes about 0.03, so
        // heavy rain is rare.
        weather.rainAmount = Mathf.Pow(random.NextFloat(), 5);

        // Night is chosen only when the draw falls below 0.1.
        weather.isNight = random.NextFloat() < 0.1f;

        // Fields are assigned first and the weather is told to apply them afterwards, so these
        // calls must stay after every assignment above.
        weather.SetFogDistance();
        weather.UpdateTime(seed);
        weather.ApplyTime();
        weather.SetWind();
        weather.SetRain();
        weather.ApplyColors();
        
        // Pushes the newly picked island colours to the shaders; without this they stay as fields
        // only.
        UpdateColors();
    }

    void UpdateColors()
    {
        Shader.SetGlobalColor(GrassColorBottom, grassColorBottom);
        Shader.SetGlobalColor(GrassColorTop, grassColorTop);

        Shader.SetGlobalColor(ShoreColorBottom, shoreColorBottom);
        Shader.SetGlobalColor(ShoreColorTop, shoreColorTop);

        Shader.SetGlobalColor(CliffColorBottom, cliffColorBottom);
        Shader.SetGlobalColor(CliffColorTop, cliffColorTop);

        Shader.SetGlobalColor(WaterColor, waterColor);
    }

    void UpdateValues()
    {
        // These heights feed the same global names Island sets in RandomizeAttributes.
        Shader.SetGlobalFloat(BaseHeight, baseHeight);
        Shader.SetGlobalFloat(Height, height);
        Shader.SetGlobalFloat(ShoreHeight, shoreHeight);
    }
    
}

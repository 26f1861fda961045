using NorvaLio.Extensions;
using UnityEngine;

/// <summary>
/// Hands the weather that IslandColours picks to the sun, the rain and the sky shaders.
/// </summary>
public class WeatherControl : MonoBehaviour
{
    public Light sun;
    public RainEffect rain;
    public float maxFogDistance = 300f;
    public float nightIntensity = 0.1f;

    [Header("Weather")]
    public Color fogColor;
    public Color horizonColor;
    public Color skyColor;
    [Range(0f, 1f)] public float fogPercentage;
    [Range(0f, 1f)] public float windSpeed;
    [Range(0f, 1f)] public float rainAmount;
    public bool isNight;

    /// <summary>
    /// Fraction of the day: 0.25 is sunrise, 0.5 noon.
    /// </summary>
    private float timeOfDay;

    static readonly int FogColor = Shader.PropertyToID("_FogColor");
    static readonly int HorizonColor = Shader.PropertyToID("_HorizonColor");
    static readonly int SkyColor = Shader.PropertyToID("_SkyColor");
    static readonly int FogDistance = Shader.PropertyToID("_FogDistance");

    public void SetFogDistance()
    {
        Shader.SetGlobalFloat(FogDistance, fogPercentage * maxFogDistance);
    }

    public void UpdateTime(int seed)
    {
        // Daylight hours, from 7 to 17 o'clock.
        timeOfDay = new System.Random(seed).NextFloat(7f / 24f, 17f / 24f);
    }

    public void ApplyTime()
    {
        sun.transform.rotation = Quaternion.Euler(timeOfDay * 360f - 90f, 0f, 0f);
        // At night the same light stands in for the moon.
        sun.intensity = isNight ? nightIntensity : 1f;
    }

    public void SetWind()
    {
        rain.SetWind(windSpeed);
    }

    public void SetRain()
    {
        rain.SetRain(rainAmount, windSpeed);
    }

    public void ApplyColors()
    {
        Shader.SetGlobalColor(FogColor, fogColor);
        Shader.SetGlobalColor(HorizonColor, horizonColor);
        Shader.SetGlobalColor(SkyColor, skyColor);
    }
}

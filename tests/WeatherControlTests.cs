/*
 * Checks that the island seed alone decides the weather. IslandColours.SetSeed drives
 * WeatherControl, which sets rain emission and velocity, the sun's rotation, colour and intensity,
 * and the global shader colours and fog distance. The palettes are small hand-made sets, so
 * colours can be checked as palette members, and the same seed must reproduce every value.
 */
using UnityEngine;
using Xunit;

public class WeatherControlTests
{
    [Fact]
    public void SeedSetsRainLightAndSky_SameSeedRepeatsThem()
    {
        EngineHost.Reset();
        var islandPalette = ScriptableObject.CreateInstance<ColourPalette>();
        islandPalette.colours = new[] { Color.magenta, Color.green, Color.blue };
        var lightPalette = ScriptableObject.CreateInstance<ColourPalette>();
        lightPalette.colours = new[] { Color.white, Color.black, Color.cyan, new Color(0.5f, 0.5f, 0.5f) };
        Light sun = new GameObject("Sun", typeof(Light)).GetComponent<Light>();
        ParticleSystem particles = new GameObject("Rain", typeof(ParticleSystem), typeof(RainEffect)).GetComponent<ParticleSystem>();
        WeatherControl weather = new GameObject("Weather").AddComponent<WeatherControl>();
        weather.sun = sun;
        weather.rain = particles.GetComponent<RainEffect>();
        IslandColours colours = new GameObject("Colours").AddComponent<IslandColours>();
        colours.islandColours = islandPalette;
        colours.lightColours = lightPalette;
        colours.globalLight = sun;
        colours.weather = weather;
        // One frame lets the components start and link up before the first SetSeed.
        EngineHost.Frame();

        // A snapshot of every value the weather writes, compared element by element.
        object[] Weather() => new object[]
        {
            particles.emission.rateOverTime.constant, particles.velocityOverLifetime.x.constant, particles.velocityOverLifetime.z.constant,
            sun.transform.rotation, sun.color, Shader.GetGlobalColor("_FogColor"), Shader.GetGlobalColor("_HorizonColor"),
            Shader.GetGlobalColor("_SkyColor"), Shader.GetGlobalFloat("_FogDistance"),
        };

        // Seed 1 rains (rain amount at least 0.25), seed 2 does not.
        foreach (int seed in new[] { 1, 2 })
        {
            colours.SetSeed(seed);
            bool raining = weather.rainAmount >= 0.25f;
            Assert.Equal(seed == 1, raining);
            // For a rain amount of 0.5, emission is 100 to the power 1.5, which is 1000. Dry
            // weather emits nothing.
            Assert.Equal(raining ? Mathf.Pow(100f, 1f + weather.rainAmount) : 0f, particles.emission.rateOverTime.constant);
            // Rain blows sideways at 35 times the wind speed, or 5 times when dry. Along z it is
            // always 5 times.
            Assert.Equal(raining ? weather.windSpeed * 35f : weather.windSpeed * 5f, particles.velocityOverLifetime.x.constant);
            Assert.Equal(weather.windSpeed * 5f, particles.velocityOverLifetime.z.constant);

            Assert.True(sun.transform.forward.y < 0, "the sun shines down in daylight hours");
            Assert.Equal(weather.isNight ? weather.nightIntensity : 1f, sun.intensity);

            // The fog colour must come from the light palette and match the global shader value.
            Assert.Contains(weather.fogColor, lightPalette.colours);
            Assert.Equal(weather.fogColor, Shader.GetGlobalColor("_FogColor"));
            Assert.Equal(weather.horizonColor, Shader.GetGlobalColor("_HorizonColor"));
            Assert.Equal(weather.skyColor, Shader.GetGlobalColor("_SkyColor"));
            // The fog distance must fall between 1% and 99% of maxFogDistance.
            Assert.InRange(Shader.GetGlobalFloat("_FogDistance"), 0.01f * weather.maxFogDistance, 0.99f * weather.maxFogDistance);
        }

        // Seed 2 was applied last, so this snapshot is seed 2's weather. Switching to seed 1 must
        // move the sun, and returning to seed 2 must restore every value.
        object[] second = Weather();
        Quaternion secondSun = sun.transform.rotation;
        colours.SetSeed(1);
        Assert.NotEqual(secondSun, sun.transform.rotation);
        colours.SetSeed(2);
        Assert.Equal(second, Weather());
    }
}

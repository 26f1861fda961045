/*
 * Drives a particle system as rain: SetRain sets the emission rate and sideways drift from an
 * intensity, and SetWind sets drift on two axes.
 */
using UnityEngine;

public class RainEffect : MonoBehaviour
{
	ParticleSystem c_particleSystem;

	private void Awake()
	{
		c_particleSystem = GetComponent<ParticleSystem>();
	}

	public void SetRain(float amount, float windAmount)
	{
		if (!c_particleSystem) return;

		ParticleSystem.EmissionModule rainEmission = c_particleSystem.emission;
		// Below 0.25 emission stops and the wind drift is left as it was.
		if (amount < .25f)
		{
			rainEmission.rateOverTime = 0f;
			return;
		}

		ParticleSystem.VelocityOverLifetimeModule velocityModule = c_particleSystem.velocityOverLifetime;
		velocityModule.x = (windAmount * 35f);

		// Grows exponentially: amount 0.25 gives about 316 particles per second and amount 1 gives
		// 10000.
		rainEmission.rateOverTime = Mathf.Pow(100f, 1f + amount);
	}

	public void SetWind(float speed)
	{
		if (!c_particleSystem) return;

		ParticleSystem.VelocityOverLifetimeModule velocityModule = c_particleSystem.velocityOverLifetime;
		velocityModule.x = 5f * speed;
		velocityModule.z = 5f * speed;
	}
}

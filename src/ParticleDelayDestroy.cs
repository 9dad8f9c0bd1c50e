/*
 * Stops a particle system's emission after delay, then destroys the object once particles emitted
 * last have had startLifetime seconds to die.
 */
using UnityEngine;

public class ParticleDelayDestroy : MonoBehaviour 
{
	ParticleSystem particle;
	
	public float delay = 1f;
	
	// Use this for initialization
	void Start () 
	{
		particle = GetComponent<ParticleSystem>();
		if (particle)
		{
			Invoke("StopEmission", delay);
		}
		Destroy(gameObject, delay + (particle == null ? 0f : particle.startLifetime));
	}
	
	void StopEmission()
	{
		particle.enableEmission = false;
	}
}

using UnityEngine;

/// <summary>
/// Pulls live particles against a gravity direction while inTrigger is set.
/// </summary>
public class ParticleGravity : MonoBehaviour {

	private ParticleSystem.Particle[] particle;
	private ParticleSystem system;
	private RedLaser laserScript;
	public Vector3 gravity;
	public bool inTrigger;

	// Use this for initialization
	void Start () {
		system = gameObject.GetComponent<ParticleSystem> ();
		// Only the first 1000 live particles are read and moved.
		particle = new ParticleSystem.Particle[1000];
		laserScript = gameObject.GetComponentInParent<RedLaser> ();
	}
	
	// Update is called once per frame
	void Update () {
		int aliveParticles = system.GetParticles (particle);

		// Particles are only rewritten while inTrigger is set.
		if (inTrigger) {
			for (int i = 0; i < aliveParticles; i++) {
				//add particle gravity if in trigger
				particle [i].velocity -= gravity * Time.deltaTime * 10;
			}
			system.SetParticles (particle, aliveParticles);
		}
	}
}

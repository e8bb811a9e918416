/*
 * Destroys its object in LateUpdate once the particle system on it has no live particles left.
 */
using UnityEngine;

public class UchikoParticle : MonoBehaviour {
	
	private ParticleSystem uchikoParticle;
	// Use this for initialization
	void Start () {
		uchikoParticle = this.gameObject.GetComponent<ParticleSystem>();
	}
	
	void LateUpdate () {
		if(!uchikoParticle.IsAlive()) {
			Destroy(this.gameObject);
		}
	}
}

/*
 * Flies a firework: the trail is pushed up each frame until it passes the explosion's height, then
 * the explosion bursts there; the object destroys itself four seconds later.
 */
using UnityEngine;

public class FireWork : MonoBehaviour {
	public GameObject trail;
	public GameObject explosion;
	private float randVel;
	private float timer;
	private bool enable = true;
	public AudioClip whistle;
	public AudioClip boom;
	// Use this for initialization
	void Start () {
		// Picked once, so each rocket drifts steadily to one side.
		randVel = Random.Range (-3f, 3f);
		audio.PlayOneShot (whistle);
	}
	
	// Update is called once per frame
	void Update () {
		if(enable){
			trail.gameObject.rigidbody.AddForce (randVel,28f,0f);
			// The explosion's starting height acts as the burst altitude.
			if(trail.gameObject.transform.position.y > explosion.transform.position.y)
			{
				audio.Stop ();
				trail.particleEmitter.emit = false;
				explosion.gameObject.transform.position = trail.gameObject.transform.position;
				explosion.gameObject.particleEmitter.Emit (100);
				enable = false;
				audio.PlayOneShot (boom);
			}
		}
		else
		{
			timer += Time.deltaTime;
			if(timer > 4)
			{
				Destroy(gameObject);
			}
		}

	}
}

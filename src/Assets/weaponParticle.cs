using UnityEngine;

public class weaponParticle : MonoBehaviour {

	public GameObject energyDust; //dust attached to the projectile
	public GameObject energyTrail; //trail attached to the shot
	private int dustTime; //manager for time
	private int trailTime; //manager for time
	private Random rand; //introduction for randomizer
	private int tempRotation; //temporary rotation value for spawning functions
	private float spread;
	/// <summary>
	/// Names carry Unity's (Clone) suffix, so only spawned shots get effects; any other name leaves
	/// spread 0 and nothing invoked.
	/// </summary>
	void Start () {
		float temp = 0.1f; //standard issue control
		float temp2 = 0.2f; //standard issue control
		if (gameObject.name == "singleBlast(Clone)") { //checks for the single type of projectile
			// Dust every 0.2 s and trail every 0.05 s: over 0.4 s, 2 dust and 8 trail pieces.
			InvokeRepeating ("dustSpawn", 0.2f, 0.2f); //particle system invoker
			InvokeRepeating ("trailSpawn", 0.05f, 0.05f); //particle system invoker
			spread = 20;
		} if (gameObject.name == "dualBlast(Clone)") { //checks for the dual type of projectile
			InvokeRepeating ("dustSpawn", 0.1f, 0.1f); //particle system invoker
			InvokeRepeating ("trailSpawn", 0.01f, 0.01f); //particle system invoker
			spread = 40;
		} if (gameObject.name == "smallMissile(Clone)") { //checks for the missile type of projectile
			// spread must be set before initialSpread, which reads it: 15 pieces within ±7.5
			// degrees.
			spread = 15;
			initialSpread ();
			InvokeRepeating ("dustSpawn", 0.05f, 0.05f); //particle system invoker
			InvokeRepeating ("trailSpawn", 0.1f, 0.1f); //particle system invoker
		}
		tempRotation = (int)transform.rotation.z; //establishes temporary rotation value
		dustTime = (int)temp; //introduces control to system
		trailTime = (int)temp2; //introduces control to system
	}

	public virtual void initialSpread(){ //used for wide spread type shots
		int temp = (int)spread; //temporary controller for spread amount
		Quaternion tempRotate = transform.rotation; //temporary rotation variable
		while(temp > 0){ //runs continuously until temp = 0
			// Adding 360 is a whole turn, so only the random offset changes the heading.
			tempRotate = tempRotate * Quaternion.Euler (0, 0, (360 + Random.Range (-spread * 0.5f, spread * 0.5f))); //offsets the prespawned shot
			Instantiate(energyDust, transform.position, tempRotate); //spawns shots
			tempRotate = transform.rotation; //resets rotation values
			temp--; //decrements the int for each spawn
		}
	}
	public virtual void dustSpawn(){ //spawns random streams of dust
		Quaternion tempRotate = transform.rotation; //temp variable for controlling rotation
		// ±0.65 × spread, so ±13 degrees for a single blast.
		tempRotate = tempRotate * Quaternion.Euler (0, 0, (360 + Random.Range (-spread*0.65f, spread*0.65f))); //offsets each dust spawn
		Instantiate(energyDust, transform.position, tempRotate); //spawns the particle trails
	}
	public virtual void trailSpawn(){ //spawns random particle trails
		Quaternion tempRotate = transform.rotation; //temp variable for controlling rotation
		tempRotate = tempRotate * Quaternion.Euler (0, 0, (360 + Random.Range (-spread*0.25f, spread*0.25f))); //offsets each particle trail spawn
		Instantiate(energyTrail, transform.position, tempRotate); //spawns the particle trails
	}
}

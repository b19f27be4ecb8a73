using UnityEngine;

public class particleMovement : MonoBehaviour {

	public Rigidbody2D RB; //the particle's RB
	private Random rand; //introduction of the random generator
	void Start () {
		// temp stays 0 for asteroidParticle, Ore and any other tag, so those objects get no timed
		// destroy here.
		int temp = 0; //establishes a temporary variable

		if (tag == "asteroidParticle") { //checks if the object is a particle
			RB.AddForce (transform.up * Random.Range (20f, 40f)); //adds a force on particle creation
			RB.AddTorque (Random.Range (-200f, 200f)); //establishes torque
		}
		if (tag == "shipParticle") { //checks if the object is a particle
			RB.AddForce (transform.up * Random.Range (30f, 60f)); //adds a force on particle creation
			RB.AddTorque (Random.Range (-50f, 50f)); //establishes torque
			// The cast truncates the float, giving mostly 1 to 4 seconds. A roll of exactly 5
			// gives 5.
			temp = (int)Random.Range (1f, 5f); //establishes a time limit for removal
		}
		if (tag == "weaponParticle") { //checks if the object is a particle
			RB.AddForce (transform.up * Random.Range (10f, 50f)); //adds a force on particle creation
			// Truncation makes this always 1 second.
			temp = (int)Random.Range (1f, 1.5f); //establishes a time limit for removal
		}
		if (tag == "particleDust") { //checks if the object is dust
			RB.AddForce (transform.up * Random.Range (10f, 50f)); //adds a force on particle creation
			RB.AddTorque (Random.Range (-300f, 300f)); //establishes torque
			// After truncation this is mostly 2 to 4 seconds.
			temp = (int)Random.Range (2f, 5f); //establishes a time limit for removal
		}
		if (tag == "particleDustLarge") { //checks if the object is dust
			RB.AddForce (transform.up * Random.Range (10f, 50f)); //adds a force on particle creation
			RB.AddTorque (Random.Range (-300f, 300f)); //establishes torque
			temp = (int)Random.Range (2f, 3f); //establishes a time limit for removal
		}
		if (tag == "Ore") { //checks if the object is ore
			RB.AddForce (transform.up * Random.Range (5f, 20f)); //ore needs special force modifiers
			RB.AddTorque (Random.Range (-3f, 3f)); //ore needs special torque modifiers
		}
		// The second argument to Destroy is a delay in seconds.
		if (temp > 0) { //destruction for particles/dust that fade out based off of time
			Destroy (this.gameObject, temp); //destroys the particle over time
		} 


	}
}

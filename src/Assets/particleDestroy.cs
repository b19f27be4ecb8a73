using UnityEngine;

public class particleDestroy : MonoBehaviour {

	public GameObject[] objectParticles = new GameObject[10]; //array for object-related particles
	public GameObject[] shipParticles = new GameObject[10]; //array for ship-related particles
	private GameObject[] tempArray; //holds the current array

	private Random rand; //introduction of the randomizer
	private Transform direction; //determines the direction of the object that is colliding
	private int spawn; //applies the decision of whether to random or directionally spawn object particles
	private int spread; //determines the angle spread
	private int particleCount; //determines how many particles will spawn
	/// <summary>
	/// Only Projectile- or Player-tagged hitters count. The names carry Unity's (Clone) suffix, so
	/// only spawned copies break; the checks are not exclusive, so every later one still runs after
	/// a Destroy.
	/// </summary>
	void OnTriggerEnter2D(Collider2D temp) //checks for collision
	{
		direction = temp.transform; //establishes direction of the object colliding
		// tempArray and direction are set only here, so destruction and DustSpawn need a trigger
		// first.
		tempArray = objectParticles; //places value of the object array as the one to be used
		if(temp.gameObject.tag == "Projectile" || temp.gameObject.tag == "Player"){ //checks if either the projectile or the player hits the object
			if(name == "smallAsteroid(Clone)"){ //checks if the asteroid is small
				particleCount = Random.Range(2,8); //determines particle count
				spread = 0; //no directional particles
				destruction(1); //generates particles
				Destroy(this.gameObject); //destroys the object
			}
			if (name == "mediumAsteroid(Clone)") { //checks if the asteroid is medium
				particleCount = Random.Range (2, 8); //determines particle count
				spread = 7; //sets angle spread
				destruction (1); //directional particles
				// destruction leaves particleCount at -1, so each call needs a fresh count.
				particleCount = Random.Range (1, 6); //determines particle count
				spread = 0; //sets angle spread
				destruction (0); //random particles
				Destroy (this.gameObject); //destroys asteroid
			}
			if (name == "largeAsteroid(Clone)") { //checks if asteroid is large
				particleCount = Random.Range (2, 8); //determines particle count
				spread = 16; //sets angle spread
				destruction (1); //directional particles
				particleCount = Random.Range (1, 6); //determines particle count
				spread = 12; //sets angle spread
				destruction (4); //sidebar particles
				particleCount = Random.Range (1, 3); //determines particle count
				spread = 0; //sets angle spread
				destruction (0); //random particles
				Destroy (this.gameObject); //destroys asteroid
			}
			if(tag == "asteroidParticle"){ //checks if the object is a particle
				if(name == "asteroidPieceSmall1(Clone)" || name == "asteroidPieceSmall2(Clone)" || name == "asteroidPieceSmall3(Clone)"){ //checks if its a particle from a small rock
					DustSpawn(15); //generates some dust
					Destroy(this.gameObject); //destroys particle
				}
				if(name == "asteroidPiece1(Clone)" || name == "asteroidPiece2(Clone)" || name == "asteroidPiece3(Clone)"){ //checks if its a particle from a medium rock
					spread = 2; //sets angle spread
					particleCount = Random.Range(0,3); //determines particle count
					destruction (1); //generates directional particles
					Destroy(this.gameObject); //destroys particle
				}
				if(name == "asteroidPieceLarge1(Clone)" || name == "asteroidPieceLarge2(Clone)" || name == "asteroidPieceLarge3(Clone)"){ //checks if the particle is from a large rock
					spread = 2; //sets angle spread
					particleCount = Random.Range(0,3); //sets particle count
					destruction (1); //generates directional particles
					particleCount = Random.Range (0,2); //determines particle count
					destruction(4); //generates sidebar particles
					Destroy(this.gameObject); //destroys particle
				}
			}
			if(temp.gameObject.name == "playerShip"){ //checks if the player killed it
				tempArray = shipParticles; //sets array to ship particles
				particleCount = Random.Range(50,150); //sets some particles
				spread = 0; //nonezero spread values transform particles from randomized to directional
				destruction(1); //generates particles
				destruction(4); //generates particles
				destruction(7); //generates particles
				// Runs 201 times, y counting from 200 down to 0.
				for(int y = 200; y >= 0; y--){ //some extra effects cause ships are cooler than everything else
					Instantiate(tempArray[0], transform.position, Quaternion.Euler(0,0,Random.Range(0f,360f)));
				}
			}
				// Removes whatever hit, a projectile or the player's ship alike.
				Destroy(temp.gameObject); //destroys the player's projectile

		}
	}
	/// <summary>
	/// Draws slot arrayLocation or the next, so the array needs arrayLocation + 2 entries; slot 0
	/// serves as dust. The loop runs particleCount + 1 times: Range(2, 8) gives 3 to 8 pieces.
	/// Every call adds 51 dust.
	/// </summary>
	public virtual void destruction(int arrayLocation){ //runs the particle generation, starting off at selected array location
		int temp; //temporary variable

		if (spread == 0) { //checks if this is a random spread
			while (particleCount >= 0) { //spawns particles off of the count
				temp = Random.Range (arrayLocation, arrayLocation + 2); //random range of particles
				particleCount--; //decreases loop
				Instantiate (tempArray [temp], transform.position, Quaternion.Euler (0, 0, Random.Range (0f, 360f)));
			} //all of the above

		} else { //any other particles
			while (particleCount >= 0) { //loops based off of particleCount
				temp = Random.Range (arrayLocation, arrayLocation + 2); //random range of particles
				particleCount--; //redueces count for each particle
				Instantiate (tempArray [temp], transform.position, Quaternion.Euler (0, 0, direction.rotation.z * 180 + Random.Range (-spread, spread)));
			} //all of the above
		
		}
		DustSpawn (50); //standard issue dust spawn
	}
	/// <summary>
	/// Makes dustCount + 1 dust from slot 0, their angle spread shrinking with the remaining count:
	/// of 51, the first gets up to ±49 degrees, the last almost none.
	/// </summary>
	public virtual void DustSpawn(int dustCount){ //function for spawning dust
		int rotation; //directionality of the dust spawn
		while (dustCount >= 0) { //loops based off of dust count
			dustCount--; //reduces count per loop
			rotation = Random.Range(1,2); //establishes direction

			if (rotation == 1) { //checks the forward direction
				Instantiate (tempArray [0], transform.position, Quaternion.Euler (0, 0,
					direction.rotation.z * 180 + Random.Range (-dustCount, dustCount)));
			} 
			if (rotation == 2) { //checks the backwards direction
				Instantiate (tempArray [0], transform.position, Quaternion.Euler (0, 0,
					direction.rotation.z * 180 - Random.Range (- dustCount, dustCount)));
			}
		}

	}
}

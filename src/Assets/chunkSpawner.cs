using UnityEngine;

/// <summary>
/// Keeps stars and asteroids around itself, using the static ranges on player as a window 2 ×
/// spawnRange wide that slides by half its width.
/// </summary>
public class chunkSpawner : MonoBehaviour {

	public GameObject PlayerObject; //establishes the object we will have around us
	public GameObject AsteroidParent; //attaches the asteroids to the parent
	public GameObject StarParent; //attaches the stars to the parent
	public GameObject[] Stars = new GameObject[2]; //array of star variations
	public GameObject[] Asteroids = new GameObject[3]; //array of asteroid variations
	public Vector3 temp; //temporary holder of asteroids/stars
	private player playerScript; //the player's script
	[System.NonSerialized]
	public static float spawnRange = 20.0F; //sets the spawnRange for the asteroids and stars
	private int state; //this is used to mark positive/negative sides of the ranges
	private Random rand; //introduction of the random number generator
	void Start () {

		playerScript = PlayerObject.GetComponent(typeof(player)) as player; //introduces player's script
		//establishes the absolute coordinates for the asteroids/stars to stay within
		player.spawnRangeX = new Vector2(PlayerObject.transform.position.x - spawnRange, PlayerObject.transform.position.x + spawnRange); //x min max
		player.spawnRangeY = new Vector2(PlayerObject.transform.position.y - spawnRange, PlayerObject.transform.position.y + spawnRange); //y min max

		// Direction 3 fills the square around the spawner whatever the state; two calls give 400
		// stars and 80 asteroids.
		Spawn(3); //position finder
		Spawn(3);
	}
	void Update () { //logic for managing the ranges of spawning
		// Uses this object's position with a margin of 5: a range of (-17, 23) triggers once x
		// passes 18. state must be set before Spawn, and the range moved after it, since Spawn
		// reads the old edge.
		if (transform.position.x > player.spawnRangeX.y - 5) { //if the center of the spawn field gets too close to the spawn range on the x axis
			state = 1; //sets it to a positive x range (if this were negative, the if statement would be backwards)
			Spawn(0); //spawns a row of asteroids/stars (directed to the x axis)
			// From (-17, 23) with x at 19 this gives (3, 43), so the opposite check stays false.
			player.spawnRangeX.x = player.spawnRangeX.x + spawnRange; //changes the spawn range to the new x values
			player.spawnRangeX.y = player.spawnRangeX.y + spawnRange; //changes the spawn range to the new y values
		}
		if (transform.position.x < player.spawnRangeX.x + 5) { //if the center of the spawn field gets too close to the spawn range on the x axis, this time in the negative range
			state = 0; //this makes the state negative, much like above
			Spawn(0); //spawns a row of asteroids/stars (directed to the x axis)
			player.spawnRangeX.x = player.spawnRangeX.x - spawnRange; //changes the spawn range to the new x values
			player.spawnRangeX.y = player.spawnRangeX.y - spawnRange; //changes the spawn range to the new y values
		}
		if (transform.position.y > player.spawnRangeY.y - 5) { //if the center of the spawn field gets too close to the spawn range on the y axis
			state = 1; //sets it to a positive y range (if this were negative, the if statement would be backwards)
			Spawn(1); //spawns a row of asteroids/stars (directed to the y axis)
			player.spawnRangeY.x = player.spawnRangeY.x + spawnRange; //changes the spawn range to the new x values
			player.spawnRangeY.y = player.spawnRangeY.y + spawnRange; //changes the spawn range to the new y values
		}
		if (transform.position.y < player.spawnRangeY.x + 5) { //if the center of the spawn field gets too close to the spawn range on the y axis, this time in the negative range
			state = 0; //this makes the state negative, much like above
			Spawn(1); //spawns a row of asteroids/stars (directed to the y axis)
			player.spawnRangeY.x = player.spawnRangeY.x - spawnRange; //changes the spawn range to the new x values
			player.spawnRangeY.y = player.spawnRangeY.y - spawnRange; //changes the spawn range to the new y values
		}
	}
	public virtual void Spawn(int direction){ //creation of the stars and asteroids
		int temp2; //temporary value used for randomization
		GameObject placeholder = null; //placeholds the asteroids & stars

		int starcount = (int)(spawnRange * 10); //sets the star count equal to spawn range * 10
		int asteroidcount = (int)(spawnRange * 2); //sets the asteroid count equal to spawn range * 2

		player.despawn = 1; //marks the stars and asteroids for despawning when they reach the despawn zone
		// Each pass puts a star and, while any remain, an asteroid at the same point, so it runs
		// 200 times and the asteroids share the first 40 star spots.
		while(asteroidcount > 0 || starcount > 0){ //runs the spawn in until we have reached the spawn amount for both stars and asteroids

			if (direction == 1) { //direction 1 spawns all stars/asteroids at the y axis
				if (state == 0) { //spawns things to the appropriate location on the x axis
					// The row fills the band of spawnRange just past the current edge, which the
					// shifted window covers next.
					temp = new Vector3 (transform.position.x + Random.Range (spawnRange, -spawnRange), player.spawnRangeY.x - Random.Range (0, spawnRange), 0);
				}
				if (state == 1) {
					temp = new Vector3 (transform.position.x + Random.Range (spawnRange, -spawnRange), player.spawnRangeY.y + Random.Range (0, spawnRange), 0);
				}

			}
			if (direction == 0) { //direction 0 spawns all stars/asteroids at the x axis
				if (state == 0) { //spawns things to the appropriate location on the y axis
					temp = new Vector3 (player.spawnRangeX.x - Random.Range (0, spawnRange), transform.position.y + Random.Range (spawnRange, -spawnRange), 0);
				}
				if (state == 1) {
					temp = new Vector3 (player.spawnRangeX.y + Random.Range (0, spawnRange), transform.position.y + Random.Range (spawnRange, -spawnRange), 0);
				}
			}
			if (direction == 3) { //org script spawning function
				temp = new Vector3 (transform.position.x + Random.Range (-spawnRange, spawnRange), transform.position.y + Random.Range (spawnRange, -spawnRange), 0);
			}

			// Integer Range excludes the top, so this gives 0 or 1: Stars needs two entries, and
			// Asteroids three below.
			temp2 = Random.Range (0, 2); //gives the range of star variantions
			if (starcount > 0) { //star spawn logic
				placeholder = Instantiate (Stars [temp2], temp, Quaternion.identity); //places the stars
				placeholder.transform.parent = StarParent.transform; //attaches the starts to the parent
			}
			temp2 = Random.Range (0, 3); //gives the range of asteroid variations
			if (asteroidcount > 0) {	//asteroid spawn logic
				placeholder = Instantiate (Asteroids [temp2], temp, Quaternion.identity);  //places the asteroids
				placeholder.transform.parent = AsteroidParent.transform; //attaches the asteroids to the parent
			}
			starcount--; //reduces the star count per loop
			asteroidcount--; //reduces the asteroid count per loop
		}
	}
}

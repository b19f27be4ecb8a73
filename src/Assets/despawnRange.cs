using UnityEngine;

/// <summary>
/// Removes this object once it leaves the spawn range, but only on frames where player.despawn is
/// 1.
/// </summary>
public class despawnRange : MonoBehaviour {

	public GameObject PlayerObject; //establishes the player object
	private player playerScript; //introduction of the player's script
	void Start () {
		playerScript = PlayerObject.GetComponent(typeof(player)) as player; //places the player script variable into the script
	}
	void Update () { 
		if (player.despawn == 1) { //checks if we are despawning
			// spawnRangeX and spawnRangeY hold the lower bound in x and the upper bound in y. A
			// position exactly on a bound stays.
			if (transform.position.x > player.spawnRangeX.y || transform.position.x < player.spawnRangeX.x || transform.position.y > player.spawnRangeY.y || transform.position.y < player.spawnRangeY.x) { //if the object is outside of the spawn range on any axis, it gets despawned
				Destroy (this.gameObject); //destroys the object

			}

		}
	}
}

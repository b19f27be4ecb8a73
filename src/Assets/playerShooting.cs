using UnityEngine;

public class playerShooting : MonoBehaviour {

	public GameObject projectile; //the projectile the ship fires
	void Update () {
		// GetButtonDown is true only in the frame the button goes down, so holding it fires once.
		if (Input.GetButtonDown ("Fire1")) { //checks if the fire button was pressed
			GameObject shot = Instantiate (projectile, transform.position, transform.rotation); //places the projectile on the ship
			Rigidbody2D shotRB = shot.GetComponent (typeof(Rigidbody2D)) as Rigidbody2D; //the projectile's rigidbody
			shotRB.AddForce (transform.up * 500); //pushes the projectile along the ship's direction
		}
	}
}

using UnityEngine;

public class playerMovement : MonoBehaviour {
	
	public GameObject PlayerObject; //introduction of the object that we focus the movement on
	private player playerScript; //introduction of the playership script
	private Rigidbody2D TempRB; //temporary rigidbody applier

	[System.NonSerialized]
	public static float linearDrag = 0; //drag on the playership
	void Start () {
		playerScript = PlayerObject.GetComponent(typeof(player)) as player; //places the player script variable into the script
		TempRB = this.GetComponent(typeof(Rigidbody2D)) as Rigidbody2D; //establishes the Rigidbody2D elements for the playership
		linearDrag = 0; //resets drag
	}
	void FixedUpdate () {
		
		// Only full forward input counts. Partial analog values and reverse are ignored.
		if (Input.GetAxis ("Vertical") == 1 && PlayerObject != null) {//if forward is held, while attached to an object
			
			// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so thrust per step is
			// constant.
			TempRB.AddForce(transform.up*50*player.Speed*Input.GetAxis("Vertical")*Time.deltaTime); //Adds directional force
			player.playerDirection = transform.localRotation.eulerAngles.z; //establishes the direction, based on the ships movement
		}
		if(Input.GetAxis ("Horizontal") != 0 && PlayerObject != null) { //if either of the horizontal buttons is held, while attached to an object
			// Input is negated, so positive horizontal input turns clockwise about z. For example,
			// Mobility 3 gives 150 degrees per second.
			transform.RotateAround(PlayerObject.transform.position, Vector3.forward, 50*player.Mobility*-Input.GetAxis("Horizontal")*Time.deltaTime); //rotates the space ship around the target object

		}


	}
	void Update(){
		
		if (linearDrag == 1) {TempRB.drag = 2;} else {TempRB.drag = 0.2f;} //controls the linear drag value
		player.speedVector = TempRB.velocity; //controls the velocity


	}
}

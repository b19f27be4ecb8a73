using UnityEngine;

/// <summary>
/// Sits on foundry parts. While playerShip is inside the trigger, the ship gets extra drag and the
/// foundry menu is moved into view.
/// </summary>
public class foundry : MonoBehaviour {

	public GameObject PlayerObject; //establishes the player
	public GameObject foundryMenuObject; //establishes the menu that controls the placement of all foundry menus
	public GameObject foundryOreMenuObject; //establishes the ore menu
	public GameObject foundryGUIHolderObject; //establishes the container for the GUI
	public GameObject foundryMenuHolderObject; //establishes the container for the menu
	public GameObject foundryOreHolderObject; //establishes the container for the ore menu
	private playerMovement playerMovementScript; //the player's movement script
	private Rigidbody2D PlayerRB; //the player's rigidbody
	private Rigidbody2D RB; //temporary rigidbody

	// Use this for initialization
	void Start () {
		RB = gameObject.GetComponent ("Rigidbody2D") as Rigidbody2D; //introduces the temp rigidbody to the platform
		playerMovementScript = gameObject.GetComponent (typeof(playerMovement)) as playerMovement; //introduces the player script to the platform
		// Torque is applied once at start. Only the parts with these names spin, and they spin in
		// opposite directions.
		if (name == "center") { //checks for the center object in the foundry object
			RB.AddTorque (2); //turns the object counter clockwise
		} else if (name == "foundryRing1") { //checks for the 2nd item in the foundry ring object
			RB.AddTorque (-2); //keeps the object turning clockwise 


		}

	}
	
	void OnTriggerEnter2D(Collider2D temp) //checks for collision with other objects
	{
		if (temp.gameObject.name == "playerShip") { //checks if the collision is with the playership
			// playerMovement.Update turns a linearDrag of exactly 1 into a Rigidbody drag of 2,
			// and any other value into 0.2.
			playerMovement.linearDrag = 1; //adds drag to the ship
			foundryMenuObject.transform.position = foundryGUIHolderObject.transform.position; //teleports the menus to the GUI
		}
	}

	void OnTriggerExit2D(Collider2D temp) //checks for ending of collision
	{
		if (temp.gameObject.name == "playerShip") { //checks if it is the playership 
			playerMovement.linearDrag = 0.2f; //removes the drag on the ship
			// On exit the ore menu is also moved away, so leaving closes it even if sellOreButton
			// opened it.
			foundryMenuObject.transform.position = foundryMenuHolderObject.transform.position; //moves the foundry menu off screen
			foundryOreMenuObject.transform.position = foundryOreHolderObject.transform.position; //moves the ore menu off screen
		}
	}
	
}

using UnityEngine;

public class foundryLocator : MonoBehaviour {

	public GameObject PlayerObject; //player target
	public GameObject centerObject; //center for the target
	// Update is called once per frame
	void Update () {
		// Only PlayerObject is checked here, so centerObject must always be assigned.
		if (PlayerObject != null) { //if the player has no target, the locator will not track objects
			// Aims the locator's local up axis along the vector from the player to the center.
			transform.up = centerObject.transform.position - PlayerObject.transform.position; //points to the center of the foundry, relative to the player
		}
	}
}

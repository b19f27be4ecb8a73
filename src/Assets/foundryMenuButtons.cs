using UnityEngine;

public class foundryMenuButtons : MonoBehaviour {

	public GameObject foundryOreMenuObject; //establishes the ore menu
	public GameObject foundryGUIHolderObject; //establishes the GUI container
	public GameObject foundryOreHolderObject; //establishes the ore menu container


	/// <summary>
	/// Both buttons share this script and the object name picks the action, so a renamed button
	/// does nothing.
	/// </summary>
	void OnMouseDown(){ //checks for pressing of the button
		if (name == "sellOreButton") { //moves the ore menu onscreen if the button is pressed
			foundryOreMenuObject.transform.position = foundryGUIHolderObject.transform.position;
			}
		if (name == "oreBack") { //moves the ore menu off screen if the button is pressed
			foundryOreMenuObject.transform.position = foundryOreHolderObject.transform.position;
		}
	}
}

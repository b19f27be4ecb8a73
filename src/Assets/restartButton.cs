using UnityEngine;
using UnityEngine.SceneManagement;

public class restartButton : MonoBehaviour {

	void OnMouseDown() //checks if the object is clicked on
	{
		// Loads build index 0. Static fields such as the player's ore counts keep their values.
		SceneManager.LoadScene (0); //loads the map scene (the only map)
	}
}

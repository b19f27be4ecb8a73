using UnityEngine;

public class largeDustTrail : MonoBehaviour {

	public GameObject particleDust; //dust attached to the object
	void Start () {
		
	}
	
	void Update () {
		// One dust object per frame, so the amount follows the frame rate.
		Instantiate (particleDust, transform.position, transform.rotation); //leaves the dust behind the object
	}
}

using UnityEngine;

public class largeDustTrail : MonoBehaviour {

	public GameObject particleDust; //dust attached to the object
	void Start () {
		
	}
	
	void Update () {
		
	}
}

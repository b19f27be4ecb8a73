using UnityEngine;

/// <summary>
/// Player state is kept in static fields, shared by every instance and read directly by other
/// scripts. A scene reload does not reinitialise them; only code that assigns them does.
/// </summary>
public class player : MonoBehaviour {
	[System.NonSerialized]
	public static int Shield = 2; //shield upgrade for the player
	[System.NonSerialized]
	public static int Hull = 1; //hull upgrade for the player
	[System.NonSerialized]
	public static int Health = 120; //health storage for the player
	[System.NonSerialized]
	public static int Speed = 1; //speed upgrade for the player
	[System.NonSerialized]
	public static int Attack = 1; //attack upgrade for the player
	[System.NonSerialized]
	public static int Mobility = 3; //mobility upgrade for the player
	[System.NonSerialized]
	public static int Cargo = 7; //cargo upgrade for the player
	[System.NonSerialized]
	public static int FireRate = 1; //firerate upgrade for the player
	[System.NonSerialized]
	public static int Copper = 0; //copper storage for the player
	[System.NonSerialized]
	public static int Silver = 0; //silver storage for the player
	[System.NonSerialized]
	public static int Gold = 0; //gold storage for the player
	[System.NonSerialized]
	public static int Diamond = 0; //diamond storage for the player
	[System.NonSerialized]
	public static int Uranium = 0; //uranium storage for the player
	[System.NonSerialized]
	public static int Silicon = 0; //silicon storage for the player
	[System.NonSerialized]
	public static int Crystal = 0; //crystal storage for the player
	[System.NonSerialized]
	public static int Magnesium = 0; //magnesium storage for the player
	[System.NonSerialized]
	public static int Fluorite = 0; //fluorite storage for the player
	private Rigidbody2D TempRB; //temporary rigidbody issuer

	[System.NonSerialized]
	public static int despawn; //object despawner
	[System.NonSerialized]
	public static float playerDirection; //object direction
	[System.NonSerialized]
	public static Vector2 speedVector; //velocity value output
	/// <summary>
	/// x holds the lower bound and y the upper bound, as read by despawnRange.
	/// </summary>
	[System.NonSerialized]
	public static Vector2 spawnRangeX;
	[System.NonSerialized]
	public static Vector2 spawnRangeY;


	void Start () {
		TempRB = GetComponent(typeof(Rigidbody2D)) as Rigidbody2D; //temporary rigidbody issuer
	}
	void Update(){
		// Cleared every frame, so despawn is only 1 during a frame in which something else sets
		// it.
		despawn = 0; //deletion function
	}
	void OnTriggerEnter2D(Collider2D temp) //collision controller
	{
		
		// The ore type comes from the instance name. Instantiate appends "(Clone)", so ore whose
		// name matches none of these is destroyed without being counted.
		if(temp.gameObject.tag == "Ore"){ //checks if the player passed over some ore
			if(temp.gameObject.name == "copperOre(Clone)"){Copper++;}  //various if statements controlling ore types
			if(temp.gameObject.name == "silverOre(Clone)"){Silver++;}  //various if statements controlling ore types
			if(temp.gameObject.name == "goldOre(Clone)"){Gold++;}  //various if statements controlling ore types
			if(temp.gameObject.name == "diamondOre(Clone)"){Diamond++;}  //various if statements controlling ore types
			if(temp.gameObject.name == "uraniumOre(Clone)"){Uranium++;}  //various if statements controlling ore types
			if(temp.gameObject.name == "siliconOre(Clone)"){Silicon++;}  //various if statements controlling ore types
			if(temp.gameObject.name == "crystalOre(Clone)"){Crystal++;}  //various if statements controlling ore types
			if(temp.gameObject.name == "magnesiumOre(Clone)"){Magnesium++;}  //various if statements controlling ore types
			if(temp.gameObject.name == "fluoriteOre(Clone)"){Fluorite++;}  //various if statements controlling ore types
			// Runs for every Ore tag match, whether or not it was counted.
			Destroy (temp.gameObject); //destroys the ore


		}
	}
	/// <summary>
	/// OnGUI can run several times per frame. It only draws here and changes no state.
	/// </summary>
	void OnGUI(){
		
		// Counts below 10 get a leading zero, e.g. 7 shows as "07" and 12 as "12". Rect is (x, y,
		// width, height) in screen pixels from the top left. Rows are 13 pixels apart, in columns
		// at x 468 and 560.
		if (Copper < 10) {GUI.Label (new Rect (468,534,468,534), "0" + Copper);} //GUI element managing the display of copper ore count
		if (Copper >= 10) {GUI.Label (new Rect (468,534,468,534),"" + Copper);} //GUI element managing the display of copper ore count

		if (Silver < 10) {GUI.Label (new Rect (468,547,468,547), "0" + Silver);} //GUI element managing the display of silver ore count
		if (Silver >= 10) {GUI.Label (new Rect (468,547,468,547), "" + Silver);} //GUI element managing the display of silver ore count

		if (Gold < 10) {GUI.Label (new Rect (468,560,468,560), "0" + Gold);} //GUI element managing the display of gold ore count
		if (Gold >= 10) {GUI.Label (new Rect (468,560,468,560), "" + Gold);} //GUI element managing the display of gold ore count

		if (Diamond < 10) {GUI.Label (new Rect (468,573,468,573), "0" + Diamond);} //GUI element managing the display of diamond ore count
		if (Diamond >= 10) {GUI.Label (new Rect (468,573,468,573), "" + Diamond);} //GUI element managing the display of diamond ore count

		if (Uranium < 10) {GUI.Label (new Rect (560,521,560,521), "0" + Uranium);} //GUI element managing the display of uranium ore count
		if (Uranium >= 10) {GUI.Label (new Rect (560,521,560,521), "" + Uranium);} //GUI element managing the display of uranium ore count

		if (Silicon < 10) {GUI.Label (new Rect (560,534,560,534), "0" + Silicon);} //GUI element managing the display of silicon ore count
		if (Silicon >= 10) {GUI.Label (new Rect (560,534,560,534), "" + Silicon);} //GUI element managing the display of silicon ore count

		if (Crystal < 10) {GUI.Label (new Rect (560,547,560,534), "0" + Crystal);} //GUI element managing the display of crystal ore count
		if (Crystal >= 10) {GUI.Label (new Rect (560,547,560,534), "" + Crystal);} //GUI element managing the display of crystal ore count

		if (Magnesium < 10) {GUI.Label (new Rect (560,560,560,560), "0" + Magnesium);} //GUI element managing the display of magnesium ore count
		if (Magnesium >= 10) {GUI.Label (new Rect (560,560,560,560), "" + Magnesium);} //GUI element managing the display of magnesium ore count

		if (Fluorite < 10) {GUI.Label (new Rect (560,573,560,573), "0" + Fluorite);} //GUI element managing the display of fluorite ore count
		if (Fluorite >= 10) {GUI.Label (new Rect (560,573,560,573), "" + Fluorite);} //GUI element managing the display of fluorite ore count
	}
}

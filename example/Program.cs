// Does the engine's part: builds scene 0 on the stand-in and plays it from typed lines, a frame a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program {
	public static GameObject Make(string name, string tag = "Untagged", bool prefab = false, float x = 0, float y = 0) { //an object that can be touched
		GameObject o = new GameObject(name, prefab) { tag = tag }; //prefabs stay out of play
		o.transform.position = new Vector3(x, y, 0); //where it stands
		o.AddComponent<Collider2D>(); //what touches report
		return o;
	}
	public static GameObject Particle(string name, string tag) { //a particle prefab, pushed and spun by its tag
		GameObject p = Make(name, tag, true); //kept out of play
		p.AddComponent<particleMovement>().RB = p.AddComponent<Rigidbody2D>(); //its own rigidbody
		return p;
	}
	public static GameObject Breakable(GameObject rock, GameObject[] particles, GameObject[] shipParticles = null) { //what particleDestroy breaks
		particleDestroy script = rock.AddComponent<particleDestroy>(); //breaks when hit
		script.objectParticles = particles; //dust, then what it breaks into
		script.shipParticles = shipParticles ?? script.shipParticles; //what a crashing ship breaks into
		return rock;
	}
	public static void Scene() { //scene 0
		GameObject ship = Make("playerShip", "Player"); //the player's ship
		ship.AddComponent<Rigidbody2D>(); //moves the ship
		ship.AddComponent<player>(); //ore counts
		ship.AddComponent<playerMovement>().PlayerObject = ship; //flight
		chunkSpawner spawner = ship.AddComponent<chunkSpawner>(); //the field around the ship
		playerShooting gun = ship.AddComponent<playerShooting>(); //fires the single blast
		GameObject dust = Particle("dust", "particleDust"); //asteroid dust
		GameObject[] ores = new[] { "copper", "silver", "gold", "diamond", "uranium", "silicon", "crystal", "magnesium", "fluorite" }.Select(o => Particle(o + "Ore", "Ore")).ToArray(); //the nine ores
		GameObject[] debris = Enumerable.Range(0, 10).Select(i => Particle("shipDebris" + i, "shipParticle")).ToArray(); //the ship's pieces
		GameObject[] pieces = new[] { "asteroidPieceSmall", "asteroidPiece", "asteroidPieceLarge" }.SelectMany(n => Enumerable.Range(1, 3).Select(i => Breakable(Particle(n + i, "asteroidParticle"), ores.Prepend(dust).ToArray()))).Prepend(dust).ToArray(); //dust, then the pieces
		(spawner.PlayerObject, spawner.StarParent, spawner.AsteroidParent) = (ship, Make("StarParent"), Make("AsteroidParent")); //where the field goes
		spawner.Stars = new[] { Make("star1", "Untagged", true), Make("star2", "Untagged", true) }; //the two stars
		spawner.Asteroids = new[] { "smallAsteroid", "mediumAsteroid", "largeAsteroid" }.Select(n => Breakable(Make(n, "Untagged", true), pieces, debris)).ToArray(); //the three asteroids
		foreach (GameObject prefab in spawner.Stars.Concat(spawner.Asteroids)) prefab.AddComponent<despawnRange>().PlayerObject = ship; //they leave behind the ship
		spawner.Asteroids[2].AddComponent<largeDustTrail>().particleDust = Particle("largeDust", "particleDustLarge"); //the large asteroid's trail
		foreach (string name in new[] { "singleBlast", "dualBlast", "smallMissile" }) { //the projectiles
			GameObject shot = Make(name, "Projectile", true); //kept out of play
			shot.AddComponent<Rigidbody2D>(); //flies
			weaponParticle effects = shot.AddComponent<weaponParticle>(); //its dust and trail
			(effects.energyDust, effects.energyTrail) = (Particle("energyDust", "weaponParticle"), Particle("energyTrail", "weaponParticle")); //what it sheds
			gun.projectile = gun.projectile ?? shot; //the ship fires the single blast
		}
		GameObject[] menus = { Make("foundryMenu", "Untagged", false, -100), Make("foundryOreMenu", "Untagged", false, -200), Make("foundryGUIHolder", "Untagged", false, 0, -5), Make("foundryMenuHolder", "Untagged", false, -100), Make("foundryOreHolder", "Untagged", false, -200) }; //the menus and their holders
		GameObject center = Make("center", "Untagged", false, 0, 30); //the foundry's center
		foreach (GameObject part in new[] { center, Make("foundryRing1", "Untagged", false, 0, 30) }) { //the foundry's two turning parts
			part.AddComponent<Rigidbody2D>(); //turns
			foundry script = part.AddComponent<foundry>(); //docks the ship
			(script.PlayerObject, script.foundryMenuObject, script.foundryOreMenuObject, script.foundryGUIHolderObject, script.foundryMenuHolderObject, script.foundryOreHolderObject) = (ship, menus[0], menus[1], menus[2], menus[3], menus[4]); //the menus it moves
		}
		foundryLocator arrow = Make("foundryLocator").AddComponent<foundryLocator>(); //points at the foundry
		(arrow.PlayerObject, arrow.centerObject) = (ship, center); //from the ship to the center
		foreach (string name in new[] { "sellOreButton", "oreBack" }) { //the ore menu's buttons
			foundryMenuButtons button = Make(name).AddComponent<foundryMenuButtons>(); //moves the ore menu
			(button.foundryOreMenuObject, button.foundryGUIHolderObject, button.foundryOreHolderObject) = (menus[1], menus[2], menus[4]); //where to
		}
		Make("restartButton").AddComponent<restartButton>(); //loads scene 0 again
	}
	static GameObject Named(string[] words, int i) { //the object that the i-th word names
		GameObject o = GameObject.Find(words.ElementAtOrDefault(i) ?? ""); //live objects only
		if (o == null) Console.WriteLine(words.ElementAtOrDefault(i) + " is gone"); //nothing by that name
		return o;
	}
	static void Main() {
		SceneManager.scenes[0] = Scene; //what LoadScene(0) builds
		SceneManager.LoadScene(0); //starts the game
		for (string line; (line = Console.ReadLine()) != null;) { //a line a turn
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries); //the typed words
			string verb = words.FirstOrDefault(); //what the line does
			Input.axes["Vertical"] = words.Contains("up") ? 1 : 0; //forward
			Input.axes["Horizontal"] = words.Contains("left") ? -1 : words.Contains("right") ? 1 : 0; //turning
			Input.axes["Fire1"] = words.Contains("fire") ? 1 : 0; //pressed for one frame
			if (verb == "click" && Named(words, 1) is GameObject clicked) clicked.SendMessage("OnMouseDown"); //a click
			if (verb is "touch" or "leave" && Named(words, 1) is GameObject a && Named(words, 2) is GameObject b) { //a touch or its end, sent to both
				string message = verb == "touch" ? "OnTriggerEnter2D" : "OnTriggerExit2D"; //which
				a.SendMessage(message, b.GetComponent(typeof(Collider2D))); //to the first
				b.SendMessage(message, a.GetComponent(typeof(Collider2D))); //to the second
			}
			for (int n = int.TryParse(words.LastOrDefault(), out int count) ? count : 1; n > 0; n--) { //the frames of this line
				Engine.Step(); //one frame
				Input.axes["Fire1"] = 0; //fire is pressed once
			}
			if (verb == "show" && Named(words, 1) is GameObject shown) { //where an object is
				Rigidbody2D rb = shown.GetComponent(typeof(Rigidbody2D)) as Rigidbody2D; //its velocity, if it moves
				Vector3 at = shown.transform.position; //its position
				Console.WriteLine($"{shown.name} at ({at.x:0.##}, {at.y:0.##}) heading {shown.transform.rotation.eulerAngles.z:0.#} velocity ({rb?.velocity.x ?? 0:0.##}, {rb?.velocity.y ?? 0:0.##})"); //position, heading, velocity
			}
			Console.WriteLine(string.Join(" ", GUI.texts) + " | " + Engine.objects.Count + " objects"); //what OnGUI drew, and what plays
		}
	}
}

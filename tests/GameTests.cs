using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	static readonly string[] Ores = { "copper", "silver", "gold", "diamond", "uranium", "silicon", "crystal", "magnesium", "fluorite" };

	public GameTests() { //game state is static: every test starts from an empty scene
		Engine.Clear();
		Input.axes.Clear();
		foreach (string ore in Ores) Count(ore).SetValue(null, 0);
		player.despawn = 0;
		playerMovement.linearDrag = 0;
	}
	static System.Reflection.FieldInfo Count(string ore) { return typeof(player).GetField(char.ToUpper(ore[0]) + ore.Substring(1)); }
	static GameObject Make(string name, string tag = "Untagged", bool prefab = false, float x = 0, float y = 0) {
		GameObject o = new GameObject(name, prefab) { tag = tag };
		o.transform.position = new Vector3(x, y, 0);
		o.AddComponent<Collider2D>();
		return o;
	}
	static GameObject Clone(GameObject prefab, float x = 0, float y = 0) { return Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity); }
	static void Touch(GameObject a, GameObject b) { a.SendMessage("OnTriggerEnter2D", b.GetComponent(typeof(Collider2D))); }
	static void Frames(int n) { while (n-- > 0) Engine.Step(); }
	static GameObject[] Live(string name) { return Engine.objects.Where(o => o != null && o.name == name).ToArray(); }
	static T Get<T>(GameObject o) where T : Component { return o.GetComponent(typeof(T)) as T; }
	static GameObject Ship(float x = 0, float y = 0) {
		GameObject ship = Make("playerShip", "Player", false, x, y);
		ship.AddComponent<Rigidbody2D>();
		ship.AddComponent<player>();
		return ship;
	}
	static GameObject Particle(string name, string tag) { //a particle prefab as the scene wires it
		GameObject p = Make(name, tag, true);
		p.AddComponent<particleMovement>().RB = p.AddComponent<Rigidbody2D>();
		return p;
	}

	[Fact]
	public void OrePickupCountsEachOreAndLeavesOtherObjects() {
		GameObject ship = Ship();
		foreach (string ore in Ores) {
			GameObject piece = Clone(Make(ore + "Ore", "Ore", true));
			Touch(ship, piece);
			Assert.Equal(1, Count(ore).GetValue(null));
			Assert.True(piece == null);
		}
		GameObject rock = Make("copperOre(Clone)", "asteroidParticle");
		Touch(ship, rock);
		Assert.True(rock != null);
		Assert.Equal(1, player.Copper);
	}

	[Fact]
	public void OreCountsShowTwoDigitsBelowTenAndThePlainNumberFromTen() {
		Ship();
		player.Copper = 7;
		player.Fluorite = 12;
		Frames(1);
		Assert.Equal(9, GUI.texts.Count);
		Assert.Equal("07", GUI.texts[0]);
		Assert.Equal("12", GUI.texts[8]);
		Assert.Equal("00", GUI.texts[1]);
	}

	[Fact]
	public void FlightPushesAlongUpTurnsAroundTheShipAndSetsDrag() {
		GameObject ship = Ship();
		ship.transform.rotation = Quaternion.Euler(0, 0, 90); //facing -x
		ship.AddComponent<playerMovement>().PlayerObject = ship;
		Rigidbody2D rb = Get<Rigidbody2D>(ship);
		Input.axes["Vertical"] = 1;
		Frames(1);
		Assert.Equal(-50 * player.Speed * Time.deltaTime * Time.deltaTime, rb.velocity.x, 4);
		Assert.Equal(0, rb.velocity.y, 4);
		Assert.Equal(90, player.playerDirection, 3);
		Assert.Equal(rb.velocity, player.speedVector);
		Assert.Equal(0.2f, rb.drag);
		Input.axes["Vertical"] = 0;
		Input.axes["Horizontal"] = 1; //right turns clockwise
		Frames(1);
		Assert.Equal(90 - 50 * player.Mobility * Time.deltaTime, ship.transform.rotation.eulerAngles.z, 3);
		playerMovement.linearDrag = 1;
		Frames(1);
		Assert.Equal(2, rb.drag);
	}

	static GameObject Field(GameObject ship, bool despawning) { //the spawner on the ship, with its prefabs and parents
		chunkSpawner spawner = ship.AddComponent<chunkSpawner>();
		spawner.PlayerObject = ship;
		spawner.StarParent = Make("StarParent");
		spawner.AsteroidParent = Make("AsteroidParent");
		spawner.Stars = new[] { Make("star1", "Untagged", true), Make("star2", "Untagged", true) };
		spawner.Asteroids = new[] { Make("smallAsteroid", "Untagged", true), Make("mediumAsteroid", "Untagged", true), Make("largeAsteroid", "Untagged", true) };
		if (despawning) foreach (GameObject prefab in spawner.Stars.Concat(spawner.Asteroids)) prefab.AddComponent<despawnRange>().PlayerObject = ship;
		return spawner.StarParent;
	}
	static int Under(GameObject parent, System.Func<Vector3, bool> where) {
		return Engine.objects.Count(o => o != null && o.transform.parent == parent.transform && where(o.transform.position));
	}

	[Fact]
	public void FieldSpawnsAroundTheShipAndARowBeyondEachEdge() {
		GameObject ship = Ship(3, 4);
		GameObject stars = Field(ship, false);
		Frames(1);
		Assert.Equal(new Vector2(-17, 23), player.spawnRangeX);
		Assert.Equal(new Vector2(-16, 24), player.spawnRangeY);
		Assert.Equal(400, Under(stars, p => p.x >= -17 && p.x <= 23 && p.y >= -16 && p.y <= 24));
		Assert.Equal(80, Under(Get<chunkSpawner>(ship).AsteroidParent, p => true));
		(float x, float y, System.Func<Vector3, bool> row, Vector2 rangeX, Vector2 rangeY)[] moves = {
			(19, 4, p => p.x >= 23, new Vector2(3, 43), new Vector2(-16, 24)),
			(7, 4, p => p.x <= 3, new Vector2(-17, 23), new Vector2(-16, 24)),
			(7, 20, p => p.y >= 24, new Vector2(-17, 23), new Vector2(4, 44)),
			(7, 8, p => p.y <= 4, new Vector2(-17, 23), new Vector2(-16, 24)),
		};
		foreach (var move in moves) {
			ship.transform.position = new Vector3(move.x, move.y, 0);
			int before = Under(stars, move.row);
			Frames(1);
			Assert.Equal(200, Under(stars, move.row) - before);
			Assert.Equal(move.rangeX, player.spawnRangeX);
			Assert.Equal(move.rangeY, player.spawnRangeY);
		}
	}

	[Fact]
	public void ObjectsOutsideTheRangeDespawnOnlyRightAfterASpawn() {
		GameObject ship = Ship();
		GameObject stars = Field(ship, true);
		Frames(1);
		GameObject far = Clone(Get<chunkSpawner>(ship).Stars[0], -30, 0);
		Frames(2);
		Assert.True(far != null);
		ship.transform.position = new Vector3(16, 0, 0);
		Frames(1);
		Assert.True(far == null);
		Assert.Equal(0, Under(stars, p => p.x < 0));
		Assert.True(Under(stars, p => p.x > 0) > 200);
	}

	static GameObject[] Foundry() { //center, ring, foundry menu, ore menu, GUI holder, menu holder, ore holder
		GameObject[] f = { Make("center"), Make("foundryRing1"), Make("foundryMenu", "Untagged", false, 100), Make("foundryOreMenu", "Untagged", false, 200), Make("GUIHolder"), Make("menuHolder", "Untagged", false, 100), Make("oreHolder", "Untagged", false, 200) };
		for (int i = 0; i < 2; i++) {
			f[i].AddComponent<Rigidbody2D>();
			foundry script = f[i].AddComponent<foundry>();
			(script.foundryMenuObject, script.foundryOreMenuObject, script.foundryGUIHolderObject, script.foundryMenuHolderObject, script.foundryOreHolderObject) = (f[2], f[3], f[4], f[5], f[6]);
		}
		return f;
	}

	[Fact]
	public void FoundrySpinsAndDocksTheShip() {
		GameObject ship = Ship();
		ship.AddComponent<playerMovement>().PlayerObject = ship;
		GameObject[] f = Foundry();
		Frames(5);
		Assert.True(f[0].transform.rotation.z > 0); //counter-clockwise
		Assert.True(f[1].transform.rotation.z < 0); //clockwise
		Touch(f[0], ship);
		Frames(1);
		Assert.Equal(2, Get<Rigidbody2D>(ship).drag);
		Assert.Equal(f[4].transform.position, f[2].transform.position);
		f[3].transform.position = f[4].transform.position; //the ore menu is open
		f[0].SendMessage("OnTriggerExit2D", ship.GetComponent(typeof(Collider2D)));
		Assert.Equal(0.2f, playerMovement.linearDrag);
		Assert.Equal(f[5].transform.position, f[2].transform.position);
		Assert.Equal(f[6].transform.position, f[3].transform.position);
	}

	[Fact]
	public void LocatorPointsAtTheFoundryUntilTheShipIsGone() {
		GameObject ship = Ship(0, 0);
		GameObject center = Make("center", "Untagged", false, 10, 0);
		foundryLocator arrow = Make("foundryLocator").AddComponent<foundryLocator>();
		(arrow.PlayerObject, arrow.centerObject) = (ship, center);
		Frames(1);
		Assert.Equal(1, arrow.transform.up.x, 4);
		Object.Destroy(ship);
		center.transform.position = new Vector3(0, 10, 0);
		Frames(1);
		Assert.Equal(1, arrow.transform.up.x, 4);
	}

	[Fact]
	public void MenuButtonsOpenAndCloseTheOreMenu() {
		GameObject[] f = Foundry();
		foreach (GameObject button in new[] { Make("sellOreButton"), Make("oreBack") }) {
			foundryMenuButtons script = button.AddComponent<foundryMenuButtons>();
			(script.foundryOreMenuObject, script.foundryGUIHolderObject, script.foundryOreHolderObject) = (f[3], f[4], f[6]);
		}
		GameObject.Find("sellOreButton").SendMessage("OnMouseDown");
		Assert.Equal(f[4].transform.position, f[3].transform.position);
		GameObject.Find("oreBack").SendMessage("OnMouseDown");
		Assert.Equal(f[6].transform.position, f[3].transform.position);
	}

	static GameObject Breakable(string name, string tag, GameObject[] particles) {
		GameObject rock = Make(name, tag, true);
		rock.AddComponent<particleDestroy>().objectParticles = particles;
		return rock;
	}
	static GameObject[] Pieces(string prefix) { //dust at [0], then nine others
		return Enumerable.Range(0, 10).Select(i => Make(i == 0 ? "dust" : prefix + i, "Untagged", true)).ToArray();
	}

	[Fact]
	public void AsteroidsBreakByTheirSize() {
		GameObject[] pieces = Pieces("piece");
		(string size, int dustSpawns, int[] kinds)[] sizes = { ("small", 1, new[] { 1 }), ("medium", 2, new[] { 1 }), ("large", 3, new[] { 1, 4 }) };
		foreach (var s in sizes) {
			Engine.Clear();
			GameObject rock = Clone(Breakable(s.size + "Asteroid", "Untagged", pieces));
			GameObject shot = Make("singleBlast(Clone)", "Projectile");
			Touch(rock, Make("foundryRing1"));
			Assert.True(rock != null);
			Touch(rock, shot);
			Assert.True(rock == null && shot == null);
			Assert.InRange(Live("dust(Clone)").Length, 51 * s.dustSpawns, 51 * s.dustSpawns + 6);
			foreach (int kind in s.kinds) Assert.NotEmpty(Live("piece" + kind + "(Clone)"));
		}
	}

	[Fact]
	public void PiecesBreakIntoDustOrWhatTheyHold() {
		GameObject[] ores = Pieces("ore");
		(string name, int dust, int[] kinds)[] kinds = { ("asteroidPieceSmall2", 16, new int[0]), ("asteroidPiece3", 51, new[] { 1 }), ("asteroidPieceLarge1", 102, new[] { 1, 4 }) };
		foreach (var k in kinds) {
			Engine.Clear();
			GameObject piece = Clone(Breakable(k.name, "asteroidParticle", ores));
			Touch(piece, Make("shot", "Projectile"));
			Assert.True(piece == null);
			Assert.Equal(k.dust, Live("dust(Clone)").Length);
			foreach (int kind in k.kinds) Assert.NotEmpty(Live("ore" + kind + "(Clone)"));
		}
	}

	[Fact]
	public void ShipCrashExplodesIntoShipParticles() {
		GameObject ship = Ship();
		GameObject rock = Breakable("smallAsteroid", "Untagged", Pieces("piece"));
		Get<particleDestroy>(rock).shipParticles = Pieces("debris");
		Touch(Clone(rock), ship);
		Assert.True(ship == null);
		Assert.Equal(51 * 4 + 201, Live("dust(Clone)").Length);
		Assert.NotEmpty(Live("debris1(Clone)"));
	}

	[Fact]
	public void ParticlesArePushedAndSpunByTagAndFadeAfterTheirLifetime() {
		string[] tags = { "asteroidParticle", "Ore", "shipParticle", "weaponParticle", "particleDust", "particleDustLarge" };
		GameObject[] made = tags.Select(t => Clone(Particle(t, t))).ToArray();
		Frames(1);
		foreach (GameObject p in made) {
			Rigidbody2D rb = Get<Rigidbody2D>(p);
			Assert.True(rb.velocity.y > 0 && rb.velocity.x == 0, p.tag);
			Assert.Same(rb, Get<particleMovement>(p).RB);
		}
		Assert.NotEqual(Quaternion.identity, made[0].transform.rotation);
		Frames(250);
		Assert.Equal(new[] { true, true, false, false, false, false }, made.Select(p => p != null));
	}

	[Fact]
	public void RestartLoadsSceneZeroAgain() {
		int built = 0;
		SceneManager.scenes[0] = () => { built++; Make("restart").AddComponent<restartButton>(); };
		SceneManager.LoadScene(0);
		GameObject button = GameObject.Find("restart");
		Ship();
		button.SendMessage("OnMouseDown");
		Assert.Equal(2, built);
		Assert.True(button == null && GameObject.Find("playerShip") == null);
		Assert.True(GameObject.Find("restart") != null);
	}
}

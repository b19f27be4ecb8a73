/*
 * Exercises the game scripts through the engine stub. Each test builds objects with Program's
 * Make, Particle, Breakable or Scene helpers, sends trigger and click messages by hand, and
 * advances time with Engine.Step. All engine and game state lives in statics, so the constructor
 * resets it before every test and the assembly attribute turns off parallel runs. Touch here sends
 * OnTriggerEnter2D to its first argument only, unlike the program's touch command, which sends it
 * to both objects. Random spreads are checked with count ranges or with repeated tries rather than
 * exact results.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	static readonly string[] Ores = { "copper", "silver", "gold", "diamond", "uranium", "silicon", "crystal", "magnesium", "fluorite" };

	/// <summary>
	/// Engine.Clear ends the objects, invokes and timed destroys, but Time.time keeps counting
	/// across tests. The ore fields, player.despawn and playerMovement.linearDrag are statics that
	/// an earlier test may have changed, as the flight test does with linearDrag.
	/// </summary>
	public GameTests() { //game state is static: every test starts from an empty scene
		Engine.Clear();
		Input.axes.Clear();
		foreach (string ore in Ores) Count(ore).SetValue(null, 0);
		player.despawn = 0;
		playerMovement.linearDrag = 0;
	}
	/// <summary>
	/// Capitalizes the ore word to find its static field on player, so "copper" reads
	/// player.Copper. GetValue(null) and SetValue(null, …) work only because the field is static.
	/// </summary>
	static System.Reflection.FieldInfo Count(string ore) { return typeof(player).GetField(char.ToUpper(ore[0]) + ore.Substring(1)); }
	/// <summary>
	/// The clone gets identity rotation, so it faces +y.
	/// </summary>
	static GameObject Clone(GameObject prefab, float x = 0, float y = 0) { return Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity); }
	/// <summary>
	/// Only a receives the message, with b's Collider2D as the argument.
	/// </summary>
	static void Touch(GameObject a, GameObject b) { a.SendMessage("OnTriggerEnter2D", b.GetComponent(typeof(Collider2D))); }
	static void Frames(int n) { while (n-- > 0) Engine.Step(); }
	/// <summary>
	/// Filters with the overloaded !=, so an object destroyed during a frame is left out even
	/// though it stays in Engine.objects until that Step ends.
	/// </summary>
	static GameObject[] Live(string name) { return Engine.objects.Where(o => o != null && o.name == name).ToArray(); }
	static T Get<T>(GameObject o) where T : Component { return o.GetComponent(typeof(T)) as T; }
	/// <summary>
	/// The ship has a body and ore counts but no flight, shooting or spawner, so each test adds
	/// only the scripts it checks.
	/// </summary>
	static GameObject Ship(float x = 0, float y = 0) {
		GameObject ship = Make("playerShip", "Player", false, x, y);
		ship.AddComponent<Rigidbody2D>();
		ship.AddComponent<player>();
		return ship;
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
		// This object has the same name as a copper clone but another tag. The test expects the
		// count to stay at 1 and the object to survive, so pickup must not go by name alone.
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
		// There are nine labels, one per ore in Ores order: copper at 7 shows as "07" at index 0,
		// fluorite at 12 shows as "12" at index 8, and silver at 0 shows as "00".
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
		// Facing -x, the expected x velocity is -50 × Speed × 0.02 × 0.02. That is a force of 50 ×
		// Speed × deltaTime along up, which the stub's AddForce scales by deltaTime once more at
		// mass 1.
		Assert.Equal(-50 * player.Speed * Time.deltaTime * Time.deltaTime, rb.velocity.x, 4);
		Assert.Equal(0, rb.velocity.y, 4);
		Assert.Equal(90, player.playerDirection, 3);
		Assert.Equal(rb.velocity, player.speedVector);
		Assert.Equal(0.2f, rb.drag);
		Input.axes["Vertical"] = 0;
		Input.axes["Horizontal"] = 1; //right turns clockwise
		Frames(1);
		// A Horizontal value of 1 lowers z, so one frame takes 50 × Mobility × 0.02 degrees off
		// the 90.
		Assert.Equal(90 - 50 * player.Mobility * Time.deltaTime, ship.transform.rotation.eulerAngles.z, 3);
		playerMovement.linearDrag = 1;
		Frames(1);
		Assert.Equal(2, rb.drag);
	}

	/// <summary>
	/// Returns only StarParent; asteroids are reached through the spawner's AsteroidParent.
	/// </summary>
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
	/// <summary>
	/// Counts live objects whose transform parent is the given one and whose position passes the
	/// test.
	/// </summary>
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
		// The ship at (3,4) gives a range of 20 on either side: x from -17 to 23 and y from -16 to
		// 24. The test expects 400 stars inside that range and 80 asteroids in all.
		Assert.Equal(400, Under(stars, p => p.x >= -17 && p.x <= 23 && p.y >= -16 && p.y <= 24));
		Assert.Equal(80, Under(Get<chunkSpawner>(ship).AsteroidParent, p => true));
		foreach (string variation in new[] { "star1", "star2", "smallAsteroid", "mediumAsteroid", "largeAsteroid" }) Assert.NotEmpty(Live(variation + "(Clone)"));
		(float x, float y, System.Func<Vector3, bool> row, Vector2 rangeX, Vector2 rangeY)[] moves = {
			(19, 4, p => p.x >= 23, new Vector2(3, 43), new Vector2(-16, 24)),
			(7, 4, p => p.x <= 3, new Vector2(-17, 23), new Vector2(-16, 24)),
			(7, 20, p => p.y >= 24, new Vector2(-17, 23), new Vector2(4, 44)),
			(7, 8, p => p.y <= 4, new Vector2(-17, 23), new Vector2(-16, 24)),
		};
		// Each move puts the ship 16 units from the range centre on one axis. The range is then
		// expected to shift by 20 that way, for example x from -17..23 to 3..43 when the ship goes
		// to x 19, and 200 new stars to appear in the row beyond the old edge. The rows run in
		// order, so each starts from the range the previous one left.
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
		// A star cloned at x -30 lies outside the range but stays through two frames without a
		// move. Only the frame after the ship reaches x 16 and sets off a spawn removes it,
		// together with every star left of x 0.
		GameObject far = Clone(Get<chunkSpawner>(ship).Stars[0], -30, 0);
		Frames(2);
		Assert.True(far != null);
		ship.transform.position = new Vector3(16, 0, 0);
		Frames(1);
		Assert.True(far == null);
		Assert.Equal(0, Under(stars, p => p.x < 0));
		Assert.True(Under(stars, p => p.x > 0) > 200);
	}

	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

	[Fact]
	public void FoundrySpinsAndDocksTheShip() {
		Scene();
		GameObject ship = GameObject.Find("playerShip"), center = GameObject.Find("center");
		Frames(5);
		// For turns under 180 degrees a quaternion's z has the sign of the turn about z, so z > 0
		// means counter-clockwise.
		Assert.True(center.transform.rotation.z > 0); //counter-clockwise
		Assert.True(GameObject.Find("foundryRing1").transform.rotation.z < 0); //clockwise
		Touch(center, ship);
		Frames(1);
		Assert.Equal(2, Get<Rigidbody2D>(ship).drag);
		Assert.Equal(At("foundryGUIHolder"), At("foundryMenu"));
		GameObject.Find("sellOreButton").SendMessage("OnMouseDown");
		// The exit message goes only to the center, the same part that received the touch.
		center.SendMessage("OnTriggerExit2D", ship.GetComponent(typeof(Collider2D)));
		Frames(1);
		Assert.Equal(0.2f, Get<Rigidbody2D>(ship).drag);
		Assert.Equal(At("foundryMenuHolder"), At("foundryMenu"));
		Assert.Equal(At("foundryOreHolder"), At("foundryOreMenu"));
	}

	[Fact]
	public void LocatorPointsAtTheFoundryUntilTheShipIsGone() {
		Scene();
		GameObject arrow = GameObject.Find("foundryLocator");
		GameObject.Find("playerShip").transform.position = new Vector3(-30, 30, 0);
		Frames(1);
		// The line from (-30,30) to the center at (0,30) points along +x, so up is (1,0). After
		// the ship is destroyed and the center moves to (-30,60), following the ship would give
		// +y; the test expects the arrow to keep its last heading instead.
		Assert.Equal(1, arrow.transform.up.x, 4);
		Object.Destroy(GameObject.Find("playerShip"));
		GameObject.Find("center").transform.position = new Vector3(-30, 60, 0);
		Frames(1);
		Assert.Equal(1, arrow.transform.up.x, 4);
	}

	[Fact]
	public void MenuButtonsOpenAndCloseTheOreMenu() {
		Scene();
		GameObject.Find("sellOreButton").SendMessage("OnMouseDown");
		Assert.Equal(At("foundryGUIHolder"), At("foundryOreMenu"));
		GameObject.Find("oreBack").SendMessage("OnMouseDown");
		Assert.Equal(At("foundryOreHolder"), At("foundryOreMenu"));
	}

	/// <summary>
	/// Either of two kinds may be chosen, so their counts are summed; kind 4 counts piece4 and
	/// piece5 clones.
	/// </summary>
	static int Either(string prefix, int kind) { return Live(prefix + kind + "(Clone)").Length + Live(prefix + (kind + 1) + "(Clone)").Length; } //what a range of two brings out
	static GameObject[] Pieces(string prefix) { //dust at [0], then nine others
		return Enumerable.Range(0, 10).Select(i => Make(i == 0 ? "dust" : prefix + i, "Untagged", true)).ToArray();
	}

	[Fact]
	public void AsteroidsBreakByTheirSize() {
		GameObject[] pieces = Pieces("piece");
		(string size, int dustSpawns, int[] kinds)[] sizes = { ("small", 1, new[] { 1 }), ("medium", 2, new[] { 1 }), ("large", 3, new[] { 1, 4 }) };
		foreach (var s in sizes) {
			Engine.Clear();
			GameObject rock = Clone(Breakable(Make(s.size + "Asteroid", "Untagged", true), pieces));
			GameObject shot = Make("singleBlast(Clone)", "Projectile");
			// A touch from something that is not a projectile, here a foundry ring, must leave the
			// rock whole.
			Touch(rock, Make("foundryRing1"));
			Assert.True(rock != null);
			Touch(rock, shot);
			Assert.True(rock == null && shot == null);
			Assert.InRange(Live("dust(Clone)").Length, 51 * s.dustSpawns, 51 * s.dustSpawns + 6);
			foreach (int kind in s.kinds) Assert.True(Either("piece", kind) > 0);
		}
		foreach (var (size, second) in new[] { ("small", "piece2"), ("large", "piece5") }) { //either particle of its range, randomly and directionally spread
			Engine.Clear();
			// Twenty rocks make it close to certain that the second choice of the range appears at
			// least once.
			for (int i = 0; i < 20; i++) Touch(Clone(Breakable(Make(size + "Asteroid", "Untagged", true), pieces)), Make("shot", "Projectile"));
			Assert.NotEmpty(Live(second + "(Clone)"));
		}
	}

	[Fact]
	public void PiecesBreakIntoDustOrWhatTheyHold() {
		GameObject[] ores = Pieces("ore");
		(string name, int dust, int[] kinds)[] kinds = { ("asteroidPieceSmall2", 16, new int[0]), ("asteroidPiece3", 51, new[] { 1 }), ("asteroidPieceLarge1", 102, new[] { 1, 4 }) };
		foreach (var k in kinds) {
			Engine.Clear();
			GameObject piece = Clone(Breakable(Make(k.name, "asteroidParticle", true), ores));
			Touch(piece, Make("shot", "Projectile"));
			Assert.True(piece == null);
			Assert.Equal(k.dust, Live("dust(Clone)").Length);
			foreach (int kind in k.kinds) Assert.True(Either("ore", kind) > 0);
		}
	}

	[Fact]
	public void ShipCrashExplodesIntoShipParticles() {
		GameObject ship = Ship();
		GameObject rock = Breakable(Make("smallAsteroid", "Untagged", true), Pieces("piece"), Pieces("debris"));
		Touch(Clone(rock), ship);
		Assert.True(ship == null);
		// The expected 405 dust is four spawns of 51 plus 201.
		Assert.Equal(51 * 4 + 201, Live("dust(Clone)").Length);
		Assert.True(Either("debris", 1) > 0);
	}

	[Fact]
	public void ProjectilesShedDustAndTrailAndAMissileOpensWithABurst() {
		(string name, int burst, int dust, int trail)[] shots = { ("singleBlast", 0, 2, 8), ("dualBlast", 0, 4, 40), ("smallMissile", 15, 8, 4) };
		foreach (var s in shots) {
			Engine.Clear();
			weaponParticle effects = Make(s.name, "Projectile", true).AddComponent<weaponParticle>();
			(effects.energyDust, effects.energyTrail) = (Make("energyDust", "weaponParticle", true), Make("energyTrail", "weaponParticle", true));
			Clone(effects.gameObject);
			Frames(1);
			GameObject[] burst = Live("energyDust(Clone)");
			Assert.Equal(s.burst, burst.Length);
			// Folds the 0 to 360 euler angle into -180 to 180, so 355 becomes -5, before checking
			// that the burst lies within 7.5 degrees of the clone's +y heading.
			Assert.All(burst, d => Assert.InRange((d.transform.rotation.eulerAngles.z + 180) % 360 - 180, -7.5f, 7.5f));
			Frames(20); //0.4 s
			// Subtracting the burst leaves only the timed dust, and the ranges accept one fewer
			// than the expected count.
			Assert.InRange(Live("energyDust(Clone)").Length - s.burst, s.dust - 1, s.dust);
			Assert.InRange(Live("energyTrail(Clone)").Length, s.trail - 1, s.trail);
		}
	}

	[Fact]
	public void LargeDustTrailLeavesDustWhereTheObjectIs() {
		GameObject rock = Make("largeAsteroid", "Untagged", false, 5, 5);
		rock.AddComponent<largeDustTrail>().particleDust = Make("largeDust", "particleDustLarge", true);
		// The rock has no body, so all three dust clones, one per frame, are expected at (5,5).
		Frames(3);
		GameObject[] dust = Live("largeDust(Clone)");
		Assert.Equal(3, dust.Length);
		Assert.All(dust, d => Assert.Equal(rock.transform.position, d.transform.position));
	}

	[Fact]
	public void ParticlesArePushedAndSpunByTagAndFadeAfterTheirLifetime() {
		string[] tags = { "asteroidParticle", "Ore", "shipParticle", "weaponParticle", "particleDust", "particleDustLarge" };
		GameObject[] made = tags.Select(t => Clone(Particle(t, t))).ToArray();
		Frames(1);
		foreach (GameObject p in made) {
			Rigidbody2D rb = Get<Rigidbody2D>(p);
			// Every clone faces +y, so each tag is expected to leave the first frame moving
			// straight along +y.
			Assert.True(rb.velocity.y > 0 && rb.velocity.x == 0, p.tag);
			Assert.Same(rb, Get<particleMovement>(p).RB);
		}
		Assert.NotEqual(Quaternion.identity, made[0].transform.rotation);
		// 250 frames is 5 s at 0.02 s each. The first two tags, asteroidParticle and Ore, must
		// outlive it, and the other four must be gone.
		Frames(250);
		Assert.Equal(new[] { true, true, false, false, false, false }, made.Select(p => p != null));
	}

	[Fact]
	public void RestartLoadsSceneZeroAgain() {
		int built = 0;
		// The counter shows that the click rebuilds the scene once more, on top of the first load.
		SceneManager.scenes[0] = () => { built++; Make("restart").AddComponent<restartButton>(); };
		SceneManager.LoadScene(0);
		GameObject button = GameObject.Find("restart");
		Ship();
		button.SendMessage("OnMouseDown");
		Assert.Equal(2, built);
		// LoadScene clears every object first, so both the old button and the ship are gone.
		Assert.True(button == null && GameObject.Find("playerShip") == null);
		Assert.True(GameObject.Find("restart") != null);
	}

	[Fact]
	public void FireLaunchesASingleBlastAlongTheShipsUp() {
		Scene();
		GameObject ship = GameObject.Find("playerShip");
		ship.transform.rotation = Quaternion.Euler(0, 0, -90); //facing +x
		Input.axes["Fire1"] = 1;
		// The shot is created in Update, after Step has already moved the bodies, so only the
		// second frame moves it. Clearing Fire1 keeps it to a single shot.
		Frames(1);
		Input.axes["Fire1"] = 0;
		Frames(1);
		GameObject shot = Assert.Single(Live("singleBlast(Clone)"));
		Assert.True(Get<Rigidbody2D>(shot).velocity.x > 0 && shot.transform.position.x > 0);
		Assert.Equal(0, Get<Rigidbody2D>(shot).velocity.y, 4);
	}
}

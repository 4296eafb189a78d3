/*
 * Tests that drive both levels through Program.Play and the stub Engine's frames, then check
 * positions, counts, labels, scores and flags. Every test starts from the Menu level loaded by the
 * constructor, and most switch to Plane through the helper that keeps the spawner idle. Time only
 * moves forward in 0.02 s frames, so timings are asserted as frame counts: 50 frames is one
 * second. The engine, Input, Application and Screen are static, so each field a test can change is
 * reset before the next test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the engine's static state, never run in parallel.
public class GameTests {
	/// <summary>
	/// The statics a test can leave behind (quit, full screen, the mouse button now and the frame
	/// before) are reset here. Time.frameCount is not reset, so tests measure time relative to a
	/// frame they record.
	/// </summary>
	public GameTests() {
		Program.Register();
		Application.quit = false;
		Screen.fullScreen = false;
		Input.held = Input.wasHeld = false;
		Engine.Load("Menu");
	}

	// The Plane level, with the spawner held back so that only the test's objects come.
	static void Plane() {
		Engine.Load("Plane");
		// Deactivating this object stops all of its scripts: Frame calls only scripts on active
		// objects and runs no invoke whose owner is inactive.
		spawn.over.gameObject.SetActive(false);
	}

	/// <summary>
	/// Frames with the mouse button up at pixel (0, 0), so no press or drag happens.
	/// </summary>
	static void Wait(int frames) { Program.Play(frames, 0, 0, false); }

	static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

	static int Count(string name) => Engine.objects.Count(o => o.name == name);

	/// <summary>
	/// Instantiate also sends Awake to the copy and its children before returning.
	/// </summary>
	static GameObject Put(GameObject prefab, float x, float y) => (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

	[Fact]
	public void ClickingStartLoadsPlane() {
		// Pixel (400, 300) maps to world (0, 0.6), the centre of Start's collider.
		Program.Play(1, 400, 300, true);
		Assert.True(Screen.fullScreen);
		Assert.Equal("Plane", Application.loadedLevelName);
		Assert.NotNull(Find("plane"));
	}

	[Fact]
	public void ClickingCloseaQuits() {
		// Pixel (400, 180) maps to world (0, -0.6), Closea's centre.
		Program.Play(1, 400, 180, true);
		Assert.True(Application.quit);
	}

	[Fact]
	public void ClicksAwayOrOnAnotherNameDoNothing() {
		// Pixel (100, 100) maps to world (-3, -1.4), outside both colliders.
		Program.Play(1, 100, 100, true);
		Program.Play(1, 100, 100, false);
		Find("Start").name = "Begin";
		Find("Closea").name = "Close";
		Program.Play(1, 400, 300, true);
		Program.Play(1, 400, 180, false);
		// The release on the frame before makes this a fresh press, so Closea's collider, now
		// named Close, is clicked and must not quit.
		Program.Play(1, 400, 180, true);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(Application.quit);
	}

	[Fact]
	public void BackgroundScrollsLeftAndWraps() {
		Plane();
		List<GameObject> tiles = Engine.objects.FindAll(o => o.name == "Bj");
		tiles[0].transform.position = new Vector3(-8.68f, 0, 0);
		Wait(1);
		// The other tile went from 8.79 to 8.75, so a frame moves 0.04. The first tile goes -8.68
		// - 0.04 = -8.72, which is past the wrap point, and adds 2 x 8.79 = 17.58 to reach 8.86.
		Assert.Equal(8.86, tiles[0].transform.position.x, 3);
		Assert.Equal(8.75, tiles[1].transform.position.x, 3);
	}

	[Fact]
	public void DraggingMovesThePlaneWithoutAJump() {
		Plane();
		Transform plane = Find("plane").transform;
		// Pixel (400, 240) is world (0, 0). Pressing there must not pull the plane to the mouse.
		Program.Play(1, 400, 240, true);
		Assert.Equal(new Vector3(-2, 0, 0), plane.position);
		// The mouse moved by (0.5, 0.5) in world units, and the plane moves by that same offset.
		Program.Play(1, 450, 290, true);
		Assert.Equal(-1.5, plane.position.x, 3);
		Assert.Equal(0.5, plane.position.y, 3);
		Program.Play(1, 450, 290, false);
		// After a release, a new press away from the plane leaves it where it is.
		Program.Play(1, 100, 100, true);
		Assert.Equal(-1.5, plane.position.x, 3);
		Assert.Equal(3, TimeController.intance.time);
	}

	[Fact]
	public void ThePlaneStopsAtItsClamp() {
		Plane();
		Transform plane = Find("plane").transform;
		// Pixels (0, 0) and (800, 480) are world (-4, -2.4) and (4, 2.4). The drag asks for more
		// than the clamp allows on both axes.
		Program.Play(1, 0, 0, true);
		Program.Play(1, 800, 480, true);
		Assert.Equal(new Vector3(3.5f, 1.8f, 0), plane.position);
		Program.Play(1, 0, 0, true);
		Assert.Equal(new Vector3(-3.5f, -1.8f, 0), plane.position);
	}

	[Fact]
	public void OnlyTheTopGunFiresAndItsBulletsGoPast3_8() {
		Plane();
		Wait(50);
		Assert.Equal(0, Count("bullet"));
		// After 61 frames two bullets exist, both at the top gun's height: plane y 0 plus the
		// gun's local 0.1.
		Wait(11);
		List<GameObject> bullets = Engine.objects.FindAll(o => o.name == "bullet");
		Assert.Equal(2, bullets.Count);
		Assert.All(bullets, b => Assert.Equal(0.1f, b.transform.position.y));
		Assert.Equal(-1.3, bullets[0].transform.position.x, 3);
		// Just inside 3.8. One frame of flight takes it past, and it is removed.
		bullets[0].transform.position = new Vector3(3.79f, 0.1f, 0);
		Wait(1);
		Assert.Equal(1, Count("bullet"));
	}

	[Fact]
	public void TheSpawnerMakesEachKindAfterItsDelayThenEveryItsRate() {
		Engine.Load("Plane");
		// Out of the way, so that no enemy ends the game and stops the spawner.
		Find("plane").transform.position = new Vector3(-2, 10, 0);
		// Start runs on the first frame after the load, so an invoke with delay d first fires at
		// frame 1 + d / 0.02. For enemy1, a 1 s delay gives frame 51, and the next at frame 301
		// means a 5 s rate. For enemy2, frames 101 and 251 mean 2 s then 3 s.
		int start = Time.frameCount;
		string[] kinds = { "enemy1", "enemy2", "award0", "award1", "award2" };
		HashSet<GameObject> seen = new HashSet<GameObject>();
		List<string> made = new List<string>();
		for (int i = 0; i < 301; i++) {
			Wait(1);
			// seen.Add is true only the first time an object is met, so each spawn is recorded
			// once, on the frame it appears.
			foreach (GameObject o in Engine.objects.Where(o => kinds.Contains(o.name) && seen.Add(o))) {
				Assert.Equal(3.8f, o.transform.position.x);
				Assert.InRange(o.transform.position.y, -2.1f, 2.1f);
				made.Add(o.name + " " + (Time.frameCount - start));
			}
		}
		Assert.Equal(new[] { "enemy1 51", "award0 51", "award1 51", "award2 51", "enemy2 101", "enemy2 251", "enemy1 301" }, made);
	}

	[Fact]
	public void EnemiesLeaveTheirEdgesAndTheEnemyGunFires() {
		Plane();
		// enemy1 starts 0.1 inside a left edge at -3.8. It must still exist after two frames and
		// be gone after the third.
		GameObject one = Put(spawn.over.enemy1Prefab, -3.7f, 2);
		GameObject two = Put(spawn.over.enemy2Prefab, 3.8f, -0.5f);
		Wait(2);
		Assert.Contains(one, Engine.objects);
		Wait(1);
		Assert.DoesNotContain(one, Engine.objects);
		Wait(124);
		Assert.Contains(two, Engine.objects);
		Wait(1);
		Assert.DoesNotContain(two, Engine.objects);
		// While enemy2 crossed the screen, its gun, with rate 1.5, fired twice.
		Assert.Equal(2, Count("enemy bullet"));
	}

	[Fact]
	public void ABulletKillsAnEnemyForTwentyPoints() {
		Plane();
		// At y 0.1 this enemy is on the top gun's line of fire. The second enemy at y 2 is out of
		// it and survives.
		GameObject target = Put(spawn.over.enemy1Prefab, 3, 0.1f);
		Put(spawn.over.enemy1Prefab, 3, 2);
		Wait(1);
		Assert.Equal(new[] { "分数  0", "分数  0" }, Engine.labels);
		Wait(89);
		Assert.DoesNotContain(target, Engine.objects);
		Assert.Equal(1, Count("BaoZ"));
		Assert.Equal(20, GameController.intance.score);
		// One kill is worth 20 points, and only one score label is drawn now.
		Assert.Equal(new[] { "分数  20" }, Engine.labels);
	}

	[Fact]
	public void AnEnemyTouchingThePlaneEndsTheGame() {
		Plane();
		// The enemy is placed on the plane itself, so their colliders overlap on the next frame.
		Put(spawn.over.enemy1Prefab, -2, 0);
		Wait(1);
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
		Assert.Equal(0, Count("gunTop"));
		Assert.Equal(new Vector3(-2, 0, 0), Find("BaoZplay").transform.position);
		Assert.Equal("游戏结束.请单击!", Find("game over").GetComponent<GUIText>().text);
		TextWriter errors = System.Console.Error;
		StringWriter printed = new StringWriter();
		// Console.Error is where Engine reports a script's exception. An enemy arriving after the
		// game ends must report none.
		System.Console.SetError(printed);
		Put(spawn.over.enemy1Prefab, 3, 0);
		Wait(2);
		System.Console.SetError(errors);
		Assert.Equal("", printed.ToString());
	}

	[Fact]
	public void AwardType0GivesTheLeftGunForTwelveSeconds() {
		Plane();
		// awardType1Prefab holds the award of type 0, the extra gun. Touching it shows a bullet at
		// y -0.1 within 60 frames.
		Put(spawn.over.awardType1Prefab, -2, 0);
		Wait(60);
		Assert.Equal(0, Count("award0"));
		Assert.Contains(Engine.objects, o => o.name == "bullet" && o.transform.position.y == -0.1f);
		// 750 frames in all, 15 s. By then the left gun has stopped and its bullets have left the
		// screen.
		Wait(690);
		Assert.DoesNotContain(Engine.objects, o => o.name == "bullet" && o.transform.position.y < 0);
	}

	[Fact]
	public void AwardType1BombsEveryEnemyForOneSecond() {
		Plane();
		GameObject far = Put(spawn.over.enemy1Prefab, 3, 2);
		// awardType2Prefab holds type 1, the bomb. An enemy far from the plane still dies, giving
		// 20 points.
		Put(spawn.over.awardType2Prefab, -2, 0);
		Wait(2);
		Assert.DoesNotContain(far, Engine.objects);
		Assert.Equal(20, GameController.intance.score);
		Wait(49);
		// After 51 frames the bomb's one second is over, so a new enemy is left alone.
		GameObject later = Put(spawn.over.enemy1Prefab, 3, 2);
		Wait(1);
		Assert.Contains(later, Engine.objects);
	}

	[Fact]
	public void AwardType2ShieldEndsAnEnemyItTouches() {
		Plane();
		// awardType3Prefab holds type 2, the shield.
		Put(spawn.over.awardType3Prefab, -2, 0);
		Wait(2);
		TextWriter output = System.Console.Out;
		StringWriter printed = new StringWriter();
		System.Console.SetOut(printed);
		// The enemy is 0.8 from the plane. That is within shield plus enemy (0.6 + 0.3 = 0.9) but
		// not plane plus enemy (0.3 + 0.3 = 0.6), so only the shield is touched.
		GameObject near = Put(spawn.over.enemy1Prefab, -1.2f, 0);
		Wait(1);
		System.Console.SetOut(output);
		Assert.DoesNotContain(near, Engine.objects);
		Assert.NotNull(Find("plane"));
		Assert.Contains("可穿行", printed.ToString());
	}

	[Fact]
	public void AnAwardOfAnotherTypeStays() {
		Plane();
		GameObject award = Put(spawn.over.awardType1Prefab, -2, 0);
		// Type 3 matches none of the three award types, so it must turn on nothing.
		award.GetComponent<Award>().type = 3;
		Wait(2);
		PlayController play = Find("plane").GetComponent<PlayController>();
		Assert.Contains(award, Engine.objects);
		Assert.False(play.bullet_open || play.bomb_open || play.HuDun_open);
	}

	[Fact]
	public void ClickingGameOverStartsThePlaneLevelAfresh() {
		Plane();
		Put(spawn.over.enemy1Prefab, -2, 0);
		Wait(1);
		// Pixel (400, 440) is world (0, 2), the game-over object's centre. The level reloads at
		// the end of that frame.
		Program.Play(1, 400, 440, true);
		Program.Play(1, 400, 440, false);
		Assert.Equal(new Vector3(-2, 0, 0), Find("plane").transform.position);
		Assert.Equal("", Find("game over").GetComponent<GUIText>().text);
	}
}

// The host's part of the engine for this game: it builds the levels (the project has no level
// files), feeds the mouse from standard input and prints what a player would see.
using System;
using System.Linq;
using UnityEngine;

public class Program {
	public static void Main() {
		Register();
		Engine.Load("Menu");
		Console.WriteLine(Show());
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null) {
			// FRAMES X Y B: that many frames with the mouse at pixel X, Y and the left button down if B is 1.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length < 4) continue;
			Play(int.Parse(words[0]), int.Parse(words[1]), int.Parse(words[2]), words[3] == "1");
			Console.WriteLine(Show());
		}
	}

	public static void Register() {
		Application.levels["Menu"] = Menu;
		Application.levels["Plane"] = Plane;
	}

	public static void Play(int frames, int x, int y, bool down) {
		Input.mousePosition = new Vector3(x, y, 0);
		Input.held = down;
		for (int i = 0; i < frames && !Application.quit; i++) Engine.Frame();
	}

	static string Show() {
		GameObject plane = Engine.objects.Find(o => o.name == "plane");
		GameObject over = Engine.objects.Find(o => o.name == "game over");
		return Engine.now.ToString("0.00") + "s " + Application.loadedLevelName
			+ " | plane " + (plane == null ? "none" : plane.transform.position.ToString())
			+ " | " + string.Join(", ", Engine.labels.GroupBy(l => l).Select(g => g.Key + " x" + g.Count()))
			+ " | \"" + (over == null ? "" : over.GetComponent<GUIText>().text) + "\" | "
			+ string.Join(", ", Engine.objects.GroupBy(o => o.name).Select(g => g.Key + " " + g.Count()));
	}

	// An object at x, y (under parent, if one is given), with a collider of that radius unless it is 0.
	static GameObject Make(string name, float x, float y, float radius, string tag = "Untagged", GameObject parent = null) {
		GameObject made = new GameObject(name) { tag = tag };
		if (parent != null) made.transform.parent = parent.transform;
		made.transform.localPosition = new Vector3(x, y, 0);
		if (radius > 0) made.AddComponent<Collider>().radius = radius;
		return made;
	}

	// "Start" at pixel (400, 300), "Closea" at (400, 180).
	static void Menu() {
		Make("Start", 0, 0.6f, 0.5f).AddComponent<Start>();
		Make("Closea", 0, -0.6f, 0.5f).AddComponent<Close>();
		new GameObject("StartController").AddComponent<StartController>();
		new GameObject("Player") { tag = "Player" };
	}

	// "game over" at pixel (400, 440).
	static void Plane() {
		GameObject bullet = Make("bullet", 0, 0, 0.1f, "Bullet");
		bullet.AddComponent<Bullet>();
		bullet.AddComponent<Rigidbody>();
		GameObject baoZ = new GameObject("BaoZ"), baoZplay = new GameObject("BaoZplay");
		GameObject enemy1 = Enemy("enemy1", baoZ, baoZplay);
		enemy1.AddComponent<OneDi>();
		GameObject enemy2 = Enemy("enemy2", baoZ, baoZplay);
		enemy2.AddComponent<enemy>();
		GameObject shot = Enemy("enemy bullet", baoZ, baoZplay);
		shot.AddComponent<OneDi>();
		enemy_Gun enemyGun = Make("enemy gun", 0, 0, 0, "Untagged", enemy2).AddComponent<enemy_Gun>();
		enemyGun.bullet = shot;
		enemyGun.rate = 1.5f;
		GameObject[] awards = new GameObject[3];
		for (int type = 0; type < 3; type++) {
			awards[type] = Make("award" + type, 0, 0, 0.3f, "Award");
			awards[type].AddComponent<Award>().type = type;
			awards[type].AddComponent<OneDi>();
		}
		Engine.objects.Clear(); // the prefabs above stay outside the level

		GameObject holders = new GameObject("holders");
		holders.AddComponent<GameController>();
		holders.AddComponent<TimeController>();
		holders.AddComponent<TankeController>();
		Make("Bj", 0, 0, 0).AddComponent<Bj>();
		Make("Bj", 8.79f, 0, 0).AddComponent<Bj>();
		GameObject plane = Make("plane", -2, 0, 0.3f, "Player");
		PlayController play = plane.AddComponent<PlayController>();
		play.gunTop = MakeGun("gunTop", 0.1f, plane, bullet);
		play.gunLeft = MakeGun("gunLeft", -0.1f, plane, bullet);
		play.HuDun = Make("HuDun", 0, 0, 0.6f, "HuDun", plane);
		play.HuDun.AddComponent<BaoHU>();
		spawn spawner = Make("spawn", 3.8f, 0, 0).AddComponent<spawn>();
		spawner.enemy1Prefab = enemy1;
		spawner.enemy2Prefab = enemy2;
		spawner.awardType1Prefab = awards[0];
		spawner.awardType2Prefab = awards[1];
		spawner.awardType3Prefab = awards[2];
		GameObject over = Make("game over", 0, 2, 0.4f);
		over.AddComponent<Over>();
		spawner.gameOverText = over.AddComponent<GUIText>();
	}

	static GameObject Enemy(string name, GameObject baoZ, GameObject baoZplay) {
		GameObject made = Make(name, 0, 0, 0.3f);
		Burst burst = made.AddComponent<Burst>();
		burst.BaoZ = baoZ;
		burst.BaoZplay = baoZplay;
		return made;
	}

	static Gun MakeGun(string name, float y, GameObject plane, GameObject bullet) {
		Gun gun = Make(name, 0.3f, y, 0, "Untagged", plane).AddComponent<Gun>();
		gun.bullet = bullet;
		return gun;
	}
}

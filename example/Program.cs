// The host's part in the engine's place: builds levels 0, 1 and 2 as their scenes would, and plays
// the keys typed on standard input.
using System;
using UnityEngine;

class Program {

	/// <summary>
	/// Set only by Build(0), so each menu load replaces it; typing 's' in level 0 calls
	/// BtnStartClick on it.
	/// </summary>
	static MenuController menu;

	/// <summary>
	/// The GameObject constructor registers the object in Engine.objects; an inactive object gets
	/// no Start, trigger check or Update until it is activated.
	/// </summary>
	static GameObject Make (string name, float x, float z, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, 0, z);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// A 10-unit trigger meets a default 1-unit collider when the centres are less than 5.5 apart
	/// on every axis, so the player at z 0 is outside the fog at z 20, since 40 is not below 11.
	/// </summary>
	static T Trigger<T> (string name, float x, float z) where T : MonoBehaviour, new()
	{
		GameObject go = Make(name, x, z);
		Collider c = go.AddComponent<Collider>();
		c.isTrigger = true;
		c.size = new Vector3(10, 10, 10);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Engine.Load calls this after clearing the scene and setting loadedLevel: 0 builds only the
	/// menu, 1 the first layout, and any other value the second.
	/// </summary>
	static void Build (int level)
	{
		if (level == 0) {
			menu = Make("Menu", 0, 0).AddComponent<MenuController>();
			return;
		}
		GameObject go = Make("Player", 0, 0);
		go.tag = "Player";
		go.AddComponent<Collider>();
		go.AddComponent<Animator>();
		PlayerController player = go.AddComponent<PlayerController>();
		player.speed = 1;
		player.aSource = go.AddComponent<AudioSource>();
		player.Steps = new AudioClip { name = "Steps" };
		player.TorchOrange = Make("TorchOrange", 0, 0);
		player.TorchRed = Make("TorchRed", 0, 0, false);
		player.TorchBlue = Make("TorchBlue", 0, 0, false);
		player.flameColor = "Orange";
		if (level == 1) {
			Trigger<FogColor>("RedFog", 0, 20).strColor = "Red";
			Scane1BrazerTrigger brazier = Trigger<Scane1BrazerTrigger>("Brazier", 0, 40);
			brazier.flameColor = "Red";
			brazier.fireGO = Make("Fire", 0, 40, false);
			brazier.sound = new AudioClip { name = "Fire" };
			brazier.aSource = brazier.gameObject.AddComponent<AudioSource>();
			brazier.platformRotatable = Make("Platform", 0, 50);
			brazier.vorotaReshetka = Make("Gate", 0, 60);
			Trigger<TurnClockScript>("TurningPlatform", 20, 40);
			Trigger<TriggerExitScript>("Exit", 40, 40).levelID = 2;
			return;
		}
		// The counter of 2 matches the two blue braziers placed below.
		ButtonPress own = go.AddComponent<ButtonPress>();
		own.counter = 2;
		own.vorotaReshetka = Make("PlayerGate", 20, 60);
		Trigger<FogColor>("BlueFog", 0, 20).strColor = "Blue";
		foreach (int x in new[] { 0, 20 }) {
			Scane3Brazzer brazier = Trigger<Scane3Brazzer>("Brazier", x, 40);
			brazier.flameColor = "Blue";
			brazier.fireGO = Make("Fire", x, 40, false);
		}
		ButtonPress press = Make("GameController", 0, 0).AddComponent<ButtonPress>();
		press.counter = 1;
		press.vorotaReshetka = Make("Gate", -20, 20);
		ButtonController button = Trigger<ButtonController>("Button", -20, 0);
		button.GameController = press.gameObject;
		button.sound = new AudioClip { name = "Click" };
		button.aSource = button.gameObject.AddComponent<AudioSource>();
		// The stone lies 0.3 and 0.4 off the button's centre, well inside its trigger.
		GameObject stone = Make("Stone", -20.3f, 0.4f);
		stone.tag = "Stone";
		stone.AddComponent<Collider>();
		stone.AddComponent<RoundController>();
	}

	static string Text (Vector3 v)
	{
		// Each axis shows at most one decimal, and the third section prints a value that rounds to
		// zero as 0, so -0.00004 shows as 0 and not -0.
		return string.Format("({0:0.#;-0.#;0}, {1:0.#;-0.#;0}, {2:0.#;-0.#;0})", v.x, v.y, v.z);
	}

	static void Show ()
	{
		Console.WriteLine("level " + Application.loadedLevel);
		foreach (GameObject o in Engine.objects) {
			PlayerController p = o.GetComponent<PlayerController>();
			Console.WriteLine("  {0} at {1} forward {2} up {3}{4}{5}", o.name, Text(o.transform.position),
				Text(o.transform.forward), Text(o.transform.up), o.activeSelf ? "" : " inactive",
				p == null ? "" : " flame " + p.flameColor + (p.aSource.isPlaying ? " playing " + p.aSource.clip.name : ""));
		}
	}

	static void Main ()
	{
		KeyCode[] keys = { KeyCode.W, KeyCode.A, KeyCode.D, KeyCode.R, KeyCode.Escape };
		Engine.levelBuilder = Build;
		// LoadLevel only records the index, so this first frame finds no scripts and ends by
		// calling Build(0); the menu's Start runs in the next frame.
		Application.LoadLevel(0);
		Engine.Frame();
		Show();
		string line;
		while ((line = Console.ReadLine()) != null)
			foreach (char c in line) {
				// The position in "wadre" picks the matching entry of keys, so 'e' means Escape.
				int k = "wadre".IndexOf(c);
				if (k >= 0) {
					// The key reads as down in this frame and, through KeyUp, as up in the first
					// of the frames below.
					Engine.KeyDown(keys[k]);
					Engine.Frame();
					Engine.KeyUp(keys[k]);
				} else if (c == 's' && Application.loadedLevel == 0)
					menu.BtnStartClick();
				else
					continue;
				// Up to 75 frames, 1.5 s at deltaTime 0.02, run before the state is printed, cut
				// short once anything quits.
				for (int i = 0; i < 75 && !Engine.quit; i++)
					Engine.Frame();
				Show();
				if (Engine.quit)
					return;
			}
	}
}

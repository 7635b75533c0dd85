/*
 * Tests the game scripts by assembling each scene's objects by hand and stepping Engine's frames
 * directly. The constructor resets quit and the builder and loads level 0, which clears objects,
 * pending invokes, started scripts and trigger contacts, so each test starts from an empty scene.
 * Engine keeps this state in static fields, so tests run one at a time. Helpers assemble
 * components, Tap and Run advance frames, and Near checks vectors.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	public GameTests ()
	{
		Engine.quit = false;
		Engine.levelBuilder = null;
		Engine.Load(0);
	}

	static void Run (int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame();
	}

	/// <summary>
	/// Two frames pass: the key is down in the first and up in the second.
	/// </summary>
	static void Tap (KeyCode key)
	{
		Engine.KeyDown(key);
		Engine.Frame();
		Engine.KeyUp(key);
		Engine.Frame();
	}

	static void Near (Vector3 expected, Vector3 actual)
	{
		Assert.Equal(expected.x, actual.x, 3);
		Assert.Equal(expected.y, actual.y, 3);
		Assert.Equal(expected.z, actual.z, 3);
	}

	/// <summary>
	/// Collider's default 1-unit box means any two of these at the same place overlap.
	/// </summary>
	static GameObject Make (string tag, bool trigger)
	{
		GameObject go = new GameObject(tag);
		go.tag = tag;
		go.AddComponent<Collider>().isTrigger = trigger;
		return go;
	}

	static PlayerController Player ()
	{
		GameObject go = Make("Player", false);
		go.AddComponent<Animator>();
		PlayerController p = go.AddComponent<PlayerController>();
		p.speed = 1;
		p.aSource = go.AddComponent<AudioSource>();
		p.Steps = new AudioClip();
		p.TorchOrange = new GameObject("Orange");
		p.TorchRed = new GameObject("Red");
		p.TorchBlue = new GameObject("Blue");
		return p;
	}

	static GameObject Fire ()
	{
		GameObject fire = new GameObject("Fire");
		fire.SetActive(false);
		return fire;
	}

	static Scane1BrazerTrigger Brazier (string flame)
	{
		Scane1BrazerTrigger b = Make("Brazier", true).AddComponent<Scane1BrazerTrigger>();
		b.flameColor = flame;
		b.fireGO = Fire();
		b.aSource = b.gameObject.AddComponent<AudioSource>();
		b.platformRotatable = new GameObject("Platform");
		b.vorotaReshetka = new GameObject("Gate");
		return b;
	}

	[Fact]
	public void MenuQuitsOnEscapeAndStartLoadsLevelOne ()
	{
		MenuController menu = new GameObject("Menu").AddComponent<MenuController>();
		Tap(KeyCode.Escape);
		Assert.True(Engine.quit);
		menu.BtnStartClick();
		Engine.Frame();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void PlayerStepsOnReleaseWithSoundAndAnimation ()
	{
		PlayerController p = Player();
		Animator anim = p.GetComponent<Animator>();
		// Holding W for 5 frames is expected not to move the player; the step starts on release
		// and covers 20 units by 20 frames after the release frame, and the step sound lasts 50
		// frames, 1 s at deltaTime 0.02.
		Engine.KeyDown(KeyCode.W);
		Run(5);
		Near(new Vector3(0, 0, 0), p.transform.position);
		Engine.KeyUp(KeyCode.W);
		Run(1);
		Assert.True(anim.GetBool("isMoving"));
		Assert.Same(p.Steps, p.aSource.clip);
		Run(20);
		Near(new Vector3(0, 0, 20), p.transform.position);
		Assert.False(anim.GetBool("isMoving"));
		Run(29);
		Assert.True(p.aSource.isPlaying);
		Run(1);
		Assert.False(p.aSource.isPlaying);
	}

	[Fact]
	public void PlayerTurnsRightAndLeftAndStepsTheWayItFaces ()
	{
		PlayerController p = Player();
		Tap(KeyCode.D);
		// Tap's two frames plus 18 give 20 frames for a quarter turn; D turns forward from +z to
		// +x.
		Run(18);
		Near(new Vector3(1, 0, 0), p.transform.forward);
		Tap(KeyCode.W);
		Run(20);
		Near(new Vector3(20, 0, 0), p.transform.position);
		Tap(KeyCode.A);
		Run(18);
		Near(Vector3.forward, p.transform.forward);
	}

	[Fact]
	public void PlayerRefusesTurnDuringStep ()
	{
		PlayerController p = Player();
		Tap(KeyCode.W);
		// D arrives while the step is running and must be dropped.
		Tap(KeyCode.D);
		Run(40);
		Near(Vector3.forward, p.transform.forward);
		Near(new Vector3(0, 0, 20), p.transform.position);
	}

	[Fact]
	public void PlayerStaysOnTheGridAfterThirtyTurns ()
	{
		PlayerController p = Player();
		// Fifteen right and fifteen left turns must leave forward at +z within three decimals.
		for (int i = 0; i < 30; i++) {
			Tap(i % 2 == 0 ? KeyCode.D : KeyCode.A);
			Run(18);
		}
		Near(Vector3.forward, p.transform.forward);
	}

	[Fact]
	public void PlayerQuitsOnEscapeAndReloadsTheLevelOnR ()
	{
		int built = -1;
		// Loading level 2 first lets R be checked as a reload of that level; the builder is hooked
		// only after Escape.
		Engine.Load(2);
		Player();
		Tap(KeyCode.Escape);
		Assert.True(Engine.quit);
		Engine.levelBuilder = level => built = level;
		Tap(KeyCode.R);
		Assert.Equal(2, built);
	}

	[Fact]
	public void FogShowsTheTorchOfItsColourAloneAndStoresAnotherName ()
	{
		PlayerController p = Player();
		// The fog's trigger sits on the player, so they touch in the first frame.
		Make("Fog", true).AddComponent<FogColor>().strColor = "Red";
		Run(1);
		Assert.True(p.TorchRed.activeSelf);
		Assert.False(p.TorchOrange.activeSelf || p.TorchBlue.activeSelf);
		// The second fog is entered on its own, since contacts are kept per pair; a colour with no
		// torch is stored while the red torch stays lit.
		Make("Fog", true).AddComponent<FogColor>().strColor = "Green";
		Run(1);
		Assert.Equal("Green", p.flameColor);
		Assert.True(p.TorchRed.activeSelf);
	}

	[Fact]
	public void BrazierIgnoresAnotherFlameAndOnceLitTurnsThePlatformAndRaisesTheGateOnce ()
	{
		PlayerController p = Player();
		p.flameColor = "Blue";
		Scane1BrazerTrigger b = Brazier("Red");
		Run(20);
		Assert.False(b.fireGO.activeSelf || b.aSource.isPlaying);
		Near(new Vector3(0, 0, 0), b.vorotaReshetka.transform.position);
		p.flameColor = "Red";
		// Each pass moves the player out, 50 units being far outside both 1-unit boxes, and back
		// in; the second pass expects the same state, so the platform turns a quarter once and the
		// gate rises 36 once.
		for (int i = 0; i < 2; i++) {
			p.transform.position = new Vector3(0, 0, 50);
			Run(1);
			p.transform.position = new Vector3(0, 0, 0);
			Run(20);
			Assert.True(b.fireGO.activeSelf && b.aSource.isPlaying);
			Near(new Vector3(-1, 0, 0), b.platformRotatable.transform.up);
			Near(new Vector3(0, 36, 0), b.vorotaReshetka.transform.position);
		}
	}

	[Fact]
	public void ThirdSceneBrazierLightsAndCountsOnThePlayersButtonPress ()
	{
		PlayerController p = Player();
		p.flameColor = "Blue";
		ButtonPress press = p.gameObject.AddComponent<ButtonPress>();
		press.counter = 5;
		Scane3Brazzer b = Make("Brazier", true).AddComponent<Scane3Brazzer>();
		b.flameColor = "Blue";
		b.fireGO = Fire();
		Run(1);
		Assert.True(b.fireGO.activeSelf);
		Assert.Equal(1, press.count);
	}

	[Fact]
	public void ButtonCountsAStoneButNotThePlayer ()
	{
		ButtonPress press = new GameObject("GameController").AddComponent<ButtonPress>();
		press.counter = 5;
		ButtonController button = Make("Button", true).AddComponent<ButtonController>();
		button.GameController = press.gameObject;
		button.aSource = button.gameObject.AddComponent<AudioSource>();
		// The player also enters the button's trigger, yet only the object tagged Stone is
		// expected to count and sound the click.
		Player();
		Run(1);
		Assert.Equal(0, press.count);
		Make("Stone", false);
		Run(1);
		Assert.Equal(1, press.count);
		Assert.True(button.aSource.isPlaying);
	}

	[Fact]
	public void GateRisesThirtySixUnitsOnceWhenCountReachesCounter ()
	{
		ButtonPress press = new GameObject("GameController").AddComponent<ButtonPress>();
		press.counter = 2;
		press.vorotaReshetka = new GameObject("Gate");
		press.Increase();
		Run(5);
		Near(new Vector3(0, 0, 0), press.vorotaReshetka.transform.position);
		press.Increase();
		// 18 frames after the second Increase the gate stands at y 36, and 20 more frames leave it
		// there.
		Run(18);
		Near(new Vector3(0, 36, 0), press.vorotaReshetka.transform.position);
		Run(20);
		Near(new Vector3(0, 36, 0), press.vorotaReshetka.transform.position);
	}

	[Fact]
	public void RoundControllerSnapsToWholeUnitsHalvesToEven ()
	{
		GameObject stone = new GameObject("Stone");
		// 2.5 rounds to the even 2, 3.4 to 3 and -1.6 to -2.
		stone.transform.position = new Vector3(2.5f, 3.4f, -1.6f);
		stone.AddComponent<RoundController>();
		Run(1);
		Near(new Vector3(2, 3, -2), stone.transform.position);
	}

	[Fact]
	public void ExitLoadsItsLevelOneSecondAfterThePlayerEnters ()
	{
		int built = -1;
		Engine.levelBuilder = level => built = level;
		Make("Exit", true).AddComponent<TriggerExitScript>().levelID = 2;
		Make("Stone", false);
		// A stone inside the exit for 60 frames must not trigger it; the player's entry frame and
		// 49 more leave built at -1, and the load comes 50 frames, 1 s, after entry.
		Run(60);
		Player();
		Run(50);
		Assert.Equal(-1, built);
		Run(1);
		Assert.Equal(2, built);
	}

	[Fact]
	public void TurningPlatformTurnsWhenThePlayerLeaves ()
	{
		TurnClockScript clock = Make("Platform", true).AddComponent<TurnClockScript>();
		PlayerController p = Player();
		// Only leaving turns the platform: one exit moves its up from +y to -x.
		Run(20);
		Near(Vector3.up, clock.transform.up);
		p.transform.position = new Vector3(0, 0, 20);
		Run(20);
		Near(new Vector3(-1, 0, 0), clock.transform.up);
		// 29 more round trips make 30 quarter turns, 2700 degrees or seven and a half turns,
		// leaving up at -y.
		for (int i = 1; i < 30; i++) {
			p.transform.position = new Vector3(0, 0, 0);
			Run(1);
			p.transform.position = new Vector3(0, 0, 20);
			Run(20);
		}
		Near(new Vector3(0, -1, 0), clock.transform.up);
	}
}

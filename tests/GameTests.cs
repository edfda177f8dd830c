/*
 * Runs xUnit checks of the whole game through the example's Game. Each test's constructor captures
 * Console output in a StringWriter, builds a fresh layout and counts quit events. The test then
 * drives the game with typed commands or with direct Engine and script calls. Assertions look
 * objects up by name, read component fields, and count exact output lines such as the "[AUDIO]"
 * lines the stub prints. The engine's state is static, so the constructor's order matters.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each test plays a fresh layout with the example's own commands; the stand-in's state is static,
// so the tests of this one class run one at a time.
public class GameTests
{
	readonly StringWriter output = new StringWriter();
	readonly Game game;
	int quits;

	public GameTests()
	{
		// Output is redirected before the layout is built, so lines printed during the
		// constructor's first frame are captured too.
		Console.SetOut(output);
		game = new Game();
		// This must come after the Game is built, because Game's constructor resets Application
		// and would drop a handler added earlier.
		Application.quitting += () => quits++;
	}

	void Play(params string[] lines)
	{
		foreach (string line in lines)
		{
			game.Run(line);
		}
	}

	void Repeat(string line, int times)
	{
		Play(Enumerable.Repeat(line, times).ToArray());
	}

	static T Get<T>(string name)
	{
		return Game.Named(name).GetComponent<T>();
	}

	static bool Active(string name)
	{
		return Game.Named(name).activeSelf;
	}

	static bool Alive(string name)
	{
		// Unloaded objects leave the engine's list, so a false result means destroyed. Inactive
		// objects still count as alive.
		return Engine.objects.Any(o => o.name == name);
	}

	static bool Selected(string entry)
	{
		// Color equality is exact per channel, so only the very value stored in SelectedColor
		// counts as selected.
		return Get<Text>(entry).color.Equals(Get<MenuManager>("MenuManager").SelectedColor);
	}

	int Lines(string line)
	{
		// Whole lines are compared after trimming, which also drops a '\r' that a Windows newline
		// would leave.
		return output.ToString().Split('\n').Count(l => l.TrimEnd() == line);
	}

	static GameObject[] Lasers()
	{
		return Engine.objects.Where(o => o.name == "Laser(Clone)").ToArray();
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.Equal(0f, (actual - expected).magnitude, 3);
	}

	void StartPlaying()
	{
		// The click reaches the menu in its own frame. One more frame gives scripts on any object
		// the click activated their Start.
		Play("click Play", "wait 0.1");
	}

	[Fact]
	public void MusicManagerPlaysOneSongAtATime()
	{
		MusicManager music = Get<MusicManager>("MusicManager");
		music.PlaySong("Bioshock");
		Assert.True(music.bio.isPlaying);
		music.PlaySong("Portal");
		Assert.False(music.bio.isPlaying);
		Assert.True(music.por.isPlaying);
		// A name with no matching source, after which neither song may still be playing.
		music.PlaySong("Halo");
		Assert.False(music.bio.isPlaying || music.por.isPlaying);
	}

	[Fact]
	public void MainMenuByKeys()
	{
		Assert.True(Selected("Play"));
		Play("key Escape");
		Assert.False(Active("Paused"));
		Repeat("key DownArrow", 4);
		Assert.True(Selected("Exit"));
		Assert.False(Selected("Credits"));
		Play("key W", "key UpArrow", "key W", "key UpArrow");
		Assert.True(Selected("Play"));
		Play("key Return", "wait 0.1");
		Assert.False(Active("MenuItems"));
		Assert.True(Active("Player"));
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
	}

	[Fact]
	public void MenuByPointer()
	{
		Play("hover Credits");
		Assert.True(Selected("Credits"));
		Assert.False(Selected("Play"));
		Play("click Settings", "click Credits");
		Assert.True(Active("MenuItems"));
		Assert.False(Active("Player"));
		StartPlaying();
		Assert.False(Active("MenuItems"));
		Assert.True(Active("Player"));
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
	}

	[Fact]
	public void EachWayToQuit()
	{
		Play("key S", "key S", "key S", "key Return");
		Assert.Equal(1, quits);
		Play("click Exit");
		Assert.Equal(2, quits);
		StartPlaying();
		// The first hit must leave the game running and the second must end it, counted by quits
		// going from 2 to 3.
		Get<HealthManager>("Player").DecrementHealth(10f);
		Play("wait 0.1");
		Assert.Equal(2, quits);
		Get<HealthManager>("Player").DecrementHealth(0.5f);
		Play("wait 0.1");
		Assert.Equal(3, quits);
	}

	[Fact]
	public void PauseAndResume()
	{
		StartPlaying();
		Vector3 facing = Game.Named("Player").transform.forward;
		// Mouse input and a full second of frames while paused; the player's facing must not
		// change.
		Play("key Escape", "mouse 10 10", "wait 1");
		Assert.True(Active("Paused"));
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		Assert.True(Cursor.visible);
		Assert.Equal(facing, Game.Named("Player").transform.forward);
		Play("key Escape");
		Assert.False(Active("Paused"));
		Play("key Escape", "key Return");
		Assert.False(Active("Paused"));
		Play("key Escape", "click Resume");
		Assert.False(Active("Paused"));
		Assert.Equal(0, PlayerPrefs.GetInt("Paused"));

		Play("key Escape", "key DownArrow", "key Return", "key DownArrow");
		Assert.False(Active("Paused"));
		Assert.True(Active("MenuItems"));
		Assert.True(Selected("Settings"));
		Play("key UpArrow", "key Return", "key Escape", "click ExitToMenu", "key DownArrow");
		Assert.True(Active("MenuItems"));
		Assert.False(Active("Player"));
		Assert.True(Selected("Settings"));
	}

	[Fact]
	public void MouseLookTurnsYawAndPitchUpTo66Degrees()
	{
		StartPlaying();
		Play("mouse 10 0", "wait 2");
		Vector3 facing = Game.Named("Player").transform.forward;
		Assert.Equal(41.83 + 40, Math.Atan2(facing.x, facing.z) * 180 / Math.PI, 1);
		Assert.Equal(0f, Game.Named("PlayerCamera").transform.forward.y, 3);
		// A frame shorter than a physics step turns the view the same.
		Engine.Mouse(10f, 0f);
		// 0.01 s is less than one 0.02 s physics step, so this frame runs no FixedUpdate. The test
		// still expects the same 40-degree turn, so the look cannot depend on FixedUpdate.
		Engine.Frame(0.01f);
		Play("wait 2");
		facing = Game.Named("Player").transform.forward;
		Assert.Equal(41.83 + 80, Math.Atan2(facing.x, facing.z) * 180 / Math.PI, 1);
		Play("mouse 0 100", "wait 2");
		// A large upward input must stop at 66 degrees of pitch: the camera's forward.y equals sin
		// 66°, about 0.914.
		Assert.Equal(Math.Sin(66 * Math.PI / 180), Game.Named("PlayerCamera").transform.forward.y, 3);
	}

	[Fact]
	public void HudShowsHealth()
	{
		StartPlaying();
		Get<HealthManager>("Player").DecrementHealth(2.5f);
		Play("wait 0.1");
		Assert.Equal("7", Get<Text>("Label").text);
		Assert.Equal(0.75f, Get<Image>("GreenCircle").color.a, 3);
	}

	[Fact]
	public void TrashChasesThePlayerOnTheLevelPlane()
	{
		StartPlaying();
		Play("enter Player Remy01Range", "enter Player BubblesRange", "wait 1", "exit Player Remy01Range", "exit Player BubblesRange");
		Vector3 remy = Game.Named("Remy01").transform.position;
		Vector3 bubbles = Game.Named("Bubbles").transform.position;
		// Remy01 starts at (5, 0, 5), 7.071 from the origin. The expected point is (5, 0, 5) × (1
		// − 1.2 / 7.071), about (4.151, 0, 4.151), which is 1.2 units toward the player along the
		// ground, with y kept at 0 although the player stands at y 1.
		Near(new Vector3(5f, 0f, 5f) * (1f - 1.2f / new Vector3(5f, 0f, 5f).magnitude), remy);
		Near(new Vector3(0f, 0f, 8f - 1.2f), bubbles);
		Play("wait 1");
		// After leaving the range spheres, a further second of frames must not move either enemy.
		Assert.Equal(remy, Game.Named("Remy01").transform.position);
		Assert.Equal(bubbles, Game.Named("Bubbles").transform.position);
	}

	[Fact]
	public void MeleeHitsEveryAttackFreqWhileInRange()
	{
		StartPlaying();
		// Three seconds inside the melee sphere must leave health at 7, and three more outside it
		// must not lower it further.
		Play("enter Player Remy01Melee", "wait 3");
		Assert.Equal(7f, Get<HealthManager>("Player").GetHealth());
		Play("exit Player Remy01Melee", "wait 3");
		Assert.Equal(7f, Get<HealthManager>("Player").GetHealth());
	}

	[Fact]
	public void BulletsHitTheirTargetsAndPassTheRest()
	{
		// Shot before play starts: the enemy must lose health and the bullet copy must be gone.
		// Shots at the player and at a range sphere must leave their two copies alive.
		Play("shoot Remy01");
		Assert.Equal(7.5f, Get<HealthManager>("Remy01").GetHealth());
		Assert.False(Alive("PlayerBullet(Clone)"));
		Play("shoot Player", "shoot Remy01Range");
		Assert.Equal(2, Engine.objects.Count(o => o.name == "PlayerBullet(Clone)"));

		StartPlaying();
		Play("enter Player BossRoom");
		int lasers = Lasers().Length;
		// Named returns the oldest laser copy, so this touches the first laser the boss room
		// fired.
		Play("enter Laser(Clone) Remy01");
		Assert.Equal(10f, Get<HealthManager>("Remy01").GetHealth() + 2.5f);
		Play("enter Laser(Clone) Player");
		Assert.Equal(7.5f, Get<HealthManager>("Player").GetHealth());
		Assert.Equal(lasers + 1, Lasers().Length);
	}

	[Fact]
	public void TrashRoomOpensWhenTheLastTrashDies()
	{
		Play("enter Player TrashRoom");
		Assert.True(Active("TrashDoor"));
		// Eleven hits leave the doors shut; only the twelfth, on Bubbles, may open them.
		Repeat("shoot Remy01", 4);
		Repeat("shoot Remy02", 4);
		Repeat("shoot Bubbles", 3);
		Assert.True(Active("TrashDoor"));
		Assert.True(Active("BossRoomDoor"));
		Play("shoot Bubbles");
		Assert.False(Active("TrashDoor"));
		Assert.False(Active("BossRoomDoor"));
		Assert.Equal(1, Lines("[AUDIO] BossUnlockedAudio"));
		// No response audio by 38 frames, exactly one by 43 plus 50 more, so it must play between
		// 3.8 and 4.3 seconds after the last kill, and only once.
		Play("wait 3.8");
		Assert.Equal(0, Lines("[AUDIO] TrashResponseAudio"));
		Play("wait 0.5", "wait 5");
		Assert.Equal(1, Lines("[AUDIO] TrashResponseAudio"));
		Assert.Equal(1, Lines("[AUDIO] BossUnlockedAudio"));
	}

	[Fact]
	public void BossFightThroughItsThreeStages()
	{
		StartPlaying();
		Play("enter Player BossRoom");
		Assert.True(Active("BossDoor"));
		Assert.True(Get<MusicManager>("MusicManager").bio.isPlaying);
		// The boss at z 30 fires toward the player near the origin, so the first laser's velocity
		// is 20 units per second along −z.
		Near(new Vector3(0f, 0f, -20f), Lasers()[0].GetComponent<Rigidbody>().velocity);

		Repeat("shoot Boss", 2);
		Assert.True(Lines("[DEBUG] Boss Fight Stage: 2 Health: 50%") > 0);
		Play("shoot Boss");
		Vector3 facing = Game.Named("Boss").transform.forward;
		int lasers = Lasers().Length;
		Play("wait 0.1");
		Assert.NotEqual(facing, Game.Named("Boss").transform.forward);
		Vector3[] shots = Lasers().Skip(lasers).Select(l => l.GetComponent<Rigidbody>().velocity).ToArray();
		Assert.Equal(4, shots.Length);
		// The four new lasers must form a cross on the ground plane: the first two perpendicular
		// (zero x-z dot product), and the third and fourth opposite to the first and second.
		Assert.Equal(0f, shots[0].x * shots[1].x + shots[0].z * shots[1].z, 3);
		Assert.Equal(shots[0] * -1f, shots[2]);
		Assert.Equal(shots[1] * -1f, shots[3]);

		Play("shoot Boss");
		lasers = Lasers().Length;
		Play("wait 1");
		// After the fourth hit, ten frames must add no lasers.
		Assert.Equal(lasers, Lasers().Length);
		Assert.True(Get<MusicManager>("MusicManager").por.isPlaying);
		Assert.False(Get<MusicManager>("MusicManager").bio.isPlaying);
		Assert.Equal(1, Lines("[AUDIO] Portal"));
		Assert.Equal(1, Lines("[AUDIO] FinalSound"));
	}

	[Fact]
	public void TriggerAudioPlaysOnTheFirstEntryOnly()
	{
		Play("enter Player BossRoomEntrance", "exit Player BossRoomEntrance", "enter Player BossRoomEntrance");
		Play("enter Player StartAudio", "exit Player StartAudio", "enter Player StartAudio");
		Assert.Equal(1, Lines("[AUDIO] BossRoomAudio"));
		Assert.Equal(1, Lines("[AUDIO] StartAudio"));
		// No response audio by 35 frames, one by 40 plus 50, and re-entering a trigger must not
		// replay its first sound.
		Play("wait 3.5");
		Assert.Equal(0, Lines("[AUDIO] BossRoomResponseAudio"));
		Play("wait 0.5", "wait 5");
		Assert.Equal(1, Lines("[AUDIO] BossRoomResponseAudio"));
	}

	[Fact]
	public void ConversationsKeepTheirOwnPlace()
	{
		StartPlaying();
		Play("key E");
		Assert.False(Active("ConvoPanel"));
		// The range sphere is named first here, so it gets OnTriggerEnter before the player.
		Play("enter A03Range Player");
		string[] lines = { "A03: 'sup bruh?", "A03: Back off or I'll cut you...", "A03: 1.2", "A03: 1.3", "A03: 2.4" };
		foreach (string line in lines)
		{
			Play("key E");
			Assert.True(Active("ConvoPanel"));
			Assert.Equal(line, Get<Text>("ConvoText").text);
		}
		Play("exit A03Range Player", "enter Professor_VilostrovsacRange Player", "key E");
		Assert.Equal("Professor Vilostrovsac: Where did my lab go...?", Get<Text>("ConvoText").text);
		Play("exit Professor_VilostrovsacRange Player", "enter A03Range Player", "key E");
		// Returning to A03 must resume at the line after "A03: 2.4", not restart, even after
		// talking to someone else.
		Assert.Equal("A03: 2.5", Get<Text>("ConvoText").text);
		Play("exit A03Range Player", "key E");
		Assert.False(Active("ConvoPanel"));
		Assert.DoesNotContain("Exception", output.ToString());
	}

	[Fact]
	public void WaterSetsSwimming()
	{
		Play("enter Player Water");
		Assert.Equal(1, PlayerPrefs.GetInt("Swimming"));
		Play("exit Player Water");
		Assert.Equal(0, PlayerPrefs.GetInt("Swimming"));
	}

	[Fact]
	public void SceneSwitchKeepsThePlayerCanvasAndManager()
	{
		Play("scene 4");
		Assert.True(Alive("Water"));
		// Loading scene 2 unloads every root not kept, so Water, MenuManager and Boss go, while
		// the player, the canvas with its children, and the scene manager stay.
		Play("scene 2");
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		Assert.True(Alive("Player") && Alive("Canvas") && Alive("ConvoText") && Alive("MySceneManager"));
		Assert.False(Alive("Water") || Alive("MenuManager") || Alive("Boss"));

		// A second manager with its own Player and Canvas, as a newly loaded scene would bring.
		// After one frame, all three must compare equal to null (destroyed), and the first set
		// must survive.
		GameObject player = new GameObject("Player");
		GameObject canvas = new GameObject("Canvas");
		MySceneManager second = new GameObject("MySceneManager").AddComponent<MySceneManager>();
		second.Player = player;
		second.Canvas = canvas;
		Play("wait 0.1");
		Assert.True(second == null && player == null && canvas == null);
		Assert.True(Alive("Player") && Alive("Canvas") && Alive("MySceneManager"));
	}

	[Fact]
	public void MainMenuCountStopsAtTheFirstGap()
	{
		// Option three is left unset and defaultOption is 3. A red selected colour, different from
		// the main menu's, shows which menu coloured the entries.
		MenuManager menu = new GameObject("OtherMenu").AddComponent<MenuManager>();
		menu.MainMenuOptionOne = Game.Named("Play");
		menu.MainMenuOptionTwo = Game.Named("Settings");
		menu.MainMenuOptionFour = Game.Named("Exit");
		menu.SelectedColor = new Color(1f, 0f, 0f, 1f);
		menu.defaultOption = 3;
		Play("wait 0.1");
		Assert.Equal(menu.SelectedColor, Get<Text>("Play").color);
		Repeat("key DownArrow", 3);
		Assert.Equal(menu.SelectedColor, Get<Text>("Settings").color);
		// Three presses of DownArrow must leave Settings selected and never reach Exit, which lies
		// past the unset third option.
		Assert.NotEqual(menu.SelectedColor, Get<Text>("Exit").color);
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The game's one scene, laid out in code as Unity's scene would hold it, and the typed commands
/// that stand in for the keys, the mouse, the pointer and the physics' touches.
/// </summary>
public class Game
{
	/// <summary>
	/// Seconds per frame. With the engine's 0.02 physics step, each 0.1 s frame runs FixedUpdate
	/// five times: fixedTime goes 0.1, 0.08, 0.06, 0.04, 0.02, and the 0.0001 tolerance absorbs
	/// float error in the last step.
	/// </summary>
	const float FrameTime = 0.1f;

	public Game()
	{
		// Engine state is static, so a second Game, such as one per test, would otherwise keep the
		// previous layout's objects, settings and quit handlers.
		Engine.Reset();

		// The canvas: menus, the pause overlay, the HUD and the conversation panel
		GameObject canvas = Make("Canvas");
		GameObject menuItems = Make("MenuItems", canvas);
		GameObject paused = Make("Paused", canvas);
		// Inactive objects and their children get no messages from Engine, so scripts under this
		// overlay stay silent until it is shown.
		paused.SetActive(false);
		GameObject hotbar = Make("Hotbar", canvas);
		GameObject hud = Make("HUD", canvas);
		GameObject label = Make("Label", hud);
		label.AddComponent<Text>();
		GameObject greenCircle = Make("GreenCircle", hud);
		greenCircle.AddComponent<Image>();
		GameObject convoPanel = Make("ConvoPanel", canvas);
		convoPanel.SetActive(false);
		GameObject convoText = Make("ConvoText", convoPanel);
		convoText.AddComponent<Text>();

		// The player waits behind the main menu
		GameObject player = Solid("Player");
		player.tag = "Player";
		player.transform.position = new Vector3(0f, 1f, 0f);
		// While the player is inactive, Engine's Start pass skips its scripts, the camera child's
		// included, and leaves them unstarted. They start in the first frame that begins with the
		// player active.
		player.SetActive(false);
		HealthManager playerHealth = player.AddComponent<HealthManager>();
		playerHealth.Player = true;
		playerHealth.Label = label;
		playerHealth.GreenCircle = greenCircle;
		Conversation conversation = player.AddComponent<Conversation>();
		conversation.ConvoTextObject = convoText;
		conversation.ConvoPanel = convoPanel;
		Make("PlayerCamera", player).AddComponent<CamMouseLook>();

		MenuManager menu = Make("MenuManager").AddComponent<MenuManager>();
		menu.MainMenuOptionOne = Entry("Play", menuItems);
		// Each entry's MenuIndex equals the number of the option slot it fills: 1 to 4 here, 1 and
		// 2 for the pause entries.
		menu.MainMenuOptionOne.AddComponent<MenuOptionPlay>().MenuIndex = 1;
		menu.MainMenuOptionTwo = Entry("Settings", menuItems);
		menu.MainMenuOptionTwo.AddComponent<MenuOptionSettings>().MenuIndex = 2;
		menu.MainMenuOptionThree = Entry("Credits", menuItems);
		menu.MainMenuOptionThree.AddComponent<MenuOptionCredits>().MenuIndex = 3;
		menu.MainMenuOptionFour = Entry("Exit", menuItems);
		menu.MainMenuOptionFour.AddComponent<MenuOptionExit>().MenuIndex = 4;
		menu.PauseMenuOptionOne = Entry("Resume", paused);
		menu.PauseMenuOptionOne.AddComponent<MenuOptionResume>().MenuIndex = 1;
		menu.PauseMenuOptionTwo = Entry("ExitToMenu", paused);
		menu.PauseMenuOptionTwo.AddComponent<MenuOptionExitToMenu>().MenuIndex = 2;
		menu.Player = player;
		menu.MenuCamera = Make("MenuCamera");
		menu.MenuItems = menuItems;
		menu.Hotbar = hotbar;
		menu.Position = Make("Position");
		menu.Position.SetActive(false);
		menu.Paused = paused;
		// The tests' Selected helper compares an entry's Text.color against this exact value.
		menu.SelectedColor = new Color(1f, 0.92f, 0.016f, 1f);
		menu.NonSelectedColor = new Color(1f, 1f, 1f, 1f);

		MySceneManager scenes = Make("MySceneManager").AddComponent<MySceneManager>();
		scenes.Player = player;
		scenes.Canvas = canvas;
		MusicManager music = Make("MusicManager").AddComponent<MusicManager>();
		// The sources are children named after the songs, so the "[AUDIO]" line that the stub
		// prints on Play names the song, for example "[AUDIO] Portal".
		music.bio = Sound("Bioshock", music.gameObject);
		music.por = Sound("Portal", music.gameObject);

		// The trash room: its doors open once all three trash enemies are dead
		GameObject remy01 = Trash("Remy01", 5f, 5f, playerHealth);
		remy01.AddComponent<AI_Remy>().Player = player;
		Sphere(remy01, "Range").AddComponent<PlayerRangeDetector>().Player = player;
		GameObject remy02 = Trash("Remy02", -5f, 5f, playerHealth);
		remy02.AddComponent<AI_Remy>().Player = player;
		Sphere(remy02, "Range").AddComponent<PlayerRangeDetector>().Player = player;
		GameObject bubbles = Trash("Bubbles", 0f, 8f, playerHealth);
		bubbles.AddComponent<AI_Bubbles>().Player = player;
		Sphere(bubbles, "Range").AddComponent<BubblesPlayerRangeDetector>().Player = player;
		// Solid matters for trigger objects, because Engine passes each script the other object's
		// Collider. Scripts touching an object made with plain Make would receive null.
		DoorManager_Trash trashRoom = Solid("TrashRoom").AddComponent<DoorManager_Trash>();
		trashRoom.DoorTrash = Make("TrashDoor");
		trashRoom.DoorTrash.SetActive(false);
		trashRoom.DoorBoss = Make("BossRoomDoor");
		// These fields take the GameObject that holds each AudioSource, not the source itself.
		trashRoom.Audio = Sound("TrashDoorAudio").gameObject;
		trashRoom.Audio2 = Sound("BossUnlockedAudio").gameObject;
		trashRoom.Audio3 = Sound("TrashResponseAudio").gameObject;
		trashRoom.Trash01 = remy01;
		trashRoom.Trash02 = remy02;
		trashRoom.Trash03 = bubbles;

		// The boss room
		GameObject boss = Solid("Boss");
		boss.tag = "Enemy";
		boss.transform.position = new Vector3(0f, 0f, 30f);
		boss.AddComponent<HealthManager>();
		boss.AddComponent<AudioSource>();
		CombatManager combat = boss.AddComponent<CombatManager>();
		// Each origin sits one unit from the boss at (0, 0, 30) in x and/or z; for example,
		// FrontRightLaserOrigin is placed at (1, 0, 31).
		combat.FrontLaserOrigin = Origin("FrontLaserOrigin", boss, 0f, 1f);
		combat.RightLaserOrigin = Origin("RightLaserOrigin", boss, 1f, 0f);
		combat.BackLaserOrigin = Origin("BackLaserOrigin", boss, 0f, -1f);
		combat.LeftLaserOrigin = Origin("LeftLaserOrigin", boss, -1f, 0f);
		combat.FrontRightLaserOrigin = Origin("FrontRightLaserOrigin", boss, 1f, 1f);
		combat.FrontLeftLaserOrigin = Origin("FrontLeftLaserOrigin", boss, -1f, 1f);
		combat.BackRightLaserOrigin = Origin("BackRightLaserOrigin", boss, 1f, -1f);
		combat.BackLeftLaserOrigin = Origin("BackLeftLaserOrigin", boss, -1f, -1f);
		// The laser template stays in the scene as a live object named "Laser". Its copies are
		// named "Laser(Clone)", which is how the tests count them.
		GameObject laser = Solid("Laser");
		laser.AddComponent<BulletCollisionEnemy>();
		// LaserPrefab is the template's Rigidbody, so Instantiate on it hands back the copy's
		// Rigidbody, found at the same component index.
		combat.LaserPrefab = laser.AddComponent<Rigidbody>();
		combat.SoundToPlay = new AudioClip { name = "LaserShot" };
		combat.Volume = 1f;
		combat.Player = player.transform;
		combat.FinalSound = Sound("FinalSound").gameObject;
		GameObject bossRoom = Solid("BossRoom");
		bossRoom.AddComponent<AudioSource>();
		DoorManager_Boss bossDoor = bossRoom.AddComponent<DoorManager_Boss>();
		bossDoor.BossDoor = Make("BossDoor");
		bossDoor.BossDoor.SetActive(false);
		bossDoor.BossCM = combat;
		BossRoomEnterAudio bossRoomAudio = Solid("BossRoomEntrance").AddComponent<BossRoomEnterAudio>();
		bossRoomAudio.Audio = Sound("BossRoomAudio").gameObject;
		bossRoomAudio.Audio2 = Sound("BossRoomResponseAudio").gameObject;

		// Characters to talk to, water, the start audio and the player's bullet
		foreach (string character in new[] { "Professor_Vilostrovsac", "A03", "Alien" })
		{
			// Each character gets a child trigger named like "A03Range". The character itself has
			// no collider; only the sphere does.
			Sphere(Make(character), "Range").AddComponent<ConvoRangeDetector>();
		}
		Solid("Water").AddComponent<Water>();
		GameObject startAudio = Solid("StartAudio");
		startAudio.AddComponent<AudioSource>();
		startAudio.AddComponent<Start_Audio>();
		// The template that the shoot command copies for every shot.
		Solid("PlayerBullet").AddComponent<BulletCollision>();

		// One frame so every script on an active object has run Start before the first command;
		// the player's scripts wait, as above.
		Engine.Frame(FrameTime);
	}

	/// <summary>
	/// Runs one typed command, then one frame unless the command says otherwise.
	/// </summary>
	public void Run(string line)
	{
		// Repeated spaces give no empty words, and a blank line gives no words at all, so
		// FirstOrDefault returns null and no frame runs.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		try
		{
			// A missing argument throws IndexOutOfRangeException, and a bad name or number throws
			// too. The catch below prints the error and skips the frame.
			switch (words.FirstOrDefault())
			{
				case null:
					return;
				case "key":
					// The name must match a KeyCode member exactly, as in "key Escape". Frame
					// clears released keys at its end, so only this command's frame sees the key.
					Engine.KeyUp(Enum.Parse<KeyCode>(words[1]));
					break;
				case "mouse":
					// Frame also resets the axes to zero at its end, so "mouse 10 0" moves the
					// view in this command's frame only.
					Engine.Mouse(Number(words[1]), Number(words[2]));
					break;
				case "hover":
					// Pointer events are queued and delivered in the frame that follows this
					// command, before Update, and only if the target is still active then.
					Engine.Hover(Named(words[1]));
					break;
				case "click":
					Engine.Click(Named(words[1]));
					break;
				case "enter":
					// The first object's scripts get OnTriggerEnter before the second's. The pair
					// stays in Engine's list, so both get OnTriggerStay every frame until "exit".
					Engine.Touch(Named(words[1]), Named(words[2]));
					break;
				case "exit":
					Engine.Untouch(Named(words[1]), Named(words[2]));
					break;
				case "shoot":
					GameObject target = Named(words[1]);
					// The copy is placed on the target and is not started. Enter and exit both
					// fire before any frame runs. If a script destroys the copy on entry, Unload
					// drops the pair, so Untouch finds nothing and sends no exit.
					GameObject bullet = Object.Instantiate(Named("PlayerBullet"), target.transform.position, Quaternion.identity);
					Engine.Touch(bullet, target);
					Engine.Untouch(bullet, target);
					break;
				case "scene":
					// Calls the manager's method directly with the parsed index; nothing else
					// about the scene is set here.
					Named("MySceneManager").GetComponent<MySceneManager>().switchScenes(int.Parse(words[1]));
					break;
				case "wait":
					// Rounded to whole frames: "wait 3.8" runs 38 frames, and "wait 0.04" rounds
					// to 0 and runs none.
					frames = (int)Math.Round(Number(words[1]) / FrameTime);
					break;
				case "show":
					// Printing runs no frame, so "show" never moves the game on.
					Show(words.Length > 1 ? Named(words[1]) : null);
					return;
				default:
					Console.WriteLine("Unknown command: " + words[0]);
					return;
			}
		}
		catch (Exception e)
		{
			// This mostly catches parse and lookup errors. Exceptions thrown by scripts during
			// Engine calls are already printed by Engine's Try, and the game goes on.
			Console.WriteLine("Cannot run '" + line + "': " + e.Message);
			return;
		}
		// Zero frames when a wait rounds down to nothing.
		for (int i = 0; i < frames; i++)
		{
			Engine.Frame(FrameTime);
		}
	}

	public static GameObject Named(string name)
	{
		// Searches every live object, inactive ones included, unlike GameObject.Find. The first
		// match in creation order wins, so with several "Laser(Clone)" copies the oldest is
		// returned.
		GameObject found = Engine.objects.FirstOrDefault(o => o.name == name);
		if (found == null)
		{
			throw new ArgumentException("No object named " + name);
		}
		return found;
	}

	static float Number(string word)
	{
		// The invariant culture keeps "0.5" readable whatever the machine's locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// With no object, the time, the cursor and the settings the scripts share.
	static void Show(GameObject o)
	{
		if (o == null)
		{
			// PlayerPrefs returns 0 and "" for keys never set, so an untouched PlayerTarget prints
			// as a pair of quotes.
			Console.WriteLine("time " + Format(Time.time) + ", cursor " + Cursor.lockState + (Cursor.visible ? " visible" : " hidden")
				+ ", Paused " + PlayerPrefs.GetInt("Paused") + ", Swimming " + PlayerPrefs.GetInt("Swimming")
				+ ", PlayerTarget " + Format(PlayerPrefs.GetString("PlayerTarget")));
			return;
		}
		Console.WriteLine(o.name + (o.activeSelf ? " active" : " inactive") + ", position " + o.transform.position + ", forward " + o.transform.forward);
		// Transform is skipped because its position and forward are already printed on the line
		// above.
		foreach (Component c in o.GetComponents<Component>().Where(c => !(c is Transform)))
		{
			List<string> fields = new List<string>();
			// Walks from the script's own type up to, but not including, Component or
			// MonoBehaviour, so the base classes' internal fields are left out. DeclaredOnly keeps
			// each field from being listed at more than one level.
			for (Type t = c.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// An auto-property's backing field is named like "<isPlaying>k__BackingField";
					// splitting at '>' and trimming '<' leaves "isPlaying".
					fields.Add(f.Name.Split('>')[0].TrimStart('<') + " " + Format(f.GetValue(c)));
				}
			}
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", fields));
		}
	}

	// Objects by name
	static string Format(object value)
	{
		// A destroyed object compares equal to null under the stub's operator, so it prints as
		// "null", not under its name.
		if (value is Object o)
		{
			return o == null ? "null" : o.name;
		}
		if (value is float f)
		{
			return f.ToString("0.###", CultureInfo.InvariantCulture);
		}
		// Strings are tested before IEnumerable because a string is itself a sequence of chars and
		// would otherwise print as a list.
		if (value is string s)
		{
			return "\"" + s + "\"";
		}
		// Elements are formatted recursively, so an array of objects prints their names, for
		// example "[Play, Settings]".
		if (value is IEnumerable list)
		{
			return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
		}
		return value == null ? "null" : value.ToString();
	}

	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject o = new GameObject(name);
		if (parent != null)
		{
			// Objects made without a parent are roots, and a scene load unloads roots that were
			// not kept, together with their children.
			o.transform.parent = parent.transform;
		}
		return o;
	}

	// An object that touches others
	static GameObject Solid(string name, GameObject parent = null)
	{
		GameObject o = Make(name, parent);
		// A Collider is what Engine hands to the other object's trigger methods.
		o.AddComponent<Collider>();
		return o;
	}

	static GameObject Entry(string name, GameObject parent)
	{
		GameObject o = Make(name, parent);
		// The displayed text equals the object name, so "click Play" targets the entry that shows
		// "Play".
		o.AddComponent<Text>().text = name;
		return o;
	}

	static AudioSource Sound(string name, GameObject parent = null)
	{
		return Make(name, parent).AddComponent<AudioSource>();
	}

	// A trigger sphere around its parent that bullets pass through
	static GameObject Sphere(GameObject parent, string kind)
	{
		// Uses the BulletPass tag, which Trash's own enemy tag does not share.
		GameObject o = Solid(parent.name + kind, parent);
		o.tag = "BulletPass";
		// Copied once, because a transform's position here is a plain world-space value that does
		// not follow its parent.
		o.transform.position = parent.transform.position;
		return o;
	}

	static GameObject Trash(string name, float x, float z, HealthManager playerHealth)
	{
		GameObject trash = Solid(name);
		trash.tag = "Enemy";
		trash.transform.position = new Vector3(x, 0f, z);
		trash.AddComponent<HealthManager>();
		// Every trash enemy damages the same player HealthManager, passed in once from the
		// constructor.
		Sphere(trash, "Melee").AddComponent<Melee_Trash>().PlayerHealth = playerHealth;
		return trash;
	}

	static Transform Origin(string name, GameObject boss, float x, float z)
	{
		GameObject o = Make(name, boss);
		// A world position, computed once from the boss's position when the origin is made.
		o.transform.position = boss.transform.position + new Vector3(x, 0f, z);
		return o.transform;
	}
}

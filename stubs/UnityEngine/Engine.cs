// A plain stand-in for the Unity engine: time, input, saved settings, the application, scenes, and
// Engine, the calls that Unity's player loop, physics and input devices would make.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum KeyCode
	{
		W, S, UpArrow, DownArrow, Return, Escape, E
	}

	public static class Input
	{
		internal static HashSet<KeyCode> released = new HashSet<KeyCode>();
		internal static float mouseX;
		internal static float mouseY;

		public static bool GetKeyUp(KeyCode key)
		{
			return released.Contains(key);
		}

		public static float GetAxisRaw(string axisName)
		{
			switch (axisName)
			{
				case "Mouse X":
					return mouseX;
				case "Mouse Y":
					return mouseY;
			}
			return 0f;
		}
	}

	// Kept in memory only.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out object v) && v is int i ? i : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static string GetString(string key)
		{
			return values.TryGetValue(key, out object v) && v is string s ? s : "";
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static void Save()
		{
		}
	}

	public static class Application
	{
		public static event Action quitting;

		public static void Quit()
		{
			quitting?.Invoke();
		}

		internal static void Reset()
		{
			quitting = null;
		}
	}

	public enum CursorLockMode
	{
		None, Locked
	}

	public static class Cursor
	{
		public static CursorLockMode lockState;
		public static bool visible = true;
	}

	/// <summary>
	/// Not Unity's: the calls that the player loop, physics and input devices make there.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject[]> touching = new List<GameObject[]>();
		static List<Action> pointerEvents = new List<Action>();
		// Unity's default physics step, and the frame time not yet stepped.
		const float fixedStep = 0.02f;
		static float fixedTime;

		public static IEnumerable<GameObject> objects { get { return GameObject.all; } }

		// Unloads every object and clears time, input and settings.
		public static void Reset()
		{
			foreach (GameObject o in GameObject.all.ToArray())
			{
				o.Unload();
			}
			pointerEvents.Clear();
			PlayerPrefs.values.Clear();
			Application.Reset();
			Time.time = 0f;
			fixedTime = 0f;
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
			SceneManager.index = 0;
		}

		// One frame: Start on the scripts not yet started, FixedUpdate once for each physics step
		// that the frame's time covers, OnTriggerStay for each touching pair, the pointer's events,
		// Update, LateUpdate; then time moves on and this frame's input is cleared.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds;
			foreach (MonoBehaviour script in Scripts(false))
			{
				if (script != null && script.gameObject.activeInHierarchy)
				{
					script.started = true;
					Send(script, "Start");
				}
			}
			for (fixedTime += seconds; fixedTime >= fixedStep - 0.0001f; fixedTime -= fixedStep)
			{
				Broadcast("FixedUpdate");
			}
			foreach (GameObject[] pair in touching.ToArray())
			{
				Send(pair[0], "OnTriggerStay", pair[1]);
				Send(pair[1], "OnTriggerStay", pair[0]);
			}
			foreach (Action pointerEvent in pointerEvents)
			{
				pointerEvent();
			}
			pointerEvents.Clear();
			Broadcast("Update");
			Broadcast("LateUpdate");
			Time.time += seconds;
			Input.released.Clear();
			Input.mouseX = 0f;
			Input.mouseY = 0f;
		}

		public static void Touch(GameObject a, GameObject b)
		{
			touching.Add(new[] { a, b });
			Send(a, "OnTriggerEnter", b);
			Send(b, "OnTriggerEnter", a);
		}

		public static void Untouch(GameObject a, GameObject b)
		{
			if (touching.RemoveAll(pair => pair.Contains(a) && pair.Contains(b)) > 0)
			{
				Send(a, "OnTriggerExit", b);
				Send(b, "OnTriggerExit", a);
			}
		}

		public static void KeyUp(KeyCode key)
		{
			Input.released.Add(key);
		}

		public static void Mouse(float x, float y)
		{
			Input.mouseX = x;
			Input.mouseY = y;
		}

		public static void Hover(GameObject target)
		{
			Point<IPointerEnterHandler>(target, "OnPointerEnter", handler => handler.OnPointerEnter(new PointerEventData()));
		}

		public static void Click(GameObject target)
		{
			Point<IPointerClickHandler>(target, "OnPointerClick", handler => handler.OnPointerClick(new PointerEventData()));
		}

		// A pointer event reaches the handlers of an active object in the next frame, before Update,
		// as Unity's event system sends it.
		static void Point<T>(GameObject target, string message, Action<T> send)
		{
			pointerEvents.Add(() =>
			{
				foreach (T handler in target != null && target.activeInHierarchy ? target.GetComponents<T>() : new T[0])
				{
					Try(handler + "." + message, () => send(handler));
				}
			});
		}

		static MonoBehaviour[] Scripts(bool started)
		{
			return GameObject.all.ToArray().SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(s => s.started == started).ToArray();
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour script in Scripts(true))
			{
				Send(script, message);
			}
		}

		// Trigger messages go to every script of an active object, given the other's Collider.
		static void Send(GameObject receiver, string message, GameObject other)
		{
			foreach (MonoBehaviour script in receiver.GetComponents<MonoBehaviour>())
			{
				Send(script, message, other.GetComponent<Collider>());
			}
		}

		// Messages reach private methods by name, and only scripts of active objects.
		static void Send(MonoBehaviour script, string message, params object[] args)
		{
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && script != null && script.gameObject.activeInHierarchy)
			{
				Try(script + "." + message, () => method.Invoke(script, method.GetParameters().Length == 0 ? null : args));
			}
		}

		// A script's exception is printed, and the game goes on.
		static void Try(string where, Action call)
		{
			try
			{
				call();
			}
			catch (Exception e)
			{
				Exception cause = e is TargetInvocationException ? e.InnerException : e;
				Console.WriteLine(cause.GetType().Name + " in " + where + ": " + cause.Message);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		internal static int index;

		// Unloads every object that DontDestroyOnLoad did not keep, with its children.
		public static void LoadScene(int sceneBuildIndex)
		{
			foreach (GameObject o in GameObject.all.ToArray())
			{
				if (!o.kept && o.transform.parent == null)
				{
					o.Unload();
				}
			}
			index = sceneBuildIndex;
		}

		public static Scene GetActiveScene()
		{
			return new Scene { buildIndex = index };
		}
	}
}

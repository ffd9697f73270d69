// Stand-in for the Unity engine, so that the game's scripts compile and run here. It neither renders
// nor simulates physics: it keeps the scene's objects, the input and time that a host sets for each
// frame, and what the GUI draws, for that host to print. Only the members that the scripts and the
// host call are here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		// A copy of a GameObject, with its tag and a copy of each of its scripts, added to the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var source = (GameObject)original;
			var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var script in source.scripts) {
				var copy = (MonoBehaviour)script.MemberwiseClone();
				copy.gameObject = clone;
				clone.scripts.Add(copy);
			}
			GameObject.scene.Add(clone);
			return clone;
		}

		// The object leaves the scene once Time.time reaches destroyAt; the earliest call wins.
		public static void Destroy(Object obj, float t) {
			var target = (GameObject)obj;
			target.destroyAt = Math.Min(target.destroyAt, Time.time + t);
		}
	}

	public class GameObject : Object {
		// The live objects of the scene; a GameObject made with new is not in it until the host adds it.
		public static readonly List<GameObject> scene = new List<GameObject>();
		public string tag;
		public float destroyAt = float.PositiveInfinity;
		public Transform transform = new Transform();
		public Rigidbody rigidbody = new Rigidbody();
		public readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();

		public GameObject(string name) {
			this.name = name;
		}

		public T AddComponent<T>() where T : MonoBehaviour, new() {
			var script = new T { gameObject = this };
			scripts.Add(script);
			return script;
		}

		// Calls the method of that name, private too, on each script that has one.
		public void SendMessage(string methodName, object value = null) {
			foreach (var script in scripts.ToList()) {
				var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return scene.Where(g => g.tag == tag).ToArray();
		}
	}

	public class MonoBehaviour : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class Transform {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
	}

	// Adds up the forces pushed on it; nothing moves.
	public class Rigidbody {
		public Vector3 force;

		public void AddForce(Vector3 added) {
			force = force + added;
		}
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Texture : Object {
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => FormattableString.Invariant($"({x}, {y}, {z})");
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Ray {
		public Vector3 direction;
	}

	// A camera at the screen's centre looking along z, the screen half its height away.
	public class Camera {
		public static Camera main { get; } = new Camera();

		public Ray ScreenPointToRay(Vector3 point) {
			var d = new Vector3(point.x - Screen.width / 2f, point.y - Screen.height / 2f, Screen.height / 2f);
			return new Ray { direction = d * (1 / MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z)) };
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(float px, float py) => px >= x && px < x + width && py >= y && py < y + height;
	}

	public struct Color {
		public float r, g, b, a;
		public static Color red => new Color { r = 1, a = 1 };
	}

	public enum ScaleMode { StretchToFill }

	public enum KeyCode { None, Escape }

	public static class Screen {
		public static int width = 800, height = 600;
	}

	public static class Time {
		public static float time;
	}

	// What the host sets for the current frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool leftClick;
		public static KeyCode keyDown;

		public static bool GetKeyDown(KeyCode key) => key == keyDown;
		public static bool GetMouseButtonDown(int button) => button == 0 && leftClick;
	}

	public static class GUI {
		public static Color color;
		// What was drawn, in order: a picture as <name>, a button as [name], a label's text as it is.
		public static readonly List<string> drawn = new List<string>();

		// True when this frame's left click lies inside the rect; GUI y runs down from the top.
		public static bool Button(Rect position, Texture image) {
			drawn.Add("[" + image.name + "]");
			return Input.leftClick && position.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}

		public static void Label(Rect position, string text) => drawn.Add(text);
		public static void Label(Rect position, Texture image) => drawn.Add("<" + image.name + ">");

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) {
			drawn.Add("<" + image.name + ">");
		}
	}

	public static class Application {
		public static bool quitCalled;

		public static void Quit() => quitCalled = true;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine("Debug.Log: " + message);
	}
}

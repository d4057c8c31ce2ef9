// A plain stand-in for the Unity engine: only the members that the scripts in src/ use,
// and what the example host needs to drive them. No renderer, no physics engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		public static implicit operator bool (Object o) { return !ReferenceEquals(o, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// The clone here is an empty GameObject with only the name, position and rotation,
			// unlike Unity, which also copies the original's components.
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return (Rigidbody) gameObject.GetComponent(typeof(Rigidbody)); } }
	}

	public class MonoBehaviour : Component {}
	public class Collider : Component {}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public void AddRelativeForce (float x, float y, float z) {
			Vector3 f = transform.rotation.rotate(new Vector3(x, y, z));
			velocity = new Vector3(velocity.x + f.x * Time.deltaTime, velocity.y + f.y * Time.deltaTime, velocity.z + f.z * Time.deltaTime);
		}
	}

	public class GameObject : Object {
		public static List<GameObject> scene = new List<GameObject>();
		/// <summary>
		/// Here this is a plain flag that stops no messages, whereas Unity calls no Update on an
		/// inactive object.
		/// </summary>
		public bool active = true;
		public Transform transform;
		List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent (Type type) {
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public void SendMessage (string methodName, object value = null) {
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				// A message that no component handles is skipped silently here. Unity's default
				// RequireReceiver option logs an error in that case.
				if (m == null) continue;
				try {
					m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
				} catch (TargetInvocationException e) {
					Debug.Log(e.InnerException);
				}
			}
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		static Quaternion mul (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		static Quaternion axis (float degrees, float ax, float ay, float az) {
			float h = degrees * (float) Math.PI / 360f, s = (float) Math.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, (float) Math.Cos(h));
		}

		// z first, then x, then y
		public static Quaternion Euler (Vector3 e) {
			return mul(axis(e.y, 0, 1, 0), mul(axis(e.x, 1, 0, 0), axis(e.z, 0, 0, 1)));
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
			t = Mathf.Lerp(0, 1, t);
			Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float n = (float) Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		internal Vector3 rotate (Vector3 v) {
			Quaternion r = mul(mul(this, new Quaternion(v.x, v.y, v.z, 0)), new Quaternion(-x, -y, -z, w));
			return new Vector3(r.x, r.y, r.z);
		}

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "({0:F3}, {1:F3}, {2:F3}, {3:F3})", x, y, z, w);
		}
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Time {
		public static float time;
		public static float deltaTime = 0.02f;
	}

	public static class Input {
		public static Vector3 acceleration;
	}

	public static class Screen {
		public static int width = 960, height = 640;
	}

	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine(message); }
	}

	public class Texture2D : Object {}
	public class Font : Object {}
	public class AudioClip : Object {}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object {
		public GUIStyle button = new GUIStyle();
		public Font font;
	}

	public static class GUI {
		public static GUISkin skin;
		// what the current OnGUI pass drew, and the tap the host sets for one pass
		public static List<string> drawn = new List<string>();
		public static Vector3? tap;

		public static void Label (Rect position, string text, GUIStyle style) {
			drawn.Add("label \"" + text + "\" " + style.name);
		}

		public static bool Button (Rect r, string text) {
			Texture2D background = skin.button.normal.background;
			drawn.Add(string.Format(CultureInfo.InvariantCulture, "button \"{0}\" at ({1}, {2}, {3}, {4}) {5}", text, r.x, r.y, r.width, r.height, background ? background.name : ""));
			return tap.HasValue && tap.Value.x >= r.x && tap.Value.x < r.x + r.width && tap.Value.y >= r.y && tap.Value.y < r.y + r.height;
		}
	}

	public static class AudioSource {
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume) {
			// This stub prints a line instead of playing the clip.
			Console.WriteLine("sound " + clip.name);
		}
	}

	public static class iPhoneKeyboard {
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeRight, autorotateToLandscapeLeft;
	}

	public enum iPhoneScreenOrientation { LandscapeLeft, Portrait }

	public static class iPhoneSettings {
		public static iPhoneScreenOrientation screenOrientation;
	}
}

// The example host: does Unity's part for the scripts in src/. It builds the scene from the
// scripts' own classes, runs the frames and passes the device's tilt and taps in from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host {

	/// <summary>
	/// The player object and its controls script from the last build, kept static so the tests can
	/// read them between commands.
	/// </summary>
	public static GameObject plane;
	public static PlanePlayerControls controls;
	/// <summary>
	/// frames counts the frames run since build and gives Time.time. built is the scene's object
	/// count just before Awake, so every object created after that point is reported as appeared.
	/// </summary>
	static int frames, built;

	static void Main (string[] args) {
		// Width and height are read only when two arguments are given, so a single argument is
		// ignored and 960 by 640 is used.
		build(args.Length > 1 ? int.Parse(args[0]) : 960, args.Length > 1 ? int.Parse(args[1]) : 640);
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim() != "") Console.WriteLine(command(line));
		}
	}

	// the scene as the game's scene holds it, then Awake and Start
	public static void build (int width, int height) {
		// Clearing the scene and the clock lets build run again in the same process, as the tests
		// do for each case.
		GameObject.scene.Clear();
		Time.time = frames = 0;
		Screen.width = width;
		Screen.height = height;
		plane = new GameObject("Plane");
		plane.AddComponent<Rigidbody>();
		plane.AddComponent<Collider>();
		// The placeholder named "Explosion" is what Instantiate copies, so a crash shows up as
		// "Explosion(Clone)".
		plane.AddComponent<Explosion>().myExplosion = new GameObject("Explosion");
		controls = plane.AddComponent<PlanePlayerControls>();
		plane.AddComponent<GUIFPS>();
		// Each public reference-type field declared on PlanePlayerControls gets a fresh object
		// named after the field, so drawn styles, skins and textures print under their field
		// names. Value-type fields keep the script's own defaults.
		foreach (FieldInfo f in typeof(PlanePlayerControls).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			if (f.FieldType.IsValueType) continue;
			object value = f.FieldType == typeof(GUIStyle) ? new GUIStyle { name = f.Name }
				: f.FieldType == typeof(GameObject) ? new GameObject(f.Name)
				: f.FieldType == typeof(Transform) ? new GameObject(f.Name).transform
				: Activator.CreateInstance(f.FieldType);
			if (value is UnityEngine.Object o) o.name = f.Name;
			f.SetValue(controls, value);
		}
		// Doors are numbered 1 to 24, and each has its own plan object. That object's active flag
		// is what the state reports as the highlight.
		for (int i = 1; i <= 24; i++) {
			GameObject door = new GameObject("Porte " + i);
			door.AddComponent<Collider>();
			Porte porte = door.AddComponent<Porte>();
			porte.doorNumber = i;
			porte.myPlan = new GameObject("Plan " + i);
		}
		foreach (string name in new[] { "volcan 1", "Water", "Island" }) {
			new GameObject(name).AddComponent<Collider>();
		}
		// This is the last object created, the one named "Island".
		GameObject.scene.Last().AddComponent<IslandScript>();
		built = GameObject.scene.Count;
		// Awake reaches every object before any object gets Start.
		send("Awake");
		send("Start");
	}

	static void send (string message) {
		// Iterating a snapshot keeps objects that a handler creates out of this pass and out of
		// the list being walked.
		foreach (GameObject o in GameObject.scene.ToArray()) o.SendMessage(message);
	}

	static void frame () {
		// Time is derived from the frame count: frame 50 gives 50 × 0.02 = 1.00.
		Time.time = ++frames * Time.deltaTime;
		send("FixedUpdate");
		// Position is integrated after FixedUpdate: each frame it moves by velocity × 0.02.
		foreach (GameObject o in GameObject.scene) {
			Rigidbody body = (Rigidbody) o.GetComponent(typeof(Rigidbody));
			if (!body) continue;
			Vector3 p = o.transform.position, v = body.velocity;
			o.transform.position = new Vector3(p.x + v.x * Time.deltaTime, p.y + v.y * Time.deltaTime, p.z + v.z * Time.deltaTime);
		}
		send("Update");
		// Only this frame's OnGUI draws are kept for the report.
		GUI.drawn.Clear();
		send("OnGUI");
	}

	// runs one command and returns the state after it
	public static string command (string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The invariant culture makes "0.4" parse the same in any locale, and a missing argument
		// throws.
		Func<int, float> number = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w[0]) {
		case "tilt":
			Input.acceleration = new Vector3(number(1), number(2), number(3));
			break;
		case "wait":
			// Seconds are rounded to whole frames: "wait 3.5" gives 3.5 / 0.02 = 175 frames.
			for (int i = (int) Math.Round(number(1) / Time.deltaTime); i > 0; i--) frame();
			break;
		case "enter":
			// The name is everything after "enter", so names that contain spaces, such as "Porte
			// 1", work.
			string name = line.Trim().Substring(5).Trim();
			GameObject other = GameObject.scene.Find(o => o.name == name);
			if (!other) return "no object named " + name;
			plane.SendMessage("OnTriggerEnter", other.GetComponent(typeof(Collider)));
			other.SendMessage("OnTriggerEnter", plane.GetComponent(typeof(Collider)));
			frame();
			break;
		case "tap":
			// The tap lasts exactly one frame, so a button reports a press only in that OnGUI
			// pass.
			GUI.tap = new Vector3(number(1), number(2), 0);
			frame();
			GUI.tap = null;
			break;
		default:
			return "unknown command: " + line;
		}
		Transform t = plane.transform;
		// The report gives time, the plane's transform and velocity, the wing state, the
		// highlighted doors, objects created since build and this frame's draws.
		return string.Format(CultureInfo.InvariantCulture, "t={0:F2} position {1} rotation {2} velocity {3}\nwings {4}, highlight: {5}, appeared: {6}\n  {7}\n",
			Time.time, t.position, t.rotation, ((Rigidbody) plane.GetComponent(typeof(Rigidbody))).velocity,
			controls.AileDroite.active ? "shown" : "hidden",
			string.Join(", ", GameObject.scene.Where(o => o.GetComponent(typeof(Porte)) && ((Porte) o.GetComponent(typeof(Porte))).myPlan.active).Select(o => o.name)),
			string.Join(", ", GameObject.scene.Skip(built).Select(o => o.name)),
			string.Join("\n  ", GUI.drawn));
	}
}

// Stand-in for the Unity engine: time, input, GUI, scene loading and the frame step that a host drives.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime = 0.02f;
		public static float time; //seconds since the start
	}

	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float>(); //set by the host each frame
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
		public static bool GetButtonDown(string buttonName) { return GetAxis(buttonName) != 0; } //the host holds it one frame
	}

	public static class GUI {
		public static List<string> texts = new List<string>(); //the labels drawn this frame
		public static void Label(Rect position, string text) { texts.Add(text); }
	}

	public static class Engine { //what a host calls to play a scene
		internal class Invoke { public MonoBehaviour target; public string method; public float due, rate; }
		public static List<GameObject> objects = new List<GameObject>(); //objects in play, in creation order
		internal static List<Invoke> invokes = new List<Invoke>();
		internal static List<(Object obj, float due)> timedDestroys = new List<(Object, float)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Call(Component c, string name, object value = null) {
			if (!methods.TryGetValue((c.GetType(), name), out MethodInfo m))
				methods[(c.GetType(), name)] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { if (m != null && c.alive) m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); } //as Unity, logs a script's exception and goes on
		}
		static void Each(string name) {
			foreach (GameObject o in objects.ToArray())
				foreach (Component c in o.components.ToArray())
					if (c.started) Call(c, name);
		}
		public static void Step() { //one frame of Time.deltaTime
			Time.time += Time.deltaTime;
			foreach (GameObject o in objects.ToArray())
				foreach (Component c in o.components.ToArray())
					if (!c.started && c.alive) { c.started = true; Call(c, "Start"); }
			Each("FixedUpdate");
			foreach (GameObject o in objects)
				if (o.alive && o.GetComponent(typeof(Rigidbody2D)) is Rigidbody2D rb) { //velocity moves, spin turns, drag slows
					o.transform.position = o.transform.position + new Vector3(rb.velocity.x, rb.velocity.y, 0) * Time.deltaTime;
					o.transform.rotation = Quaternion.Euler(0, 0, rb.spin * Time.deltaTime) * o.transform.rotation;
					rb.velocity = rb.velocity * (1 / (1 + rb.drag * Time.deltaTime));
				}
			Each("Update");
			foreach (Invoke i in invokes.ToArray())
				for (; i.due <= Time.time && i.target.alive; i.due += i.rate) Call(i.target, i.method);
			invokes.RemoveAll(i => !i.target.alive);
			foreach (var d in timedDestroys.FindAll(d => d.due <= Time.time)) Object.Destroy(d.obj);
			timedDestroys.RemoveAll(d => d.due <= Time.time);
			objects.RemoveAll(o => !o.alive);
			GUI.texts.Clear();
			Each("OnGUI");
		}
		public static void Clear() { //ends every live object
			foreach (GameObject o in objects) Object.Destroy(o);
			objects.Clear();
			invokes.Clear();
			timedDestroys.Clear();
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action>(); //what builds each scene, registered by the host
		public static void LoadScene(int sceneBuildIndex) {
			Engine.Clear();
			scenes[sceneBuildIndex]();
		}
	}
}

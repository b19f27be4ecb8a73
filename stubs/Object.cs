// Stand-in for the Unity engine: the objects and components that the scripts of src/Assets call, plainly.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName; //the object's own name
		internal bool destroyed; //set by Destroy
		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal virtual bool alive { get { return !destroyed; } }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			// Only a GameObject can be copied in this stub, and any other Object fails the cast;
			// Unity also instantiates a single component and returns the matching component of the
			// copy.
			GameObject source = (GameObject)(Object)original; //the scripts copy whole objects
			GameObject copy = new GameObject(source.name + "(Clone)"); //a live copy
			copy.tag = source.tag;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> { [source] = copy }; //original to copy
			copy.components.Clear();
			foreach (Component c in source.components) {
				Component clone = c.Copy();
				clone.gameObject = copy;
				clone.started = false;
				copy.components.Add(clone);
				map[c] = clone;
			}
			copy.transform = (Transform)map[source.transform];
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.parent = null;
			foreach (Component clone in copy.components) //fields that pointed at the original now point at the copy
				for (Type t = clone.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(clone) is Object o && map.ContainsKey(o)) f.SetValue(clone, map[o]);
			return (T)(Object)copy;
		}
		/// <summary>
		/// Destroy takes effect at once here, so the object compares equal to null straight away;
		/// Unity only destroys it at the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj) { obj.destroyed = true; }
		public static void Destroy(Object obj, float t) { Engine.timedDestroys.Add((obj, Time.time + t)); }

		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || !a.alive, bNull = b is null || !b.alive; //a destroyed object counts as null
			return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o && this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class Component : Object {
		public GameObject gameObject; //the object that carries it
		internal bool started; //Start has run
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool alive { get { return !destroyed && gameObject.alive; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invoke { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>(); //its components, transform first
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name, bool prefab = false) { //a prefab stays out of play; its clones play
			this.name = name;
			transform = AddComponent<Transform>();
			if (!prefab) Engine.objects.Add(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }
		public static GameObject Find(string name) { return Engine.objects.Find(o => o.alive && o.name == name); }
		/// <summary>
		/// A message that no component answers is dropped silently in this stub, while Unity logs
		/// an error by default when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray()) Engine.Call(c, methodName, value);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent; //groups objects; it does not move them
		public Quaternion localRotation {
			get { return parent == null ? rotation : new Quaternion(-parent.rotation.x, -parent.rotation.y, -parent.rotation.z, parent.rotation.w) * rotation; }
		}
		public Vector3 up {
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.Euler(0, 0, (float)(Math.Atan2(-value.x, value.y) * 180 / Math.PI)); } //turns it in the plane
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float drag;
		internal float spin; //degrees a second, counter-clockwise
		public void AddForce(Vector2 force) { velocity = velocity + force * Time.deltaTime; } //mass 1
		public void AddTorque(float torque) { spin += torque * Time.deltaTime; }
	}

	public class Collider2D : Component { }
}

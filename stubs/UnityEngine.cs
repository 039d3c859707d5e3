// Stand-in for the Unity engine (UnityEngine.dll), which can't be had here. It holds only the members that
// the game calls, and it really runs the scripts: a GameObject hierarchy with components, the MonoBehaviour
// life cycle (Start before the first Update, Update every frame, Invoke by method name on the game clock),
// driven by Engine.Step from the host program. Nothing is drawn: the renderer stand-in (Engine.Show) prints
// one line for what a screen would show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>The host's side of the stand-in: the frame step, the clock, the screen and the loaded scenes.</summary>
	public static class Engine
	{
		internal static List<GameObject> sRoots = new List<GameObject>();
		internal static List<Timed> sInvokes = new List<Timed>();
		internal static Dictionary<string, Object> sPrefabs = new Dictionary<string, Object>();
		static Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Where the renderer stand-in writes; the console unless the host says otherwise.</summary>
		public static TextWriter Out = Console.Out;
		/// <summary>Seconds of game time since the scene was built.</summary>
		public static float Now;
		/// <summary>The level Application.LoadLevel asked for, or -1 while the play scene runs.</summary>
		public static int LoadedLevel = -1;

		internal class Timed
		{
			public float mTime;
			public float mRepeat;
			public MonoBehaviour mTarget;
			public string mMethod;
		}

		/// <summary>Empties the scene and the clock; PlayerPrefs is kept, as a file is.</summary>
		public static void Reset()
		{
			sRoots.Clear();
			sInvokes.Clear();
			sPrefabs.Clear();
			Now = 0f;
			LoadedLevel = -1;
			Random.sRandom = new System.Random(0);
			AudioController.Reset();
		}

		/// <summary>One line of what a screen would show.</summary>
		public static void Show(string _line)
		{
			Out.WriteLine(_line);
		}

		/// <summary>A prefab for Resources.Load; it leaves the scene.</summary>
		public static void RegisterPrefab(string _path, Object _prefab)
		{
			sPrefabs[_path] = _prefab;
			if (_prefab is GameObject g)
				sRoots.Remove(g);
		}

		/// <summary>Scenes are not written: the host builds each one, by name, when it is loaded.</summary>
		public static Action<string> SceneBuilder;

		/// <summary>Runs one frame of _delta seconds: Start where it is due, Update, then the Invokes that fall due.</summary>
		public static void Step(float _delta)
		{
			Time.deltaTime = _delta;
			Now += _delta;
			List<MonoBehaviour> live = Behaviours().ToList();
			foreach (MonoBehaviour b in live)
			{
				if (!b.mStarted && b.IsLive())
				{
					b.mStarted = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in live)
			{
				if (b.IsLive())
					Call(b, "Update");
			}
			foreach (Timed t in sInvokes.Where(i => i.mTime <= Now + 1e-4f).OrderBy(i => i.mTime).ToList())
			{
				if (!sInvokes.Contains(t))
					continue;
				if (t.mRepeat > 0f)
					t.mTime += t.mRepeat;
				else
					sInvokes.Remove(t);
				if (t.mTarget.mDestroyed)
					sInvokes.Remove(t);
				else
					Call(t.mTarget, t.mMethod);
			}
		}

		/// <summary>Every behaviour on an object of the scene, active or not.</summary>
		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return sRoots.ToList().SelectMany(r => r.Tree()).SelectMany(g => g.mComponents.OfType<MonoBehaviour>());
		}

		/// <summary>Calls a parameterless method by name as Unity does, private ones and those of base classes
		/// included. An exception is printed, as Unity's console would, and the frame goes on.</summary>
		public static void Call(object _target, string _method)
		{
			MethodInfo m = Find(_target.GetType(), _method);
			if (m == null)
				return;
			try
			{
				m.Invoke(_target, null);
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException ?? e;
				Show("error: " + _target.GetType().Name + "." + _method + ": " + inner.GetType().Name + ": " + inner.Message);
			}
		}

		static MethodInfo Find(Type _type, string _name)
		{
			if (sMethods.TryGetValue((_type, _name), out MethodInfo found))
				return found;
			for (Type t = _type; t != null && found == null; t = t.BaseType)
				found = t.GetMethod(_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			sMethods[(_type, _name)] = found;
			return found;
		}
	}

	public class Object
	{
		public string name = "";
		internal bool mDestroyed;

		public static void Destroy(Object obj)
		{
			if (obj is GameObject g)
			{
				foreach (GameObject d in g.Tree().ToList())
				{
					d.mDestroyed = true;
					foreach (Component c in d.mComponents)
						c.mDestroyed = true;
				}
				if (g.transform.mParent != null)
					g.transform.mParent.mChildren.Remove(g.transform);
				Engine.sRoots.Remove(g);
				Engine.sInvokes.RemoveAll(i => i.mTarget.mDestroyed);
			}
			else if (obj is Component c)
			{
				c.mDestroyed = true;
				c.gameObject.mComponents.Remove(c);
			}
		}

		/// <summary>A copy of a GameObject with its children and components; references inside the copied tree
		/// point at the copies, as Unity's do.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = source.CloneTree(null, map);
			foreach (Component c in map.Values.OfType<Component>())
				c.Remap(map);
			Engine.sRoots.Add(copy);
			return copy as T;
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.mDestroyed;
			bool bNull = ReferenceEquals(b, null) || b.mDestroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal bool mActive = true;
		public Transform transform;

		/// <summary>A new object at the root of the scene.</summary>
		public GameObject(string _name)
		{
			name = _name;
			transform = new Transform();
			transform.gameObject = this;
			mComponents.Add(transform);
			Engine.sRoots.Add(this);
		}

		GameObject()
		{
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeInHierarchy
		{
			get { return mActive && (transform.mParent == null || transform.mParent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (mActive == value)
				return;
			mActive = value;
			Engine.Show(name + (value ? " shown" : " hidden"));
			Animator animator = GetComponent<Animator>();
			if (value && animator != null && animator.mEndEventOnEnable)
				animator.EndEventLater();
		}

		/// <summary>Sets the active flag without a line on the screen, as a scene does while it loads.</summary>
		public void SetActiveQuiet(bool value)
		{
			mActive = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			mComponents.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return mComponents.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return mComponents.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T own = GetComponent<T>();
			if (own != null)
				return own;
			foreach (Transform child in transform.mChildren)
			{
				if (!includeInactive && !child.gameObject.mActive)
					continue;
				T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
				if (found != null)
					return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			IEnumerable<GameObject> tree = includeInactive ? Tree() : (mActive ? ActiveTree() : Enumerable.Empty<GameObject>());
			return tree.SelectMany(g => g.mComponents.OfType<T>()).ToArray();
		}

		public static GameObject Find(string name)
		{
			return Engine.sRoots.ToList().Where(r => r.mActive).SelectMany(r => r.ActiveTree()).FirstOrDefault(g => g.name == name);
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.mChildren.ToList())
				foreach (GameObject g in child.gameObject.Tree())
					yield return g;
		}

		IEnumerable<GameObject> ActiveTree()
		{
			yield return this;
			foreach (Transform child in transform.mChildren.ToList())
				if (child.gameObject.mActive)
					foreach (GameObject g in child.gameObject.ActiveTree())
						yield return g;
		}

		internal GameObject CloneTree(Transform _parent, Dictionary<Object, Object> _map)
		{
			GameObject copy = new GameObject();
			copy.name = name;
			copy.mActive = mActive;
			_map[this] = copy;
			foreach (Component c in mComponents)
			{
				Component cc = c.CloneFor(copy);
				_map[c] = cc;
				copy.mComponents.Add(cc);
				if (cc is Transform t)
				{
					copy.transform = t;
					t.mChildren = new List<Transform>();
					t.mParent = _parent;
				}
			}
			foreach (Transform child in transform.mChildren)
				copy.transform.mChildren.Add(child.gameObject.CloneTree(copy.transform, _map).transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		internal Component CloneFor(GameObject _owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = _owner;
			if (c is MonoBehaviour b)
				b.mStarted = false;
			return c;
		}

		// Fields that point into the copied tree are pointed at the copies; lists are copied.
		internal void Remap(Dictionary<Object, Object> _map)
		{
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(this);
					if (v is Object o && _map.TryGetValue(o, out Object mapped))
						f.SetValue(this, mapped);
					else if (v is IList list && f.FieldType.IsGenericType && !(v is Array))
					{
						IList copy = (IList)Activator.CreateInstance(f.FieldType);
						foreach (object e in list)
							copy.Add(e is Object eo && _map.TryGetValue(eo, out Object em) ? em : e);
						f.SetValue(this, copy);
					}
				}
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mStarted;

		internal bool IsLive()
		{
			return !mDestroyed && enabled && gameObject.activeInHierarchy;
		}

		public void Invoke(string methodName, float time)
		{
			Engine.sInvokes.Add(new Engine.Timed { mTime = Engine.Now + time, mTarget = this, mMethod = methodName });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.sInvokes.Add(new Engine.Timed { mTime = Engine.Now + time, mRepeat = repeatRate, mTarget = this, mMethod = methodName });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.sInvokes.RemoveAll(i => i.mTarget == this && i.mMethod == methodName);
		}
	}

	public class Transform : Component
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();

		/// <summary>The world position; a child keeps its own when its parent moves.</summary>
		public Vector3 position;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (mParent != null)
					mParent.mChildren.Remove(this);
				else
					Engine.sRoots.Remove(gameObject);
				mParent = value;
				if (value != null)
					value.mChildren.Add(this);
				else
					Engine.sRoots.Add(gameObject);
			}
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0f, 0f); }
		}

		public static float Distance(Vector2 a, Vector2 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}

		public static bool operator ==(Vector2 a, Vector2 b)
		{
			return a.x == b.x && a.y == b.y;
		}

		public static bool operator !=(Vector2 a, Vector2 b)
		{
			return !(a == b);
		}

		// Required by C# beside == and !=.
		public override bool Equals(object o)
		{
			return o is Vector2 v && v == this;
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2);
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ")";
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Vector4 zero
		{
			get { return new Vector4(0f, 0f, 0f, 0f); }
		}
	}

	public class RuntimeAnimatorController : Object
	{
	}

	/// <summary>No clips are drawn: a trigger prints a line, and one second later the clip's end sends the
	/// animation event EndAnim to the object's components that have it (on enable too, where the host says
	/// the default clip carries one).</summary>
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public bool mEndEventOnEnable;

		public void SetTrigger(string name)
		{
			Engine.Show(gameObject.name + " animates " + name);
			EndEventLater();
		}

		internal void EndEventLater()
		{
			foreach (MonoBehaviour b in gameObject.mComponents.OfType<MonoBehaviour>().ToList())
				b.Invoke("EndAnim", 1f);
		}
	}

	public enum SystemLanguage
	{
		Korean,
		English
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;

		/// <summary>Screen pixels to world: the screen's centre is the camera's position, and half the
		/// screen's height spans orthographicSize world units.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float scale = orthographicSize / (Input.screenHeight / 2f);
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Input.screenWidth / 2f) * scale, c.y + (position.y - Input.screenHeight / 2f) * scale, position.z);
		}
	}

	public static class Resources
	{
		/// <summary>A prefab the host registered; missing art is a blank placeholder.</summary>
		public static Object Load(string path)
		{
			if (Engine.sPrefabs.TryGetValue(path, out Object found))
				return found;
			if (path.StartsWith("images/object_animation"))
				return new RuntimeAnimatorController { name = path };
			return new Object { name = path };
		}
	}

	public static class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		/// <summary>Level 0 is the title: the host's run ends there.</summary>
		public static void LoadLevel(int index)
		{
			Engine.LoadedLevel = index;
			Engine.Show("scene " + index + " loaded");
		}

		/// <summary>Adds the named scene, which the host builds, to the running one.</summary>
		public static void LoadLevelAdditive(string name)
		{
			Engine.SceneBuilder(name);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Show("log: " + message);
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Random
	{
		internal static System.Random sRandom = new System.Random(0);

		/// <summary>An int from min up to, not including, max.</summary>
		public static int RandomRange(int min, int max)
		{
			return sRandom.Next(min, max);
		}
	}

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>Touch and mouse are set by the host.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		// The host's screen is a touch screen: its one touch stands at mousePosition.
		public static int touchCount = 1;
		public static int screenWidth = 800;
		public static int screenHeight = 800;

		public static Touch GetTouch(int index)
		{
			return new Touch { position = new Vector2(mousePosition.x, mousePosition.y) };
		}
	}

	/// <summary>Strings kept in a JSON file, which is the save. The host names the file.</summary>
	public static class PlayerPrefs
	{
		public static string Path = "save.json";
		static Dictionary<string, string> sData;
		static string sLoadedFrom;

		static Dictionary<string, string> Data()
		{
			if (sData == null || sLoadedFrom != Path)
			{
				sLoadedFrom = Path;
				sData = File.Exists(Path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path)) : new Dictionary<string, string>();
			}
			return sData;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Data().TryGetValue(key, out string v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Data()[key] = value;
		}

		public static void DeleteKey(string key)
		{
			Data().Remove(key);
		}

		public static void Save()
		{
			File.WriteAllText(Path, JsonSerializer.Serialize(Data()));
		}
	}
}

// Stand-in for the Unity engine (not the engine itself): objects, components and behaviours,
// with only the members that the game's scripts call. Engine.cs runs them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

  /// <summary>
  /// Imitates Unity's object model: GameObjects are listed in Engine.scene, components are found by
  /// type, objects can be cloned, and Transforms form a tree. The members shown are the ones the
  /// scripts call.
  /// </summary>
  public class Object {
    public virtual string name { get; set; }

    public override string ToString() { return name; }

    /// <summary>Clones a GameObject with its components and children into the scene.</summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
      var awake = new List<MonoBehaviour>();
      GameObject clone = Engine.Clone((GameObject)original, null, awake);
      clone.name = original.name + "(Clone)";
      clone.transform.position = position;
      clone.transform.rotation = rotation;
      foreach (MonoBehaviour b in awake) Engine.Send(b, "Awake");
      return clone;
    }

    public static void Destroy(Object obj) {
      // Anything but a GameObject in the scene is ignored here, while Unity's Destroy also removes
      // a component passed to it.
      GameObject g = obj as GameObject;
      if (g == null || !g.inScene) return;
      g.transform.parent = null;
      Engine.Remove(g);
    }

    public static Object FindObjectOfType(Type type) {
      return FindObjectsOfType(type).FirstOrDefault();
    }

    /// <summary>The scene's objects of that type, in an array of that element type.</summary>
    public static Object[] FindObjectsOfType(Type type) {
      IEnumerable<Object> found = type == typeof(GameObject)
        ? Engine.scene.ToArray()
        : Engine.scene.ToArray().SelectMany(g => g.components).Where(type.IsInstanceOfType);
      Object[] all = found.ToArray();
      Object[] result = (Object[])Array.CreateInstance(type, all.Length);
      Array.Copy(all, result, all.Length);
      return result;
    }
  }

  public sealed class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    internal bool inScene;
    public string tag = "Untagged";
    public readonly Transform transform;

    /// <summary>A new object in the scene; Engine.Prefab makes one outside it.</summary>
    public GameObject(string name) : this(name, true) { }

    internal GameObject(string name, bool inScene) {
      this.name = name;
      this.inScene = inScene;
      transform = AddComponent<Transform>();
      if (inScene) Engine.scene.Add(this);
    }

    public bool CompareTag(string tag) { return this.tag == tag; }

    public static GameObject Find(string name) {
      // Matches the whole name only, while Unity's GameObject.Find also accepts a path through
      // parents such as "A/B".
      return Engine.scene.FirstOrDefault(g => g.name == name);
    }

    public T GetComponent<T>() {
      return components.OfType<T>().FirstOrDefault();
    }

    /// <summary>Adds the component; a behaviour of an object in the scene wakes at once.</summary>
    public Component AddComponent(Type type) {
      Component c = (Component)Activator.CreateInstance(type);
      c.gameObject = this;
      components.Add(c);
      if (inScene && c is MonoBehaviour) Engine.Send((MonoBehaviour)c, "Awake");
      return c;
    }

    public T AddComponent<T>() where T : Component {
      return (T)AddComponent(typeof(T));
    }

    public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
    public Renderer renderer { get { return GetComponent<Renderer>(); } }
    public AudioSource audio { get { return GetComponent<AudioSource>(); } }
  }

  public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
    public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
    public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

    /// <summary>Looks on this object first, then down through its children.</summary>
    public T GetComponentInChildren<T>() {
      T found = GetComponent<T>();
      for (int i = 0; found == null && i < transform.children.Count; i++) {
        found = transform.children[i].GetComponentInChildren<T>();
      }
      return found;
    }

    public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
    public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
    public Renderer renderer { get { return GetComponent<Renderer>(); } }
    public AudioSource audio { get { return GetComponent<AudioSource>(); } }

    internal Component CopyTo(GameObject owner) {
      Component copy = (Component)MemberwiseClone();
      copy.gameObject = owner;
      copy.Cloned();
      return copy;
    }

    internal virtual void Cloned() { }
  }

  public class Behaviour : Component {
    public bool enabled = true;
  }

  public class MonoBehaviour : Behaviour {
    internal bool started;

    internal override void Cloned() { started = false; }

    public void StartCoroutine(IEnumerator routine) {
      Engine.StartRoutine(this, routine);
    }

    /// <summary>Starts the method of that name, which may take the one argument.</summary>
    public void StartCoroutine(string methodName, object argument = null) {
      Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, methodName, argument));
    }
  }

  /// <summary>Position is the parent's position plus localPosition; rotation is kept as Euler angles.</summary>
  public class Transform : Component {
    internal readonly List<Transform> children = new List<Transform>();
    Transform parentTransform;
    public Vector3 localPosition;
    public Quaternion localRotation;

    public Vector3 position {
      // The parent's position is simply added, while Unity also applies the parent's rotation and
      // scale, and rotation here ignores the parent entirely.
      get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
      set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
    }

    /// <summary>Keeps the world position, as Unity does.</summary>
    public Transform parent {
      get { return parentTransform; }
      set {
        Vector3 world = position;
        if (parentTransform != null) parentTransform.children.Remove(this);
        parentTransform = value;
        if (value != null) value.children.Add(this);
        position = world;
      }
    }

    public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
    public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
    public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
  }

  public class WaitForSeconds {
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
  }

  [AttributeUsage(AttributeTargets.Class)]
  public class ExecuteInEditMode : Attribute { }

  [AttributeUsage(AttributeTargets.Field)]
  public class HideInInspector : Attribute { }
}

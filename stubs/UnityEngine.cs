// A plain stand-in for the Unity engine (UnityEngine), not the engine itself: only the members that the
// game's scripts call, with the behaviour they depend on. No physics: a frame moves each body by its
// velocity, and the host says what hits what through SendMessage. Engine is the host's side of it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
  public class Object
  {
    public string name;
    internal bool destroyed;

    //false once destroyed, as the scripts test it
    public static implicit operator bool(Object o)
    {
      return o != null && !o.destroyed;
    }

    /// <summary>
    /// Takes effect at once here; Unity destroys the object only at the end of the current frame.
    /// </summary>
    public static void Destroy(Object obj)
    {
      obj.destroyed = true;
      GameObject go = obj as GameObject;
      if (go == null)
        return;
      foreach (Transform child in go.transform.children.ToList())
        Destroy(child.gameObject);
      foreach (Component c in go.components)
        c.destroyed = true;
      go.transform.parent = null;
      Engine.objects.Remove(go);
    }

    //Copies the original's GameObject, children and components with their field values, into the scene
    public static T Instantiate<T>(T original, Transform parent = null) where T : Object
    {
      GameObject source = original as GameObject ?? (original as Component).gameObject;
      GameObject copy = Clone(source, parent);
      return original is GameObject ? copy as T : copy.GetComponent<T>();
    }

    private static GameObject Clone(GameObject source, Transform parent)
    {
      // The copy keeps the source's name; Unity adds (Clone) to it.
      GameObject copy = new GameObject(source.name);
      copy.tag = source.tag;
      copy.SetActive(source.activeSelf);
      copy.transform.position = source.transform.position;
      copy.transform.rotation = source.transform.rotation;
      copy.transform.parent = parent;
      foreach (Component c in source.components.Where(c => !(c is Transform)))
        copy.Add((Component)c.MemberwiseClone());
      foreach (Transform child in source.transform.children)
        Clone(child.gameObject, copy.transform);
      return copy;
    }

    //Active objects of the loaded scene only
    public static T FindObjectOfType<T>() where T : Object
    {
      return FindObjectsOfType<T>().FirstOrDefault();
    }

    public static T[] FindObjectsOfType<T>() where T : Object
    {
      return Engine.Active().SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public static void DontDestroyOnLoad(Object target)
    {
      ((GameObject)target).persistent = true;
    }
  }

  public class GameObject : Object
  {
    internal List<Component> components = new List<Component>();
    internal bool persistent;
    public Transform transform;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
      this.name = name;
      transform = AddComponent<Transform>();
      Engine.objects.Add(this);
    }

    public bool activeInHierarchy
    {
      get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    public T AddComponent<T>() where T : Component, new()
    {
      return Add(new T());
    }

    internal T Add<T>(T c) where T : Component
    {
      c.gameObject = this;
      components.Add(c);
      (c as MonoBehaviour)?.Message("Awake");
      return c;
    }

    public T GetComponent<T>()
    {
      return components.OfType<T>().FirstOrDefault();
    }

    public T[] GetComponentsInChildren<T>()
    {
      return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
    }

    public void SetActive(bool value)
    {
      activeSelf = value;
    }

    //Calls the method of that name, private included, on each of the object's MonoBehaviours
    public void SendMessage(string methodName, object value)
    {
      foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
        m.Message(methodName, value);
    }

    public static GameObject Find(string name)
    {
      return Engine.Active().FirstOrDefault(g => g.name == name);
    }

    public static GameObject FindWithTag(string tag)
    {
      return Engine.Active().FirstOrDefault(g => g.tag == tag);
    }
  }

  public class Component : Object
  {
    public GameObject gameObject;

    public Transform transform
    {
      get { return gameObject.transform; }
    }

    public T GetComponent<T>()
    {
      return gameObject.GetComponent<T>();
    }
  }

  public class MonoBehaviour : Component
  {
    internal bool started;

    internal void Message(string methodName, object value = null)
    {
      MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
    }

    //Calls the method after that many seconds of scaled time
    public void Invoke(string methodName, float time)
    {
      Engine.timers.Add((Time.time + time, this, () => Message(methodName)));
    }
  }

  [AttributeUsage(AttributeTargets.Class)]
  public class RequireComponent : Attribute
  {
    /// <summary>
    /// The type is ignored here; Unity adds the required component when the script is added.
    /// </summary>
    public RequireComponent(Type type) { }
  }

  public class Transform : Component
  {
    public Vector3 position;
    public Quaternion rotation;
    internal List<Transform> children = new List<Transform>();
    private Transform parentTransform;

    public Transform parent
    {
      get { return parentTransform; }
      set
      {
        parentTransform?.children.Remove(this);
        parentTransform = value;
        value?.children.Add(this);
      }
    }

    //Along the object's own axes, as its rotation turns them, unless told the world's
    public void Translate(Vector3 translation, Space relativeTo = Space.Self)
    {
      if (relativeTo == Space.Self)
        translation = Turn(translation, rotation.eulerAngles * (MathF.PI / 180));
      position += translation;
    }

    //Turns the vector about z, then x, then y, by the angles in radians
    static Vector3 Turn(Vector3 v, Vector3 a)
    {
      v = new Vector3(v.x * MathF.Cos(a.z) - v.y * MathF.Sin(a.z), v.x * MathF.Sin(a.z) + v.y * MathF.Cos(a.z), v.z);
      v = new Vector3(v.x, v.y * MathF.Cos(a.x) - v.z * MathF.Sin(a.x), v.y * MathF.Sin(a.x) + v.z * MathF.Cos(a.x));
      return new Vector3(v.x * MathF.Cos(a.y) + v.z * MathF.Sin(a.y), v.y, v.z * MathF.Cos(a.y) - v.x * MathF.Sin(a.y));
    }
  }

  public enum Space
  {
    World,
    Self
  }

  public record struct Vector3(float x, float y, float z)
  {
    public static Vector3 zero
    {
      get { return new Vector3(0, 0, 0); }
    }

    public float sqrMagnitude
    {
      get { return x * x + y * y + z * z; }
    }

    public void Normalize()
    {
      float length = MathF.Sqrt(sqrMagnitude);
      this = length > 0 ? this * (1 / length) : zero;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
  }

  //Keeps the angles it was given
  public record struct Quaternion(Vector3 eulerAngles)
  {
    /// <summary>
    /// Angles come back as given, negative ones included; Unity returns eulerAngles from 0 to 360
    /// degrees.
    /// </summary>
    public static Quaternion Euler(float x, float y, float z)
    {
      return new Quaternion(new Vector3(x, y, z));
    }
  }

  public record struct Color(float r, float g, float b, float a)
  {
    public static Color black => new Color(0, 0, 0, 1);
    public static Color green => new Color(0, 1, 0, 1);
    public static Color red => new Color(1, 0, 0, 1);
  }

  public static class Mathf
  {
    public static float Abs(float f) => Math.Abs(f);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
  }

  public class Rigidbody : Component
  {
    public Vector3 velocity, angularVelocity;
    /// <summary>
    /// useGravity moves nothing here; Unity pulls the body down while it is true.
    /// </summary>
    public bool useGravity = true;
  }

  public class Collider : Component { }

  public class Collision
  {
    public GameObject gameObject;
  }

  public class AudioClip : Object
  {
    public AudioClip(string name)
    {
      this.name = name;
    }
  }

  public class AudioSource : Component
  {
    public AudioClip clip;
    public float volume = 1;
    public bool loop;
    public bool isPlaying { get; private set; }
    /// <summary>
    /// Only sets isPlaying here; Unity plays the clip.
    /// </summary>
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
  }

  public class Animator : Component
  {
    //The events of each trigger's clip at their times in seconds, given by the host as the clips hold them
    public Dictionary<string, (float time, Action action)[]> events = new Dictionary<string, (float, Action)[]>();

    /// <summary>
    /// A trigger with no entry throws here, unlike Unity, which warns and goes on.
    /// </summary>
    public void SetTrigger(string name)
    {
      foreach ((float time, Action action) in events[name])
        Engine.timers.Add((Time.time + time, this, action));
    }
  }

  //Set by the host
  public static class Input
  {
    public static Vector3 mousePosition, acceleration;
    public static int buttonDown = -1;
    public static bool GetMouseButtonDown(int button) => button == buttonDown;
  }

  //Advanced by Engine.Frame
  public static class Time
  {
    public static float time, deltaTime, timeSinceLevelLoad, timeScale = 1;
  }

  public static class SleepTimeout
  {
    public const int NeverSleep = -1, SystemSetting = -2;
  }

  public static class Screen
  {
    public static int sleepTimeout = SleepTimeout.SystemSetting;
  }

  public static class Application
  {
    public static bool isEditor => false;
    public static bool isMobilePlatform => false;
    //Read by the host, which ends when the game quits
    public static bool hasQuit;
    public static void Quit() => hasQuit = true;
    public static void OpenURL(string url) => Console.WriteLine("OpenURL (opens nothing here): " + url);
  }

  public static class Debug
  {
    public static void Log(object message) => Console.WriteLine(message);
  }

  //Kept in memory
  public static class PlayerPrefs
  {
    internal static Dictionary<string, object> prefs = new Dictionary<string, object>();
    public static bool HasKey(string key) => prefs.ContainsKey(key);
    public static int GetInt(string key) => prefs.TryGetValue(key, out object v) ? (int)v : 0;
    public static float GetFloat(string key) => prefs.TryGetValue(key, out object v) ? (float)v : 0;
    public static void SetInt(string key, int value) => prefs[key] = value;
    public static void SetFloat(string key, float value) => prefs[key] = value;
  }

  //The host's side of the engine: the loaded scene's objects, the timers, and the frame step
  public static class Engine
  {
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<(float due, Object owner, Action action)> timers = new List<(float, Object, Action)>();

    internal static List<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

    //A fresh run: no objects, timers, saved settings or scenes
    public static void Reset()
    {
      foreach (GameObject g in objects.ToList())
        Object.Destroy(g);
      timers.Clear();
      Time.time = Time.timeSinceLevelLoad = 0;
      Time.timeScale = 1;
      PlayerPrefs.prefs.Clear();
      Application.hasQuit = false;
      SceneManager.Reset();
    }

    //Takes the object and its children out of the scene, as a prefab that Instantiate copies
    public static void MakePrefab(GameObject go)
    {
      objects.Remove(go);
      foreach (Transform child in go.transform.children)
        MakePrefab(child.gameObject);
    }

    //One frame: the clock, the Starts due, the bodies' motion, the Updates, the Invokes and animator events due
    public static void Frame(float seconds)
    {
      Time.deltaTime = seconds * Time.timeScale;
      Time.time += Time.deltaTime;
      Time.timeSinceLevelLoad += Time.deltaTime;
      List<MonoBehaviour> behaviours = Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
      foreach (MonoBehaviour m in behaviours.Where(m => !m.started).ToList())
      {
        if (!m)
          continue;
        m.started = true;
        m.Message("Start");
      }
      foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
        body.transform.Translate(body.velocity * Time.deltaTime, Space.World);
      foreach (MonoBehaviour m in behaviours)
        if (m && m.gameObject.activeInHierarchy)
          m.Message("Update");
      foreach (var timer in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
      {
        timers.Remove(timer);
        if (timer.owner)
          timer.action();
      }
    }
  }
}

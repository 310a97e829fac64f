// Stand-in for the Unity engine, which can't run here: the members that src/ calls, and Engine, the
// frame step that a host (the example, the tests) drives in the Unity player's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static readonly List<GameObject> objects = new();
    // What builds each scene, by its name; the host registers them.
    public static readonly Dictionary<string, Action> scenes = new();
    public static string scene;
    internal static string pendingScene;
    public static bool quit;
    static float time;
    static readonly List<(MonoBehaviour owner, IEnumerator routine, float wakeAt)> routines = new();
    static HashSet<(GameObject, GameObject)> touching = new();

    public static void Reset()
    {
        objects.Clear(); scenes.Clear(); routines.Clear(); touching.Clear(); PlayerPrefs.ints.Clear();
        Input.held.Clear(); Input.pressed.Clear(); Input.mousePosition = default;
        scene = pendingScene = null; quit = false; time = 0;
    }

    public static void Frame()
    {
        if (pendingScene != null)
        {
            objects.RemoveAll(o => !o.keep);
            scene = pendingScene; pendingScene = null;
            scenes.GetValueOrDefault(scene)?.Invoke();
        }
        var behaviours = Behaviours();
        foreach (var b in behaviours.Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
        foreach (var b in behaviours) Send(b, "Update");
        // All the physics there is: a behaviour hears of each sprite box that starts to overlap its own.
        var boxes = objects.Where(o => o.activeSelf).Select(o => o.GetComponent<SpriteRenderer>()).Where(s => s != null).ToList();
        HashSet<(GameObject, GameObject)> now = new();
        foreach (var a in boxes)
            foreach (var b in boxes)
                if (a != b && a.bounds.Intersects(b.bounds) && now.Add((a.gameObject, b.gameObject)) && !touching.Contains((a.gameObject, b.gameObject)))
                    foreach (var c in a.gameObject.components.OfType<MonoBehaviour>()) Send(c, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
        touching = now;
        foreach (var b in Behaviours()) Send(b, "LateUpdate");
        foreach (var r in routines.ToArray())
            if (!objects.Contains(r.owner.gameObject)) routines.Remove(r);
            else if (time >= r.wakeAt) { routines.Remove(r); Resume(r.owner, r.routine); }
        Input.pressed.Clear();
        time += Time.deltaTime;
    }

    static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext()) routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    // Messages are found by name, private ones too, as Unity finds them.
    internal static void Send(Component target, string message, params object[] args) =>
        target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
}

public class Object
{
    public string name;
    /// <summary>
    /// A GameObject leaves the scene at once, and a component passed here is ignored. Unity
    /// destroys at the end of the frame and can remove a single component.
    /// </summary>
    public static void Destroy(Object obj) => Engine.objects.Remove(obj as GameObject);
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;
    public static T FindObjectOfType<T>() where T : Object => Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool keep;
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }
    public GameObject(string name) { this.name = name; Engine.objects.Add(this); transform = AddComponent<Transform>(); }
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        Engine.Send(component, "Awake");
        return component;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position, eulerAngles;
    /// <summary>
    /// The angles are added as plain numbers and grow without limit. Unity composes a rotation and
    /// reports eulerAngles between 0 and 360.
    /// </summary>
    public void Rotate(Vector3 eulers) => eulerAngles = eulerAngles + eulers;
}

public class MonoBehaviour : Component
{
    internal bool started;
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

// A sprite is a 1×1 box around its object's position.
public class SpriteRenderer : Component
{
    public Bounds bounds => new(transform.position, new Vector3(1, 1, 0));
}

public class AudioSource : Component
{
    public void Play() => Console.WriteLine("AudioSource.Play " + gameObject.name);
}

public class Sprite : Object { }

public class Collision2D { public GameObject gameObject; }

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        Vector3 d = target + current * -1;
        float distance = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        return distance <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / distance);
    }
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public override string ToString() => FormattableString.Invariant($"({x}, {y}, {z})");
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

public struct Bounds
{
    public Vector3 center, size;
    public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    public bool Contains(Vector3 point) => Within(point, center, size * 0.5f);
    public bool Intersects(Bounds other) => Within(other.center, center, (size + other.size) * 0.5f);
    static bool Within(Vector3 a, Vector3 b, Vector3 half) => Math.Abs(a.x - b.x) <= half.x && Math.Abs(a.y - b.y) <= half.y && Math.Abs(a.z - b.z) <= half.z;
}

// Screen and world share one unit here.
public class Camera
{
    public static readonly Camera main = new();
    public Vector3 ScreenToWorldPoint(Vector3 position) => position;
}

// The host sets which buttons are held, and which were pressed this frame.
public static class Input
{
    public static Vector3 mousePosition;
    public static readonly HashSet<string> held = new(), pressed = new();
    public static bool GetButton(string buttonName) => held.Contains(buttonName);
    public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
}

public static class Time
{
    // A fixed step a frame, exact in binary, so that waits end on a frame.
    public static readonly float deltaTime = 1f / 32;
}

public static class PlayerPrefs
{
    /// <summary>
    /// Values are kept in memory only, so they are lost when the process ends, and Engine.Reset
    /// clears them. Unity keeps them on disk.
    /// </summary>
    internal static readonly Dictionary<string, int> ints = new();
    public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
    public static void SetInt(string key, int value) => ints[key] = value;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
}

public enum SystemLanguage { English, Russian }

public static class Application
{
    /// <summary>
    /// Only a Russian UI culture gives Russian and every other culture gives English. Unity reports
    /// the device language from a much longer list.
    /// </summary>
    public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;
    public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    public static void Quit() => Engine.quit = true;
}

// An asset is a file Resources/<path>.png beside the program; a missing one gives null, as in Unity.
public static class Resources
{
    public static T Load<T>(string path) where T : Object, new() =>
        File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = Path.GetFileName(path) } : null;
}

// Stands in for the Unity engine, and is not it: the members the scripts call, a plain scene, frame step and contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static List<GameObject> Objects = new();
    public static Action<int> Builder;
    internal static int scene;
    internal static float time;
    internal static List<(float until, IEnumerator routine)> waits = new();
    internal static List<(float at, GameObject obj)> destroys = new();
    internal static HashSet<MonoBehaviour> started = new();

    public static void Step(Action contacts = null)
    {
        // Each step lasts a fixed 0.02 s scaled by timeScale, whereas Unity's Time.deltaTime
        // follows the real frame length.
        Time.deltaTime = 0.02f * Time.timeScale;
        time += Time.deltaTime;
        Starts();
        if (Time.timeScale != 0)
        {
            Send("FixedUpdate");
        }
        foreach (var rb in Live<Rigidbody2D>())
        {
            // Every active body falls by 9.81 per second squared with no gravity scale and nothing
            // in its way, unlike Unity's physics, which also resolves collisions.
            rb.velocity.y -= 9.81f * Time.deltaTime;
            rb.transform.position += new Vector3(rb.velocity.x, rb.velocity.y, 0) * Time.deltaTime;
        }
        contacts?.Invoke();
        Send("Update");
        foreach (var wait in waits.Where(w => w.until <= time).ToList())
        {
            waits.Remove(wait);
            Resume(wait.routine);
        }
        foreach (var destroy in destroys.Where(d => d.at <= time).ToList())
        {
            destroys.Remove(destroy);
            Objects.RemoveAll(o => o.Under(destroy.obj));
        }
    }

    public static void Contact(GameObject a, GameObject b)
    {
        Collider2D colliderA = a.GetComponent<Collider2D>(), colliderB = b.GetComponent<Collider2D>();
        var trigger = colliderA.isTrigger || colliderB.isTrigger;
        var message = trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
        a.Send(message, trigger ? colliderB : new Collision2D(b));
        b.Send(message, trigger ? colliderA : new Collision2D(a));
    }

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            waits.Add((time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
        }
    }

    static List<T> Live<T>() => Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

    static void Send(string message) => Live<MonoBehaviour>().ForEach(b => b.Message(message));

    static void Starts() => Live<MonoBehaviour>().Where(started.Add).ToList().ForEach(b => b.Message("Start"));
}

public class Object
{
    public static void Destroy(GameObject obj, float t) => Engine.destroys.Add((Engine.time + t, obj));

    /// <summary>
    /// Always gives an active root copy, even of a hidden original, unlike Unity, whose copy keeps
    /// the original's active state.
    /// </summary>
    public static GameObject Instantiate(GameObject original) => original.Copy(null);
}

public class GameObject : Object
{
    public string name, tag = "Untagged";
    public Transform transform;
    public bool activeSelf { get; private set; } = true;
    internal List<Component> components;

    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        this.components = components.Select(type => (Component)Activator.CreateInstance(type)).ToList();
        this.components.ForEach(component => component.gameObject = this);
        Engine.Objects.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);

    public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) => activeSelf = value;

    internal bool Under(GameObject root) => this == root || (transform.parent?.gameObject.Under(root) ?? false);

    internal void Send(string message, object arg) => components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Message(message, arg));

    // With its components and children; the copy is active.
    internal GameObject Copy(Transform parent)
    {
        var copy = new GameObject(name) { tag = tag, activeSelf = parent == null || activeSelf };
        copy.transform.parent = parent;
        copy.components = components.Select(c => c.Clone(copy)).ToList();
        foreach (var child in Engine.Objects.Where(o => o.transform.parent == transform).ToList())
        {
            child.Copy(copy.transform);
        }
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public bool CompareTag(string tag) => gameObject.tag == tag;

    internal Component Clone(GameObject owner)
    {
        var copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

public class Transform : Component
{
    public Vector3 position;
    public Transform parent;
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);

    // Calls a script's message: one of its private methods.
    internal void Message(string name, params object[] args) => GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);
}

public record WaitForSeconds(float seconds);

public class Rigidbody2D : Component
{
    public Vector2 velocity;
}

public class Collider2D : Component
{
    public bool isTrigger;
}

public class CapsuleCollider2D : Collider2D { }

public record Collision2D(GameObject gameObject);

public class AudioSource : Component
{
    /// <summary>
    /// Plays no sound. It prints the object's name, which the tests count.
    /// </summary>
    public void Play() => Console.WriteLine("sound: " + gameObject.name);
}

public struct Vector2
{
    public float x, y;

    public static Vector2 up => new Vector2 { y = 1 };

    public static Vector2 operator *(Vector2 a, float d) => new Vector2 { x = a.x * d, y = a.y * d };
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 left => new Vector3(-1, 0, 0);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public static class Time
{
    public static float deltaTime, timeScale = 1;
}

public static class PlayerPrefs
{
    /// <summary>
    /// Values live only in memory for this process, unlike Unity's PlayerPrefs, which are saved
    /// between runs.
    /// </summary>
    static Dictionary<string, int> ints = new();

    public static int GetInt(string key) => ints.GetValueOrDefault(key);

    public static void SetInt(string key, int value) => ints[key] = value;
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);

    public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class HideInInspector : Attribute { }

public class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max) { }
}

// A plain stand-in for the Unity engine: what the scripts and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;

    public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt(MathF.Pow(a.x - b.x, 2) + MathF.Pow(a.y - b.y, 2) + MathF.Pow(a.z - b.z, 2));

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        float distance = Distance(current, target);
        if (distance <= maxDistanceDelta)
        {
            return target;
        }
        float k = maxDistanceDelta / distance;
        return new Vector3(current.x + (target.x - current.x) * k, current.y + (target.y - current.y) * k, current.z + (target.z - current.z) * k);
    }

    public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
}

public static class Time
{
    public static float deltaTime, time;
}

public static class Random
{
    static readonly System.Random random = new();

    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

public static class Input
{
    // Set by the start.
    public static bool mouseHeld;
    public static Vector3 mousePosition;

    public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
}

public class WaitForSeconds(float seconds)
{
    internal readonly float seconds = seconds;
}

public class GameObject
{
    public string name;
    public bool activeSelf { get; private set; } = true;
    public readonly Transform transform;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        PlayerLoop.objects.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        // Awake and OnEnable are not called here, unlike Unity, which calls them as soon as the
        // component is added.
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInParent<T>() where T : Component => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();
}

public class Transform : Component
{
    /// <summary>
    /// Moving a parent here leaves its children where they are, unlike Unity.
    /// </summary>
    public Vector3 position;
    public Transform parent;
}

public class MonoBehaviour : Component
{
    public bool enabled = true;
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(routine);
}

public class AudioClip
{
    public string name;
}

public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip) => Console.WriteLine($"{gameObject.name}: {clip.name}");
}

public class Animator : Component
{
    readonly Dictionary<string, bool> bools = new();

    public void SetBool(string name, bool value) => bools[name] = value;

    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;

    public void Stop() => isPlaying = false;
}

public class BoxCollider : Component
{
    public Vector3 size;

    internal float top => transform.position.y + size.y / 2;

    internal bool Below(Vector3 p) => Math.Abs(p.x - transform.position.x) <= size.x / 2 && Math.Abs(p.z - transform.position.z) <= size.z / 2 && top <= p.y;
}

public struct Ray
{
    public Vector3 origin;
}

public struct RaycastHit
{
    public Transform transform;
}

public class Camera : Component
{
    /// <summary>
    /// Returns the first Camera found, unlike Unity, which looks for the camera tagged MainCamera.
    /// </summary>
    public static Camera main => PlayerLoop.All<Camera>().FirstOrDefault();

    // A top-down camera: screen point (x, y) looks straight down onto world (x, z).
    public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = new Vector3(position.x, transform.position.y, position.y) };
}

public static class Physics
{
    // Rays look straight down: the topmost box of an active object under the ray is hit.
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
    {
        var box = PlayerLoop.All<BoxCollider>().Where(b => b.gameObject.activeSelf && b.Below(ray.origin)).OrderByDescending(b => b.top).FirstOrDefault();
        hitInfo = new RaycastHit { transform = box?.transform };
        return box != null;
    }
}

// The player loop, as Unity runs it: one Frame a frame.
public static class PlayerLoop
{
    internal static readonly List<GameObject> objects = new();
    static readonly List<(IEnumerator routine, float at)> routines = new();

    // Drops every object and coroutine of the scene before.
    public static void NewScene()
    {
        objects.Clear();
        routines.Clear();
    }

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        // Only each object's own activeSelf is checked, so a child of an inactive parent still
        // updates, unlike Unity, which uses activeInHierarchy.
        foreach (var b in All<MonoBehaviour>().ToArray().Where(b => b.enabled && b.gameObject.activeSelf))
        {
            if (!b.started)
            {
                b.started = true;
                Call(b, "Start");
            }
            Call(b, "Update");
        }
        foreach (var r in routines.Where(r => r.at <= Time.time).ToArray())
        {
            routines.Remove(r);
            Resume(r.routine);
        }
    }

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    internal static IEnumerable<T> All<T>() => objects.SelectMany(g => g.components.OfType<T>());

    static void Call(MonoBehaviour b, string name) => b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
}

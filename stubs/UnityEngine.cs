// Stand-in for the Unity engine (UnityEngine), a host that no registry serves: only the members the game's scripts call,
// and Scene, a frame loop that runs the behaviours and their invokes as Unity does. Written here, not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector2 { public float x, y; }

public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
}

public struct Quaternion { public static Quaternion identity; }

public struct Color {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

    public static Color white => new Color(1, 1, 1, 1);
}

public static class Mathf {
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

    public static int RoundToInt(float f) => (int)Math.Round(f);
}

public static class Random {
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class PlayerPrefs {
    /// <summary>
    /// Values live only in this process's memory, unlike Unity, which keeps PlayerPrefs between
    /// runs.
    /// </summary>
    static Dictionary<string, int> ints = new();

    public static void SetInt(string key, int value) => ints[key] = value;

    public static int GetInt(string key) => ints.GetValueOrDefault(key);
}

public class Object {
    /// <summary>
    /// The clone is always active and gets no copies of the original's children, unlike Unity,
    /// which copies the active state and the whole hierarchy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
        var clone = new GameObject();
        clone.components = original.components.Select(c => c.Clone(clone)).ToList();
        clone.transform.children = new();
        clone.transform.SetParent(null);
        clone.transform.position = position;
        return clone;
    }

    /// <summary>
    /// The object leaves the scene at once, while Unity defers destruction to the end of the frame.
    /// Its children stay in the scene.
    /// </summary>
    public static void Destroy(GameObject obj) {
        Scene.objects.Remove(obj);
        obj.transform.SetParent(null);
    }
}

public class GameObject : Object {
    internal List<Component> components = new();
    public bool activeSelf { get; private set; } = true;

    public GameObject() {
        components.Add(new Transform { gameObject = this });
        Scene.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new() {
        var c = new T { gameObject = this };
        if (c is Transform) components[0] = c; else components.Add(c);
        return c;
    }
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component Clone(GameObject owner) {
        var c = (Component)MemberwiseClone();
        c.gameObject = owner;
        return c;
    }
}

public class Transform : Component {
    Vector3 angles;
    internal List<Transform> children = new();
    public Transform parent { get; private set; }
    public Vector3 position;
    public Vector3 localScale = new Vector3(1, 1, 1);

    // Each angle reads back in [0, 360).
    public Vector3 localEulerAngles {
        get => angles;
        set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
    }

    static float Wrap(float angle) => (angle % 360 + 360) % 360;

    public Transform GetChild(int index) => children[index];

    public void SetParent(Transform newParent) {
        parent?.children.Remove(this);
        parent = newParent;
        newParent?.children.Add(this);
    }
}

public class RectTransform : Transform {
    public Vector2 offsetMin, offsetMax;
}

public class MonoBehaviour : Component {
    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        Scene.invokes.Add(new Repeat(this, methodName, repeatRate) { next = Scene.time + time });

    public void CancelInvoke(string methodName) => Scene.invokes.RemoveAll(i => i.behaviour == this && i.method == methodName);

    internal void Call(string method) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
}

record Repeat(MonoBehaviour behaviour, string method, float rate) {
    public float next;
}

// The frame loop: one frame a call, a fixed step of time each.
public static class Scene {
    internal static float time;
    internal static List<GameObject> objects = new();
    internal static List<Repeat> invokes = new();
    static HashSet<MonoBehaviour> started = new();

    public static void New() {
        objects.Clear();
        invokes.Clear();
        started.Clear();
        time = 0;
    }

    public static void Frame() {
        foreach (var g in objects.ToArray()) {
            // Only the object's own flag is checked, so a child of an inactive parent still runs.
            // Unity checks activeInHierarchy instead.
            if (!g.activeSelf || !objects.Contains(g)) continue;
            foreach (var b in g.components.OfType<MonoBehaviour>()) {
                if (started.Add(b)) b.Call("Start");
                b.Call("Update");
            }
        }
        time += 0.02f;
        foreach (var i in invokes.ToArray()) {
            if (!invokes.Contains(i) || time < i.next) continue;
            i.next += i.rate;
            i.behaviour.Call(i.method);
        }
    }
}

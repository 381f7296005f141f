// A stand-in for the Unity engine, not Unity: only the members the game calls; no rendering or
// collision detection. The host builds scenes and prefabs in code and runs frames with Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector2(float x, float y)
{
    public static Vector2 zero => default;
}

public record struct Vector3(float x, float y, float z)
{
    public Vector3(float x, float y) : this(x, y, 0f) { }
    public static Vector3 zero => default;
    public static Vector3 one => new(1f, 1f, 1f);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

// Kept as Euler angles.
public record struct Quaternion(Vector3 eulerAngles)
{
    public static Quaternion identity => default;
    public static Quaternion Euler(Vector3 euler) => new(euler);
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => Euler(Vector3.Lerp(a.eulerAngles, b.eulerAngles, t));
}

public record struct Color(float r, float g, float b, float a)
{
    public static Color clear => default;
    public static Color white => new(1f, 1f, 1f, 1f);
}

public static class Mathf
{
    public static int FloorToInt(float f) => (int)Math.Floor(f);
}

public static class Random
{
    static readonly System.Random source = new();
    public static float value => (float)source.NextDouble();
    public static float Range(float min, float max) => min + (max - min) * value;
}

public static class Time
{
    public static float timeScale = 1f, fixedDeltaTime = 0.02f;
    /// <summary>
    /// Every frame here lasts a fixed 0.02 s times timeScale, unlike Unity, where deltaTime is the
    /// measured frame time.
    /// </summary>
    public static float deltaTime => 0.02f * timeScale;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
}

public class AnimationCurve(Func<float, float> curve)
{
    public float Evaluate(float time) => curve(time);
}

public class Object
{
    public virtual string name { get; set; }

    /// <summary>
    /// Only GameObjects can be copied, and an active copy gets no Awake or OnEnable here, unlike
    /// Unity, which also clones components and wakes active copies.
    /// </summary>
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        GameObject copy = (original as GameObject).Clone();
        copy.name += "(Clone)";
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy as T;
    }

    public static T FindObjectOfType<T>() where T : Object => Engine.Active<T>().FirstOrDefault();
}

public class GameObject : Object
{
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        components.Add(new Transform { gameObject = this });
        Engine.Objects.Add(this);
    }

    public Transform transform => (Transform)components[0];
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    /// <summary>
    /// Deactivating sends no OnDisable here, unlike Unity.
    /// </summary>
    public void SetActive(bool value)
    {
        bool was = activeInHierarchy;
        activeSelf = value;
        if (!was && activeInHierarchy) { Wake(); }
    }

    internal void Wake()
    {
        components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Enable());
        transform.children.Where(t => t.gameObject.activeSelf).ToList().ForEach(t => t.gameObject.Wake());
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        if (component is MonoBehaviour b && activeInHierarchy) { b.Enable(); }
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T GetComponentInChildren<T>() => InChildren<T>(false).FirstOrDefault();

    internal IEnumerable<T> InChildren<T>(bool includeInactive) => !includeInactive && !activeInHierarchy ? Enumerable.Empty<T>()
        : components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.InChildren<T>(includeInactive)));

    public void SendMessage(string methodName, object value) => components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Send(b, methodName, value));

    internal GameObject Clone()
    {
        GameObject copy = (GameObject)MemberwiseClone();
        Engine.Objects.Add(copy);
        copy.components = components.Select(c => c.CopyFor(copy)).ToList();
        copy.transform.children = transform.children.Select(t => t.gameObject.Clone().transform).ToList();
        copy.transform.children.ForEach(t => t.parent = copy.transform);
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.InChildren<T>(includeInactive).ToArray();

    public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();

    internal Component CopyFor(GameObject owner)
    {
        Component copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

public class Transform : Component
{
    internal List<Transform> children = new();
    public Vector3 localPosition;
    public Vector3 localScale = Vector3.one;
    public Quaternion localRotation;

    public Transform parent { get; internal set; }

    /// <summary>
    /// Parents add only their position here; their scale is ignored, unlike Unity.
    /// </summary>
    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    // A parent's rotation does not carry to its children here.
    public Quaternion rotation { get => localRotation; set => localRotation = value; }

    /// <summary>
    /// Here the old parent keeps this child in its list and the local position is kept, unlike
    /// Unity, which detaches the child and by default keeps its world position.
    /// </summary>
    public void SetParent(Transform newParent)
    {
        parent = newParent;
        newParent?.children.Add(this);
    }

    public void Rotate(Vector3 eulers) => localRotation = Quaternion.Euler(localRotation.eulerAngles + eulers);
}

public class MonoBehaviour : Component
{
    /// <summary>
    /// Coroutines here keep running after their object is deactivated, unlike Unity, which stops
    /// them.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine coroutine = new(routine);
        coroutine.Step();
        Engine.Coroutines.Add(coroutine);
        return coroutine;
    }

    internal void Enable()
    {
        if (Engine.Awoken.Add(this)) { Engine.Send(this, "Awake"); }
        Engine.Send(this, "OnEnable");
    }
}

public class Coroutine(IEnumerator routine)
{
    readonly Stack<IEnumerator> routines = new([routine]);

    internal bool Done => routines.Count == 0;

    internal void Step()
    {
        while (!Done)
        {
            IEnumerator top = routines.Peek();
            if (!top.MoveNext()) { routines.Pop(); }
            else if (top.Current is IEnumerator nested) { routines.Push(nested); }
            else { return; }
        }
    }
}

public class SpriteRenderer : Component
{
    public Color color = Color.white;
}

public class Rigidbody2D : Component
{
    public float rotation, angularVelocity;
    public Vector2 velocity;
}

public class Collider2D : Component { }

public static class Resources
{
    /// <summary>
    /// A path that was never registered throws KeyNotFoundException here, unlike Unity, which
    /// returns null.
    /// </summary>
    public static T Load<T>(string path) where T : Object => (T)Engine.Prefabs[path];
}

public static class Engine
{
    internal static readonly List<GameObject> Objects = new();
    internal static readonly List<Coroutine> Coroutines = new();
    public static readonly Dictionary<string, Object> Prefabs = new();
    // By reference: a copy's behaviours have not woken.
    internal static readonly HashSet<MonoBehaviour> Awoken = new(), Started = new();

    public static void Clear()
    {
        Objects.Clear();
        Coroutines.Clear();
        Prefabs.Clear();
        Awoken.Clear();
        Started.Clear();
        Time.timeScale = 1f;
    }

    public static void Frame()
    {
        List<Coroutine> waiting = Coroutines.ToList();
        Active<MonoBehaviour>().Where(Started.Add).ToList().ForEach(b => Send(b, "Start"));
        if (Time.timeScale > 0f)
        {
            // FixedUpdate and the velocity step run exactly once a frame and apply no gravity,
            // unlike Unity, which runs one fixed step per elapsed fixed interval.
            Call("FixedUpdate");
            Active<Rigidbody2D>().ToList().ForEach(b => b.transform.position += new Vector3(b.velocity.x, b.velocity.y) * Time.fixedDeltaTime);
        }
        Call("Update");
        waiting.ForEach(c => c.Step());
        Coroutines.RemoveAll(c => c.Done);
    }

    internal static IEnumerable<T> Active<T>() => Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());

    static void Call(string message) => Active<MonoBehaviour>().Where(Started.Contains).ToList().ForEach(b =>
    {
        if (b.gameObject.activeInHierarchy) { Send(b, message); }
    });

    internal static void Send(MonoBehaviour target, string message, params object[] args)
    {
        MethodInfo method = null;
        for (Type type = target.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
        {
            method = type.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
        method?.Invoke(target, args);
    }
}

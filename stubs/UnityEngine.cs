// A plain stand-in for the Unity engine, not the engine: what src/ calls, working as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

#pragma warning disable 660, 661
public class Object {
    public string name;
    internal bool destroyed;
    // The running scene, without prefabs; Destroy takes effect at the end of the frame.
    public static List<GameObject> scene = new();
    internal static List<Object> doomed = new();

    // A destroyed object, or a component of one, compares equal to null.
    public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : (object)a == b;
    public static bool operator !=(Object a, Object b) => !(a == b);
    static bool Dead(Object o) => (object)o == null || o.destroyed || o is Component c && c.gameObject.destroyed;

    public static T Instantiate<T>(T original) where T : Component {
        // The copy keeps the original's name, unlike Unity, which appends (Clone).
        var copy = new GameObject(original.gameObject.name);
        copy.components = original.gameObject.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        copy.components.ForEach(c => c.gameObject = copy);
        scene.Add(copy);
        return copy.GetComponent<T>();
    }

    public static void Destroy(Object o) => doomed.Add(o);

    public static T FindObjectOfType<T>() where T : Object => scene.SelectMany(o => o.components).OfType<T>().FirstOrDefault();
}

public class GameObject : Object {
    internal List<Component> components = new();
    public Transform transform => GetComponent<Transform>();

    public GameObject(string name) {
        this.name = name;
        AddComponent<Transform>();
    }

    public T AddComponent<T>() where T : Component, new() {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component {
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
    internal bool started;
}

public class Transform : Component {
    public Vector3 position, localScale = new(1, 1, 1);
    public Quaternion localRotation;

    // Each Euler angle stays within 0 to 360.
    public void Rotate(Vector3 axis, float angle) {
        // Adds the turn to the Euler angles rather than composing quaternions as Unity does.
        var e = localRotation.eulerAngles + axis * angle + new Vector3(360, 360, 360);
        localRotation.eulerAngles = new(e.x % 360, e.y % 360, e.z % 360);
    }
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 back => new(0, 0, -1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    /// <summary>
    /// Prints only x and y, unlike Unity, whose Vector3 text also shows z.
    /// </summary>
    public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00})");
}

public struct Quaternion {
    public Vector3 eulerAngles;
}

public static class Random {
    static System.Random generator = new();
    public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    public static int Range(int min, int max) => generator.Next(min, max);
}

public static class Mathf {
    public static float Abs(float f) => Math.Abs(f);
    public static int FloorToInt(float f) => (int)Math.Floor(f);
}

public static class Time {
    /// <summary>
    /// deltaTime is fixed at one fixed step, unlike Unity, where it is the measured length of each
    /// frame.
    /// </summary>
    public static float deltaTime = .02f, fixedDeltaTime = .02f;
}

public static class Input {
    public static Vector3 mousePosition;
    public static bool mouseButton, mouseButtonDown, escapeDown;
    public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
    public static bool GetMouseButton(int button) => button == 0 && mouseButton;
    public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escapeDown;
}

public enum KeyCode { Escape }

// Orthographic, on a 1600 × 1000 pixel screen whose centre is the camera's position.
public class Camera : Behaviour {
    public float orthographicSize = 5;

    public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(p.x - 800, p.y - 500, 0) * (orthographicSize / 500);
}

public class Collider2D : Behaviour {
    public Vector3 size = new(1, 1, 0);

    /// <summary>
    /// Every collider kind tests an axis-aligned box of its size around its position and ignores
    /// scale and rotation, unlike Unity, which uses each collider's own shape.
    /// </summary>
    public bool OverlapPoint(Vector3 p) =>
        Math.Abs(p.x - transform.position.x) <= size.x / 2 && Math.Abs(p.y - transform.position.y) <= size.y / 2;
}

public class CapsuleCollider2D : Collider2D { }
public class BoxCollider2D : Collider2D { }

public class SpriteRenderer : Component {
    public int sortingOrder;
}

public static class Application {
    public static event Action quitting;
    public static void Quit() => quitting?.Invoke();
}

public struct AnimatorStateInfo { }

public abstract class StateMachineBehaviour : Object {
    public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
}

// One state, entered at Start, once the scene is up.
public class Animator : MonoBehaviour {
    public StateMachineBehaviour state;
    void Start() => state.OnStateEnter(this, new(), 0);
}

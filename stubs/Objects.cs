// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with only the members the scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
public class Object {
    public string name { get; set; }

    /// <summary>
    /// Casts to GameObject, so passing a component throws InvalidCastException. Unity instead
    /// clones the component's GameObject and returns the matching component.
    /// </summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
        var clone = ((GameObject)original).Clone(null);
        clone.name = original.name + "(Clone)";
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        return clone;
    }

    public static void Destroy(Object obj) => Destroy(obj, 0);

    /// <summary>Destroys the object once seconds have passed, after that frame's coroutines.</summary>
    public static void Destroy(Object obj, float seconds) => Engine.Doom(obj, seconds);

    /// <summary>
    /// Sends no OnDisable or OnDestroy message, unlike Unity, which calls both on the destroyed
    /// components.
    /// </summary>
    internal static void DestroyNow(Object obj) {
        if (obj is Component c) { c.gameObject.components.Remove(c); return; }
        if (obj is not GameObject go) return; // a texture: nothing to free here
        foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
        go.transform.parent = null;
        go.live = false;
        Engine.objects.Remove(go);
    }
}

public class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    internal bool live;
    bool active = true;

    public GameObject(string name) : this(name, true) { }

    internal GameObject(string name, bool inScene) {
        this.name = name;
        live = inScene;
        if (inScene) Engine.objects.Add(this);
        AddComponent<Transform>();
    }

    public Transform transform => (Transform)components[0];
    public bool activeSelf => active;
    public bool activeInHierarchy => live && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) {
        active = value;
        if (activeInHierarchy) Awaken();
    }

    /// <summary>Awake for every component of this object and its children that is active now
    /// and has not been woken yet.</summary>
    void Awaken() {
        foreach (var c in components.ToList()) c.Awaken();
        foreach (var child in transform.children.ToList())
            if (child.gameObject.activeInHierarchy) child.gameObject.Awaken();
    }

    public T AddComponent<T>() where T : Component, new() {
        var c = new T { gameObject = this };
        components.Add(c);
        if (activeInHierarchy) c.Awaken();
        return c;
    }

    public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

    /// <summary>The first object in the running scene, active in the hierarchy, with this name.</summary>
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

    internal GameObject Clone(Transform parent) {
        var clone = new GameObject(name, true) { active = active };
        clone.components.Clear();
        foreach (var c in components) clone.components.Add(c.CloneFor(clone));
        clone.transform.parent = parent;
        foreach (var child in transform.children.ToList()) child.gameObject.Clone(clone.transform);
        if (clone.activeInHierarchy) clone.Awaken();
        return clone;
    }
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    bool awake;

    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

    internal void Awaken() {
        if (awake) return;
        awake = true;
        if (this is MonoBehaviour) Engine.Send(this, "Awake");
    }

    internal virtual Component CloneFor(GameObject owner) {
        var c = (Component)MemberwiseClone();
        c.gameObject = owner;
        c.awake = false;
        return c;
    }
}

public class Behaviour : Component {
    public bool enabled { get; set; } = true;

    /// <summary>This component's part of a frame, while it is enabled and active.</summary>
    internal virtual void Tick() { }
}

public class MonoBehaviour : Behaviour {
    bool started;

    public static void print(object message) => Console.WriteLine(message);

    public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);

    public void StartCoroutine(string methodName) => Engine.StartRoutine(this, (IEnumerator)Engine.Send(this, methodName), methodName);

    public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);

    internal override void Tick() {
        if (!started) {
            started = true;
            Engine.Send(this, "Start");
        }
        Engine.Send(this, "Update");
    }

    internal override Component CloneFor(GameObject owner) {
        var c = (MonoBehaviour)base.CloneFor(owner);
        c.started = false;
        return c;
    }
}

public class Transform : Component {
    internal readonly List<Transform> children = new List<Transform>();
    Transform parentTransform;

    /// <summary>
    /// The position is stored on each object and does not follow the parent, unlike Unity, where
    /// moving a parent moves its children.
    /// </summary>
    public Vector3 position { get; set; }
    public Quaternion rotation { get; set; }
    public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

    public Transform parent {
        get => parentTransform;
        set {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }

    internal override Component CloneFor(GameObject owner) {
        var t = new Transform { gameObject = owner, position = position, rotation = rotation, localScale = localScale };
        return t;
    }
}
}

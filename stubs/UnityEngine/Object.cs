// Stands in for UnityEngine: objects, components and the loop, which the host steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static void Destroy(Object obj, float t = 0f)
    {
        // Only GameObjects can be destroyed in this stub: a Component throws InvalidCastException
        // here, while Unity removes just that component.
        var gameObject = (GameObject)obj;
        gameObject.destroyAt = Math.Min(gameObject.destroyAt, Engine.time + t);
    }

    // Fields that point into the original point into the copy.
    public static GameObject Instantiate(GameObject original, Vector3? position = null, Quaternion? rotation = null)
    {
        var copies = new Dictionary<object, object>();
        var clone = Copy(original, copies);
        foreach (var component in copies.Values.OfType<Component>())
        {
            foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.GetValue(component) is object value && copies.TryGetValue(value, out var copy))
                {
                    field.SetValue(component, copy);
                }
            }
        }
        clone.name += "(Clone)";
        clone.transform.parent = null;
        clone.transform.SetPositionAndRotation(position ?? original.transform.position, rotation ?? original.transform.rotation);
        return clone;
    }

    static GameObject Copy(GameObject original, Dictionary<object, object> copies)
    {
        var copy = (GameObject)(copies[original] = original.MemberwiseClone());
        copy.components = original.components.Select(c => (Component)(copies[c] = c.MemberwiseClone())).ToList();
        Engine.objects.Add(copy);
        Engine.objects.Where(o => o.transform.parent == original.transform).ToList().ForEach(child => Copy(child, copies));
        return copy;
    }

    public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

    public static T[] FindObjectsOfType<T>() =>
        Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
}

public class GameObject : Object
{
    public string tag;
    internal List<Component> components = new();
    internal bool activeSelf = true;
    internal double destroyAt = double.PositiveInfinity;

    public GameObject(string name)
    {
        this.name = name;
        components.Add(new Transform { gameObject = this });
        Engine.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];

    public bool activeInHierarchy => activeSelf && transform.parent?.gameObject.activeInHierarchy != false;

    internal bool dead => destroyAt <= Engine.time + 1e-6 || transform.parent?.gameObject.dead == true;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        // Awake runs at once even on an inactive object here; Unity defers it until the object
        // becomes active.
        component.Call("Awake");
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) => activeSelf = value;

    /// <summary>
    /// A message that no component handles is silently dropped here, while Unity's default
    /// SendMessage logs an error.
    /// </summary>
    public void SendMessage(string methodName, object value) => components.ForEach(c => c.Call(methodName, value));

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();

    internal void Call(string methodName, object value = null)
    {
        var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
    }
}

public class MonoBehaviour : Component
{
    public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);

    public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));

    IEnumerator Repeat(string methodName, float time, float repeatRate)
    {
        for (var wait = time; wait >= 0f; wait = repeatRate)
        {
            yield return new WaitForSeconds(wait);
            Call(methodName);
        }
    }

    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine, Engine.time);

    /// <summary>
    /// This also cancels pending Invoke and InvokeRepeating calls, which Unity's StopAllCoroutines
    /// leaves running.
    /// </summary>
    public void StopAllCoroutines() => Engine.timers.RemoveAll(t => t.owner == this);
}

public class Transform : Component
{
    internal Transform parent;
    public Vector3 localPosition;
    public Vector3 localScale = new(1f, 1f, 1f);
    public Quaternion rotation;

    public Vector3 position
    {
        // Only parent positions are added; unlike in Unity, parent rotation and scale do not
        // affect a child's world position.
        get => localPosition + (parent?.position ?? default);
        set => localPosition = value - (parent?.position ?? default);
    }

    public Vector3 up => new(-MathF.Sin(rotation.angle * MathF.PI / 180f), MathF.Cos(rotation.angle * MathF.PI / 180f), 0f);

    public void SetParent(Transform parent)
    {
        var world = position;
        this.parent = parent;
        position = world;
    }

    public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
    {
        this.position = position;
        this.rotation = rotation;
    }
}

// The host's side: Reset empties the scene, Step runs 0.02 s of it.
public static class Engine
{
    internal static List<GameObject> objects = new();
    internal static List<(MonoBehaviour owner, double due, IEnumerator routine)> timers = new();
    static HashSet<MonoBehaviour> started = new();
    internal static double time;

    public static void Reset()
    {
        objects.Clear();
        timers.Clear();
        started.Clear();
        time = 0;
    }

    public static void Step()
    {
        var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (var behaviour in behaviours.Where(started.Add))
        {
            behaviour.Call("Start");
        }
        Array.ForEach(behaviours, b => b.Call("FixedUpdate"));
        Array.ForEach(Object.FindObjectsOfType<Rigidbody2D>(), b => b.Simulate());
        Array.ForEach(behaviours, b => b.Call("Update"));
        time += 0.02;
        foreach (var timer in timers.Where(t => t.due <= time + 1e-6).ToList())
        {
            timers.Remove(timer);
            // Routines of a deactivated but still listed owner keep running here; Unity stops them
            // on deactivation.
            if (objects.Contains(timer.owner.gameObject))
            {
                Resume(timer.owner, timer.routine, timer.due);
            }
        }
        objects.RemoveAll(o => o.dead);
        Input.down = null;
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine, double now)
    {
        if (routine.MoveNext())
        {
            timers.Add((owner, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0f), routine));
        }
    }
}

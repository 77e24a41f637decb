// Stand-in for the Unity engine, written from what the scripts and the player call:
// objects, components, transforms and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    // Deep copy of the object and its children; references into the original's tree point
    // at their counterparts in the copy.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var map = new Dictionary<Object, Object>();
        var copy = Copy(original, null, map);
        foreach (var component in map.Values.OfType<Component>())
        {
            for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(component) is Object value && map.TryGetValue(value, out var counterpart))
                    {
                        field.SetValue(component, counterpart);
                    }
                }
            }
        }
        copy.name = original.name + "(Clone)";
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.SetActive(original.activeSelf);
        copy.transform.parent = parent;
        copy.transform.localPosition = original.transform.localPosition;
        copy.transform.localRotation = original.transform.localRotation;
        map[original] = copy;
        map[original.transform] = copy.transform;
        foreach (var component in original.components)
        {
            var clone = component.CopyTo(copy);
            copy.components.Add(clone);
            map[component] = clone;
        }
        foreach (var child in original.transform.children)
        {
            Copy(child.gameObject, copy.transform, map);
        }
        return copy;
    }

    // The object and its children leave the scene at the end of the frame.
    public static void Destroy(Object obj)
    {
        if (obj is GameObject gameObject)
        {
            Engine.destroyed.Add(gameObject);
        }
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public readonly Transform transform;
    internal bool activeSelf { get; private set; } = true;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.Objects.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        activeSelf = value;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    public static GameObject FindWithTag(string tag)
    {
        return Engine.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public static GameObject Find(string name)
    {
        return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    // Calls the method, public or not, on each component that has it.
    public void SendMessage(string method)
    {
        foreach (var component in components.ToList())
        {
            Engine.Call(component, method);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    internal bool started;

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }

    internal Component CopyTo(GameObject owner)
    {
        var copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        copy.started = false;
        return copy;
    }
}

public class MonoBehaviour : Component
{
    // Runs at once up to the first yield; the rest runs on game time.
    public void StartCoroutine(IEnumerator routine)
    {
        var coroutine = new Engine.Coroutine { owner = this, routine = routine };
        if (coroutine.Step())
        {
            Engine.coroutines.Add(coroutine);
        }
    }
}

public class WaitForSeconds(float seconds)
{
    internal readonly float seconds = seconds;
}

// Keeps its pose relative to its parent; position and rotation are world values.
public class Transform : Component
{
    internal Vector3 localPosition;
    internal Quaternion localRotation = Quaternion.identity;
    internal readonly List<Transform> children = new();
    Transform parentTransform;

    public Transform parent
    {
        get => parentTransform;
        set
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value.Normalized() : parent.rotation.Inverse() * value.Normalized();
    }

    public Vector3 up => rotation * new Vector3(0, 1, 0);

    public void Translate(Vector3 translation)
    {
        position = position + rotation * translation;
    }

    public void Rotate(Vector3 eulers)
    {
        rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    public void Rotate(float x, float y, float z)
    {
        Rotate(new Vector3(x, y, z));
    }
}

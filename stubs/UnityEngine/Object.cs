// A plain stand-in for Unity's engine API: objects, components, transforms and behaviours.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
        GameObject copy = source.Clone(null);
        copy.name = source.name + "(Clone)";
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        Engine.Place(copy, true);
        return (T)(original is GameObject ? copy : (Object)copy.transform);
    }

    public static void Destroy(Object obj, float t = 0f)
    {
        // A Component passed in is ignored here, while Unity destroys it.
        if (obj is GameObject gameObject)
        {
            Engine.Destroy(gameObject, t);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    internal Component Copy(GameObject owner)
    {
        // Fields are copied shallowly: references into the copied tree still point at the
        // original, where Unity's Instantiate points them at the copy.
        Component copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

public class MonoBehaviour : Component
{
    public void Invoke(string methodName, float time) => Engine.Run(this, Delay(methodName, time), true);

    public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));

    public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

    public void StopAllCoroutines() => Engine.Stop(this);

    private IEnumerator Delay(string methodName, float time)
    {
        yield return new WaitForSeconds(time);
        Engine.Call(this, methodName);
    }
}

public class Transform : Component, IEnumerable
{
    public Quaternion rotation = Quaternion.identity;
    internal List<Transform> children = new List<Transform>();
    private Vector3 localPosition;

    public Transform parent { get; internal set; }

    public Vector3 position
    {
        // Parent rotation is ignored here, unlike Unity.
        get { return parent == null ? localPosition : parent.position + localPosition; }
        set { localPosition = parent == null ? value : value - parent.position; }
    }

    // Turns the object about z so that its up axis points along the value.
    public Vector3 up
    {
        set { rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg - 90f); }
    }

    public void SetParent(Transform newParent)
    {
        // The local offset is kept, so the world position shifts, where Unity keeps it; the old
        // parent also keeps this child listed.
        parent = newParent;
        newParent.children.Add(this);
    }

    public IEnumerator GetEnumerator() => children.GetEnumerator();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    internal List<Component> components = new List<Component>();
    internal bool inScene;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.Place(this, true);
    }

    public Transform transform { get; private set; }

    public bool activeSelf { get; private set; } = true;

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public T[] GetComponentsInChildren<T>() where T : Component
    {
        return components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
    }

    // The newest active match, so that a script finds what it has just spawned.
    public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).LastOrDefault();

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        return Engine.scene.Where(found => found.tag == tag && found.activeSelf).ToArray();
    }

    internal GameObject Clone(Transform parent)
    {
        GameObject copy = (GameObject)MemberwiseClone();
        copy.components = components.Select(component => component.Copy(copy)).ToList();
        copy.transform = copy.GetComponent<Transform>();
        copy.transform.children = new List<Transform>();
        copy.transform.parent = parent;
        parent?.children.Add(copy.transform);
        foreach (Transform child in transform.children)
        {
            child.gameObject.Clone(copy.transform);
        }
        return copy;
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of copies of one prefab, handed out as their T component. A free copy is an inactive one;
/// when none is free a new copy is made.
/// </summary>
public class GenericPool<T> where T : Component
{
    private readonly GameObject _prefab;
    private readonly List<T> _objects = new List<T>();

    public GenericPool(GameObject prefab) : this(prefab, 0)
    {
    }

    public GenericPool(GameObject prefab, uint preload)
    {
        _prefab = prefab;
        for (uint i = 0; i < preload; i++)
        {
            CreateObject().gameObject.SetActive(false);
        }
    }

    private T CreateObject()
    {
        var obj = Object.Instantiate(_prefab).GetComponent<T>();
        _objects.Add(obj);
        return obj;
    }

    public T GetObjectFromPool()
    {
        var obj = _objects.Find(a => !a.gameObject.activeSelf);
        if (obj == null)
            obj = CreateObject();

        obj.gameObject.SetActive(true);
        return obj;
    }

    public void ReleaseObject(T obj)
    {
        obj.gameObject.SetActive(false);
    }

    public void ReleaseAllObjects()
    {
        _objects.ForEach(ReleaseObject);
    }

    public List<T> GetAllActiveObjects()
    {
        return _objects.FindAll(a => a.gameObject.activeSelf);
    }

    /// <summary>
    /// Null when no copy is active.
    /// </summary>
    public T GetFirstActiveObject()
    {
        return _objects.Find(a => a.gameObject.activeSelf);
    }

    public bool IsObjectExistInPool(T obj)
    {
        return _objects.Contains(obj);
    }
}

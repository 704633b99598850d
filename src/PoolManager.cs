/*
 * Keeps GameObjects for reuse in named first-in, first-out pools. A caller creates a pool through
 * PoolManager, fills it with Init, then takes objects with Get and returns them with Restore. The
 * get and release callbacks take no arguments, so they cannot see which object moved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Deriving from UnityEngine.Object lets Init call Instantiate directly.
/// </summary>
public class ObjectPool : UnityEngine.Object
{
    Queue<GameObject> objectQueue;
    private int countNumber;
    private Action onGet;
    private Action onRelease;

    /// <param name="action_Get">对象从池子里获取时，调用该方法</param>
    /// <param name="action_Release">对象放回池子里，调用该方法</param>
    public ObjectPool(Action action_Get, Action action_Release)
    {
        objectQueue = new Queue<GameObject>();
        onGet = action_Get;
        onRelease = action_Release;
    }

    public void Init(GameObject item, Transform parent,int startCount)
    {
        for(int i = 0; i < startCount; i++)
        {
            objectQueue.Enqueue(Instantiate(item, parent));
        }
    }

    public GameObject Get()
    {
        GameObject currentObj;
        // Queue容器中没有对象，则创建对象放入容器
        if (objectQueue.Count == 0)
        {
            currentObj = new GameObject();
            objectQueue.Enqueue(currentObj);
            countNumber++;
        }

        // Queue容器中去出队头对象
        currentObj = objectQueue.Dequeue();

        if (onGet != null)
        {
            onGet();
        }
        return currentObj;
    }

    /// <summary>
    /// Nothing stops the same object from being queued twice if it is restored twice.
    /// </summary>
    public void Restore(GameObject item)
    {
        if (onRelease != null)
        {
            onRelease();
        }
        // Queue容器中放入对象
        objectQueue.Enqueue(item);
    }

    /// <summary>
    /// Returns the live queue, so changes made through it change the pool.
    /// </summary>
    public Queue<GameObject> ReturnObjectQueue()
    {
        return objectQueue;
    }
}
public class PoolManager
{
    
    private Dictionary<string,ObjectPool> basePool;
    /// <summary>
    /// Set by each new PoolManager, so the latest one wins.
    /// </summary>
    public static PoolManager instance = null;
    public PoolManager()
    {
        instance = this;
        basePool = new Dictionary<string, ObjectPool>();
    }

    /// <summary>
    /// A name already in use makes Dictionary.Add throw.
    /// </summary>
    public void CreatePool(string poolName,Action on_get = null, Action on_Restore = null)
    {
       ObjectPool objectPool = new ObjectPool(on_get,on_Restore);
       basePool.Add(poolName, objectPool);
    }
    public ObjectPool GetPool(string poolName)
    {
        return basePool[poolName];
    }
    /// <summary>
    /// Forgets the pool but does not destroy its objects.
    /// </summary>
    public void RemovePool(string poolName)
    {
        basePool.Remove(poolName);
    }
}

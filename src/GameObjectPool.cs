/*
 * A lazily created plain-class pool. SpawnImmediately reuses the most recently freed copy for a
 * Resources path, or instantiates a new one and records its path. Despawn deactivates a copy and
 * puts it on its path's free list, and DespawnAll does that for every copy the pool made.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps inactive copies of Resources prefabs by path for reuse.
/// </summary>
public class GameObjectPool
{
    private static GameObjectPool instance;

    public static GameObjectPool Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new GameObjectPool();
            }
            return instance;
        }
    }

    /// <summary>
    /// The path of every copy this pool made.
    /// </summary>
    private Dictionary<Transform, string> paths = new Dictionary<Transform, string>();

    private Dictionary<string, List<Transform>> free = new Dictionary<string, List<Transform>>();

    /// <summary>
    /// The copy comes back inactive; the caller activates it.
    /// </summary>
    public Transform SpawnImmediately(string path)
    {
        List<Transform> list;
        if(free.TryGetValue(path, out list) && list.Count > 0)
        {
            Transform pooled = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            return pooled;
        }
        Transform copy = Object.Instantiate(Resources.Load<GameObject>(path)).transform;
        copy.gameObject.SetActive(false);
        paths.Add(copy, path);
        return copy;
    }

    public void Despawn(Transform trans)
    {
        trans.gameObject.SetActive(false);
        string path;
        // A transform that this pool did not make is only deactivated and is never pooled.
        if(!paths.TryGetValue(trans, out path))
            return;
        List<Transform> list;
        if(!free.TryGetValue(path, out list))
        {
            list = new List<Transform>();
            free.Add(path, list);
        }
        // Guards against repeated despawns, such as a bullet despawned at the bound and again by
        // DespawnAll in Clear. A second entry would hand the same copy to two spawns.
        if(!list.Contains(trans))
            list.Add(trans);
    }

    public void DespawnAll()
    {
        // Despawn changes only free and never paths, so enumerating paths here stays valid.
        foreach(var trans in paths.Keys)
        {
            Despawn(trans);
        }
    }
}

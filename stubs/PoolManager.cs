// Stand-in replacement of PoolManager (PoolManager, SpawnPool): named pools of reusable prefab instances.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
    /// <summary>Every SpawnPool that has woken, by its pool name.</summary>
    public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();

    static PoolManager() { Host.SceneCleared += () => Pools.Clear(); }
}

/// <summary>
/// The host sets poolName and fills prefabList, then activates the object; Awake registers the pool.
/// </summary>
public class SpawnPool : MonoBehaviour
{
    public string poolName;
    public List<Transform> prefabList = new List<Transform>();

    private readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
    private readonly List<Transform> despawned = new List<Transform>();

    /// <summary>The prefabs of prefabList by name, e.g. prefabs["Coin"].</summary>
    public Dictionary<string, Transform> prefabs
    {
        get
        {
            var byName = new Dictionary<string, Transform>();
            foreach (Transform prefab in prefabList)
            {
                if (prefab != null)
                    byName[prefab.name] = prefab;
            }
            return byName;
        }
    }

    private void Awake()
    {
        if (string.IsNullOrEmpty(poolName))
            poolName = gameObject.name;
        PoolManager.Pools[poolName] = this;
    }

    /// <summary>Reuses a despawned instance of prefab, or clones it; places and activates it.</summary>
    public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
    {
        Transform instance = null;
        for (int i = 0; i < despawned.Count; i++)
        {
            Transform t = despawned[i];
            if (t == null)
            {
                despawned.RemoveAt(i--);
                continue;
            }
            if (prefabOf[t] == prefab)
            {
                instance = t;
                despawned.RemoveAt(i);
                break;
            }
        }
        if (instance == null)
        {
            instance = Instantiate(prefab, pos, rot);
            prefabOf[instance] = prefab;
        }
        instance.position = pos;
        instance.rotation = rot;
        instance.gameObject.SetActive(true);
        return instance;
    }

    /// <summary>Deactivates an instance of this pool, for reuse by Spawn.</summary>
    public void Despawn(Transform instance)
    {
        if (instance == null || !prefabOf.ContainsKey(instance))
        {
            Debug.LogError("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " is not an instance of this pool");
            return;
        }
        if (despawned.Contains(instance))
            return;
        instance.gameObject.SetActive(false);
        despawned.Add(instance);
    }

    /// <summary>Despawns the instance after that many seconds of scaled time.</summary>
    public void Despawn(Transform instance, float seconds)
    {
        StartCoroutine(DespawnLater(instance, seconds));
    }

    private IEnumerator DespawnLater(Transform instance, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        if (instance != null)
            Despawn(instance);
    }
}

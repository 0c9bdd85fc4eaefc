using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run's pools of spawned objects: an object of a kind and id (the prefab "Spawn/&lt;kind&gt;_&lt;id&gt;", such as
/// "Spawn/小怪_3") or of a given prefab is taken from its pool, or made under this object when the pool is empty, and
/// comes inactive for the caller to place and show (shown at once when taken as the level editor places it); put back,
/// it is hidden and waits for its next use.
/// </summary>
public class SpawnManager : MonoBehaviour
{
    public static SpawnManager Instance;

    // The folder of the notes a music skill lays.
    public Transform musicItem;

    const string c_folder = "Spawn/";

    readonly Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();
    readonly Dictionary<GameObject, string> poolOf = new Dictionary<GameObject, string>();

    void Awake()
    {
        Instance = this;
        musicItem = new GameObject("MusicItem").transform;
        musicItem.parent = transform;
    }

    public GameObject GetSpawnObject(SpawnType type, int id)
    {
        string path = c_folder + type + "_" + id;
        return Get(path, null);
    }

    public GameObject GetSpawnObjectInEdit(SpawnType type, int id)
    {
        GameObject go = GetSpawnObject(type, id);
        go.SetActive(true);
        return go;
    }

    public GameObject GetSpawnObjectByPrefab(GameObject prefab, bool isActive)
    {
        GameObject go = Get(prefab.name, prefab);
        go.SetActive(isActive);
        return go;
    }

    // An object made elsewhere from a prefab (a skill's bullet) joins its prefab's pool.
    public void PutbackSpawnObject(GameObject go)
    {
        go.SetActive(false);
        string key;
        if (!poolOf.TryGetValue(go, out key))
            poolOf[go] = key = go.name.Replace("(Clone)", "");
        Pool(key).Add(go);
    }

    GameObject Get(string key, GameObject prefab)
    {
        List<GameObject> pool = Pool(key);
        if (pool.Count > 0)
        {
            GameObject free = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
            return free;
        }
        GameObject go = Instantiate(prefab ?? Resources.Load<GameObject>(key), transform);
        go.SetActive(false);
        poolOf[go] = key;
        return go;
    }

    List<GameObject> Pool(string key)
    {
        List<GameObject> pool;
        if (!pools.TryGetValue(key, out pool))
            pools[key] = pool = new List<GameObject>();
        return pool;
    }
}

// Stand-in for Pooling System (PoolingSystem, PoolingSystemExtensions): InstantiateAPS reuses a
// pooled copy of the named prefab or makes one; DestroyAPS puts it back.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Reuses an inactive copy made for the named prefab, else instantiates one (null for an unknown
/// name); DestroyAPS deactivates this pool's copies and destroys anything else.
/// </summary>
public class PoolingSystem : MonoBehaviour
{
    public List<GameObject> prefabs = new List<GameObject>();
    readonly Dictionary<GameObject, string> made = new Dictionary<GameObject, string>();

    public static PoolingSystem Instance => FindObjectOfType<PoolingSystem>();

    public GameObject InstantiateAPS(string name, Vector3 position, Quaternion rotation, GameObject parent)
    {
        GameObject copy = made.Keys.FirstOrDefault(g => g != null && !g.activeSelf && made[g] == name);
        if (copy == null)
        {
            GameObject prefab = prefabs.FirstOrDefault(p => p.name == name);
            if (prefab == null) return null;
            copy = Instantiate(prefab);
            made[copy] = name;
        }
        copy.transform.SetParent(parent == null ? null : parent.transform);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.SetActive(true);
        return copy;
    }

    internal bool Pooled(GameObject g) => made.ContainsKey(g);
}

public static class PoolingSystemExtensions
{
    public static void DestroyAPS(this GameObject g)
    {
        PoolingSystem pool = PoolingSystem.Instance;
        if (pool != null && pool.Pooled(g)) g.SetActive(false);
        else Object.Destroy(g);
    }
}

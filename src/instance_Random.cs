using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts one random prefab of its list under itself.
/// </summary>
public class instance_Random : MonoBehaviour
{
    public List<GameObject> list = new List<GameObject>();

    void Start()
    {
        GameObject obj = Instantiate(list[Random.Range(0, list.Count)], transform);
        obj.transform.localPosition = Vector3.zero;
    }
}

using UnityEngine;

/// <summary>
/// Follows its target with an offset, never below min.
/// </summary>
public class follow : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;
    public Vector3 min = new Vector3(float.MinValue, float.MinValue, float.MinValue);

    void LateUpdate()
    {
        transform.position = Vector3.Max(target.position + offset, min);
    }
}

using UnityEngine;

/// <summary>
/// Puts the object back where it stood at the start.
/// </summary>
public class Fast_Replace : MonoBehaviour
{
    Vector3 start_pos;
    Quaternion start_rot;

    void Start()
    {
        start_pos = transform.position;
        start_rot = transform.rotation;
    }

    public void Replace()
    {
        transform.position = start_pos;
        transform.rotation = start_rot;
    }
}

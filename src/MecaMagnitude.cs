/*
 * Each frame, gives the child Animator's "magnitude" the distance moved since the previous frame
 * divided by the frame's time.
 */
using UnityEngine;

/// <summary>
/// Sets "magnitude" to the object's speed.
/// </summary>
public class MecaMagnitude : MonoBehaviour
{
    Animator meca;
    Vector3 last;

    void Start()
    {
        meca = GetComponentInChildren<Animator>();
        last = transform.position;
    }

    void Update()
    {
        // For example, moving 0.1 in 0.02 s gives 5.
        meca.SetFloat("magnitude", (transform.position - last).magnitude / Time.deltaTime);
        last = transform.position;
    }
}

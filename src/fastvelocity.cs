/*
 * Moves and spins this object by set per-second amounts each physics step, and drives a
 * Rigidbody's velocity when one is present. With ignoreTimescale, the step length comes from real
 * time, so motion continues when the time scale changes. When grow is set, Start runs a timed
 * schedule that steps up the downward y speed and switches the follow component off around each
 * change. Meanwhile FixedUpdate keeps that component's min.x equal to this object's x.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fastvelocity : MonoBehaviour
{
    public Vector3 velocity;
    Rigidbody rig;
    public Vector3 value_transform;
    public Vector3 value_rotation;
    public Space space = Space.Self;
    public bool ignoreTimescale;
    private float m_LastRealTime;

    public bool grow;
    public follow mono;

    // Use this for initialization
    IEnumerator Start()
    {
        
        m_LastRealTime = Time.realtimeSinceStartup;
        rig = GetComponent<Rigidbody>();
        if (grow)
        {
            // Schedule in seconds from start: y speed 0 until 12, then -4.5, then -5.5 at 27, -6.5
            // at 40, -7.5 at 53 and -8.5 at 76. The follow component is off for 5 s after the
            // first change and 3 s after each of the next three, and it stays off after the last.
            value_transform.y =  0  ;
            yield return new WaitForSeconds(2);

            //STOP
            yield return new WaitForSeconds(10);
            mono.enabled = false;
            value_transform.y = -4.5f;
            yield return new WaitForSeconds(5);
            mono.enabled = true;
            //STOP
            yield return new WaitForSeconds(10);
            mono.enabled = false;
            value_transform.y = -5.5f;
            yield return new WaitForSeconds(3);
            mono.enabled = true;
            //STOP
            yield return new WaitForSeconds(10);
            mono.enabled = false;
            value_transform.y = -6.5f;
            yield return new WaitForSeconds(3);
            mono.enabled = true;
            //STOP            
            yield return new WaitForSeconds(10);
            mono.enabled = false;
            value_transform.y = -7.5f;
            yield return new WaitForSeconds(3);
            mono.enabled = true;
            //STOP
            yield return new WaitForSeconds(20);
            mono.enabled = false;
            value_transform.y = -8.5f;
            yield return new WaitForSeconds(20);
        }

        yield return new WaitForSeconds(2);



    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step length.
        float deltaTime = Time.deltaTime;
        if (ignoreTimescale)
        {
            // This is the real time since the previous step; on the first step it is measured from
            // the value stored in Start.
            deltaTime = (Time.realtimeSinceStartup - m_LastRealTime);
            m_LastRealTime = Time.realtimeSinceStartup;
        }

        transform.Translate(value_transform * deltaTime, space);
        transform.Rotate(value_rotation * deltaTime, space);
        if (rig != null)
        {
            // The field is scaled by the step length, so velocity (0,0,50) with a 0.02 step makes
            // the body move at 1 unit per second.
            rig.velocity = velocity * deltaTime;
        }
        if (grow)
        {
            mono.min.x = transform.position.x;
        }
    }

    public void OnColliderEnter(Collision other)
    {
    }
}

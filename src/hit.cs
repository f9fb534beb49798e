/*
 * Reacts to the player. A trigger contact breaks the object into its child rigid bodies. A
 * collision contact adds 150 points to the shared score and plays a click sound. Other tags are
 * tested but do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class hit : MonoBehaviour {
    public float Life = 5f;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    IEnumerator after(){
        yield return new WaitForSeconds (5);
    }
    void OnTriggerEnter(Collider Other)
    {
        if (Other.gameObject.tag == "Player")
        {
            // Removing the root body and sphere collider lets the children fall on their own.
            // Destroy is deferred to the end of the frame, so the loop below still finds and
            // changes the root body.
            Destroy(gameObject.GetComponent<Rigidbody>());
            Destroy(gameObject.GetComponent<SphereCollider>());
            Rigidbody[] rbs = gameObject.GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody rb in rbs) {
                rb.useGravity = true;
                rb.isKinematic = false;
            }
        }

        if (Other.gameObject.tag == "Finish")
        {
        
        }
        if (Other.gameObject.tag == "MainCamera")
        {
            
        }
        
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            easy.me.score += 150;
            Sonman.me.oneshot(sonone.click);
        }

        if (collision.gameObject.tag == "Finish")
        {
        }
        if (collision.gameObject.tag == "MainCamera")
        {
        }
    }
}

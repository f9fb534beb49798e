using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Reactive : MonoBehaviour {
    public float reac=1.5f;

	// Use this for initialization
	IEnumerator Start () {

        // Hides the object for reac seconds on spawn, then shows it again. The hidden object's
        // coroutines stop, so an Invoke, which goes on, shows it.
        gameObject.SetActive(false);
        Invoke("show", reac);
        yield break;
    }

	void show () {
		gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

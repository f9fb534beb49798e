using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Reactive : MonoBehaviour {
    public float reac=1.5f;

	// Use this for initialization
	IEnumerator Start () {

        // Hides the object for reac seconds on spawn, then shows it again.
        gameObject.SetActive(false);
        yield return new WaitForSeconds(reac);
        gameObject.SetActive(true);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}

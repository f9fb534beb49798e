using UnityEngine;

public class Txt : MonoBehaviour {

    public TextMesh txt;
    public int Dmg;
	// Use this for initialization
	void Start () {
        // Dmg must already be set here; create_text assigns it right after Instantiate, before
        // Start runs.
        txt.text = Dmg.ToString();
        Destroy(this.gameObject, 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

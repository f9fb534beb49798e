using UnityEngine;

public class materialemision : MonoBehaviour {
    public Material mat;
    // Use this for initialization
    void Start () {
        // Reading .material makes a per-renderer copy, so only this object glows.
        mat = GetComponent<MeshRenderer>().material;
    }
	
	// Update is called once per frame
	void Update () {
        // The brightness ping-pongs between 0 and 1 each second, converted to gamma space.
        Color finalColor = Color.yellow * Mathf.LinearToGammaSpace(Mathf.PingPong(Time.time, 1.0f));

        mat.SetColor("_EmissionColor", finalColor);
	}
}

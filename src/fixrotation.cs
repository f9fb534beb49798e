using UnityEngine;

public class fixrotation : MonoBehaviour
{
    public Transform Target;
    public bool bot;
    public float speed = 15f;

    // Use this for initialization
    void Start() { }

    public void OnEnable()
    {
        // Each time it is enabled, the object takes a new random orientation.
        transform.rotation = Random.rotation;
    }

    // Update is called once per frame
    void Update()
    {
    }
}

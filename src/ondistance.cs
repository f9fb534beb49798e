using UnityEngine;

public class ondistance : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
       float dis = Vector3.Distance(transform.position, easy.me.player.transform.position);
        // Checked every frame: the object destroys itself once it is more than 25 units from
        // easy.me.player.
        if(dis > 25)
        {
            Debug.Log("We Lost Lionne");
            Destroy(gameObject);
        }
    }
}

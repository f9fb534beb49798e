/*
 * Handles an egg that adds itself to a count in evo.me on Start and, when drop is called, hatches
 * into a level 1 creature of type iam. drop lowers the count, rolls for loot and plays a sound. It
 * then clears the tag and plays the hatch animation, and the object is destroyed one second later.
 */
using UnityEngine;

public class oeuf : MonoBehaviour
{
    public Animation anime;
    public int iam;

    public bool create;
    public Vector3 fix_rot, fix_scale;

    // Use this for initialization
    void Start()
    {
        evo.me.count_oeuf++;
        anime = this.gameObject.GetComponentInChildren<Animation>();
        this.transform.eulerAngles = fix_rot;
        this.transform.localScale = fix_scale;
        // A random size from 1 to 2 times fix_scale.
        float rand = Random.Range(1f, 2f);
        this.transform.localScale = fix_scale * rand;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void drop()
    {
        Debug.Log("drop oeuf");
        evo.me.count_oeuf--;
        evo.me.create_dino(iam, 1, this.transform.position);
        evo.me.chance_loot(transform.position);
        evo.me.play_sound();
        // Once untagged, the egg is no longer found by tag lookups during its last second.
        this.gameObject.tag = "Untagged";
        anime.Play("hatch");

        Destroy(this.gameObject, 1f);
    }

}

/*
 * A worker shuttles between a resource point and the town by setting its cible target, using
 * Animator layer weights 1 and 2 to mark that it carries wood or gold. Start sends it to gold when
 * money is at least wood, otherwise to wood. Touching a resource raises the matching layer and
 * sends it to town; touching the town credits 10 of the carried resource, clears both layers and
 * sends it back to the last resource.
 */
using UnityEngine;

public class paysan : MonoBehaviour {

    public Animator meca;
    public cible cib;

    public GameObject town, gold,wood,last;

    // Use this for initialization
    void Start () {
        meca = gameObject.GetComponent<Animator>();
        cib = gameObject.GetComponent<cible>();
        
        if (GameManager.me.money>= GameManager.me.wood)
        {
            cib.Target = gold;
        }
        else
        {
            cib.Target = wood;
        }
        last = cib.Target;

    }
	
    public void active()
    {

    }
    public void Destactive()
    {

    }
	// Update is called once per frame
	void Update () {
		
	}

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == town)
        {
            // The weight must be exactly 1, which only the resource branches below set.
            if (meca.GetLayerWeight(1) == 1)
            {
                GameManager.me.wood += 10;
            }
            if (meca.GetLayerWeight(2) == 1)
            {
                GameManager.me.money += 10;
            }

            meca.SetLayerWeight(1, 0);
            meca.SetLayerWeight(2, 0);
            // last holds the most recent resource, so the worker keeps farming the same one.
            cib.Target = last;
        }
        if (other.gameObject == gold)
        {
            meca.SetLayerWeight(1, 0);
            meca.SetLayerWeight(2, 1);
            cib.Target = town;
            last = gold;
        }
        if (other.gameObject == wood)
        {
            meca.SetLayerWeight(1, 1);
            meca.SetLayerWeight(2, 0);
            cib.Target = town;
            last = wood;
        }
    }
}

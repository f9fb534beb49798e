/*
 * Eases value toward 1 while the Animator's base layer is in the state named atk, and toward 0
 * otherwise, at 3 units per second, so a full change takes about a third of a second.
 */
using UnityEngine;

public class mecaenable : MonoBehaviour {
    public MonoBehaviour mono;
    public Animator meca;
    public string str;
    public float value;
	// Use this for initialization
	void Start () {
        meca = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        int state = meca.GetCurrentAnimatorStateInfo(0).shortNameHash;

        if (state == Animator.StringToHash("atk"))
        {
            value = Mathf.MoveTowards(value, 1, Time.deltaTime*3);
            return;
            }else{
                value = Mathf.MoveTowards(value, 0, Time.deltaTime * 3);
                }


    }
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class interfac : MonoBehaviour {

    [System.Serializable]
    public class Option
    {
        public Button bb;
        public Image img;
        public Text txt_money;
    }
    [SerializeField]
    public List<Option> op;

    public work wow;

    public GameObject old_target;


    // Use this for initialization
    void Start () {

    }

    public void Change_target()
    {
        Debug.Log("change_interface");
        for (int i = 0; i < op.Count; i++)
        {
            // ii is a copy of i per loop, so each closure keeps its own index instead of the final
            // i.
            wow = old_target.GetComponentInChildren<work>();

            // Old listeners are cleared first so a button never fires actions for a previous
            // target. Buttons beyond the target's option count keep only their old sprite.
            op[i].bb.onClick.RemoveAllListeners();
            if (wow.op.Count > i ) {
                int ii = i;
                Debug.Log(i + " do " + wow.op[ii].invo.ToString());
                op[ii].img.sprite = wow.op[ii].img;
                op[ii].bb.onClick.AddListener(() => { Debug.Log(ii); });
                op[ii].bb.onClick.AddListener(() => { wow.setdo(ii); });
                // The method named by the option is invoked on the target by name through Invoke.
                op[ii].bb.onClick.AddListener(() => { wow.Invoke(wow.op[ii].invo.ToString(), 0); });
            }

        }
    }
    // Update is called once per frame
    void Update () {
        if (easy.me.iam != null )
        {
            // The buttons are rebuilt only when the selected object changes, not every frame.
            if (easy.me.iam != old_target )
            {
                old_target = easy.me.iam;
                Change_target();
            }
        }
        else {
            old_target = null; }
	}
}

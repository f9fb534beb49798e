/*
 * After a 0.02 s wait, hands its slider and root object to the ChangeLook singleton, runs its
 * check, and wires the two buttons to destroy_mask and change_mat; onetime limits this to a single
 * pass.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class fast_button : MonoBehaviour
{
    public Button buymask;
    public Button buycolor;
    public Slider slid;
    public GameObject root;
    public bool onetime;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.02f);
        if (onetime == false)
        {
            onetime = true;
            ChangeLook.me.slide = slid;
            ChangeLook.me.Root = root;
            ChangeLook.me.check();

            buymask.onClick.AddListener(delegate ()
            {
                ChangeLook.me.destroy_mask();
            });

            buycolor.onClick.AddListener(delegate ()
            {
                ChangeLook.me.change_mat();
            });
        }
    }
    void Update()
    {

    }
}

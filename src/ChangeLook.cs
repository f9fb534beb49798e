/*
 * Puts the next material of the list on every renderer under Root, wrapping around at the end,
 * then sets the slider to show the index. destroy_mask removes Root's child named mask.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dresses Root in the next of its materials and shows the choice on the slider.
/// </summary>
public class ChangeLook : MonoBehaviour
{
    public static ChangeLook me;
    public Slider slide;
    public GameObject Root;
    public List<Material> mat = new List<Material>();
    public int inmat;

    void Awake()
    {
        me = this;
    }

    public void change_mat()
    {
        // With three materials, inmat goes 0, 1, 2, 0.
        inmat = (inmat + 1) % mat.Count;
        foreach (Renderer r in Root.GetComponentsInChildren<Renderer>())
        {
            r.material = mat[inmat];
        }
        check();
    }

    public void destroy_mask()
    {
        Transform mask = Root.transform.Find("mask");
        if (mask != null)
        {
            Destroy(mask.gameObject);
        }
    }

    public void check()
    {
        // The slider's range from 0 to Count - 1 matches the range of the index, so its value is
        // inmat itself.
        slide.maxValue = mat.Count - 1;
        slide.value = inmat;
        Debug.Log("look " + mat[inmat].name);
    }
}

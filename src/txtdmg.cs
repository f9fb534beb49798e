using UnityEngine;

/// <summary>
/// A damage number: shows st, marked when critical, gone after a second.
/// </summary>
public class txtdmg : MonoBehaviour
{
    public string st;
    public bool iscritique;

    void Start()
    {
        TextMesh txt = GetComponent<TextMesh>();
        txt.text = st;
        if (iscritique)
        {
            txt.text = st + "!";
            txt.color = new Color(1, 0, 0);
        }
        Destroy(gameObject, 1);
    }
}

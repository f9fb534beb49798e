using UnityEngine;

/// <summary>
/// Shows its first n children and hides the rest.
/// </summary>
public class GroupUi : MonoBehaviour
{
    public void change(int n)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i < n);
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps its panel over the object's screen point.
/// </summary>
public class WorldPositionUI : MonoBehaviour
{
    public GameObject worldObject;
    public Vector3 offset;
    public Text txt_star, txt_life, txt_def;

    void LateUpdate()
    {
        if (worldObject == null)
        {
            return;
        }
        transform.position = Camera.main.WorldToScreenPoint(worldObject.transform.position + offset);
    }
}

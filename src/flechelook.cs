using System.Linq;
using UnityEngine;

public class flechelook : MonoBehaviour
{
    public RectTransform rec;
    public UnityEngine.UI.Image img;
    public string na;
    public bool look_all;
    public bool check_boss;
    // Use this for initialization

# region bin
    void Start()
    {
        rec = gameObject.GetComponent<RectTransform>();
        img = gameObject.GetComponent<UnityEngine.UI.Image>();
        // This polls every 0.5 s rather than each frame, because it searches all objects tagged
        // Finish.
        if (look_all) { InvokeRepeating("check", 0.5f, 0.5f); }
    }
    void check()
    {
        if (easy.me.iam == null) return;
        easy.me.objend = easy.me.proche(GameObject.FindGameObjectsWithTag("Finish").ToList(), easy.me.iam.transform.position);
        if (easy.me.objend != null) na = easy.me.objend.name;

    }

    void LateUpdate()
    {
        if (easy.me.objend && easy.me.iam != null)
        {
            // Get the vector 
            var direction = easy.me.objend.transform.position;



            Vector3 angles = rec.eulerAngles;
            // convert the " global " vector3 position to 'local' and use it in Atan2 to update the rotation of the arrow
            var displacement = Camera.main.gameObject.transform.InverseTransformPoint(direction);
            // Calculate the Rotation
            float angle = Mathf.Atan2(displacement.x, displacement.z) * Mathf.Rad2Deg;
            angles.z = -angle;
            rec.eulerAngles = angles;
            // The arrow is hidden whenever there is no target or no player.
            img.enabled = true;
        }
        else
        {
            img.enabled = false;
        }
    }
    #endregion
}

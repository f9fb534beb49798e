/*
 * Turns this object in LateUpdate, after movement has run, either easing it toward the facing
 * direction of a target or pointing it at the target's position on the horizontal plane. Start
 * picks the target: the main camera or easy.me.iam.
 */
using UnityEngine;

public class fastlook : MonoBehaviour
{
    public bool use_cam;
    public Transform player;
    public float Speed;
    public bool iny;

    public Vector3 offset, last;
    // Use this for initialization
    void Start()
    {
        if (use_cam)
        {
            player = Camera.main.transform;
        }
        else
        {
            player = easy.me.iam.transform;

        }

    }

    void LateUpdate()
    {
        if (!iny)
        {
            // The Lerp factor Speed × deltaTime eases toward the target's forward direction rather
            // than toward the target itself.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(player.forward), Time.deltaTime * Speed);
        }
        else
        {
            // Using this object's own height keeps the look level, so it turns only about the
            // vertical axis.
            Vector3 pos = new Vector3(player.position.x, transform.position.y, player.position.z);
            transform.LookAt(pos); last = pos;
        }
    }
}

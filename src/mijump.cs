/*
 * Jumps a CharacterController character by tweening a helper transform along a DOTween jump arc
 * while inair pulls the controller toward it each frame. Try_Jump picks the landing point, starts
 * the tween and schedules after at durer to end the air phase. While send_dmg is on, the first
 * controller hit on a "GameController" object with info deals 1 damage. With bt_easy, the jump
 * button starts a 5-unit forward jump from the ground.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;

public class mijump : MonoBehaviour
{
    public bool bt_easy;
    public Vector3 move_to;
    public float durer;
    public bool destroy;
    public Animator meca;
    public CharacterController car;
    Transform helper;
    public Transform transform_pos;
    public Ease eas;
    public Tagg tag;

    public float last_time;

    IEnumerator Start()
    {
        // The helper carries the DOTween path. The character itself is not tweened, so the
        // CharacterController still resolves collisions.
        helper = new GameObject().transform;
        meca = gameObject.GetComponentInChildren<Animator>();
        if (gameObject.GetComponentInChildren<CharacterController>() != null) {
            car = gameObject.GetComponentInChildren<CharacterController>();
        }
        yield return new WaitForSeconds(durer);
    }
    public bool inair;
    public bool send_dmg;
    public float magnitude_y;
    public float hauteur = 5;
    public float speed = 5;
    /// <summary>
    /// Needs Start to have created helper and found meca. A tag other than NONE replaces move_to
    /// with the nearest object carrying that tag name; otherwise the caller's move_to is used.
    /// </summary>
    public void Try_Jump()
    {
        Debug.Log("Send_Jump");
        if (tag != Tagg.NONE)
        {
            List<GameObject> targets = GameObject
                .FindGameObjectsWithTag(tag.ToString()).ToList();

            move_to = easy.me.proche(targets, transform_pos.position).transform.position;
        }

        meca.SetBool("jump", true);
        helper.transform.position = transform.position;
        helper.transform.rotation = transform.rotation;



        DOTween.Init();
        Sequence mySequence = DOTween.Sequence();
        mySequence.SetEase<Sequence>(eas);
        mySequence.Append(helper.DOJump(move_to, hauteur, 1, durer, false));
        mySequence.SetLoops(0);
        mySequence.Play();
        Invoke("after", durer);
        inair = true;
        send_dmg = true;
        // last_time opens the 0.5 s window in which collisions cannot end the air phase.
        last_time = Time.time;

    }

    public void after()
    {
        inair = false;
        send_dmg = false;
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Contacts in the first 0.5 s, such as the ground at takeoff, leave inair set; later
        // contacts end it early. Damage is dealt once per jump, because send_dmg is cleared after
        // the first hit.
        if(Time.time > last_time + 0.5f)
        {
            inair = false;
        }

        if(send_dmg == false)
        {
            return;
        }
        if(hit.transform.tag == "GameController") {
            if (hit.collider.gameObject.GetComponent<info>() != null) {
                info inf = hit.collider.gameObject.GetComponent<info>();
                inf.Hit(1);
                send_dmg = false;

            }
        }
    }

    void Update()
    {
        #region
        if (inair)
        {

            // Each frame the controller moves by the gap to the helper times speed: a gap of (0.2,
            // 0.1, 0) with speed 5 moves it by (1, 0.5, 0).
            Vector3 dir_xz = (helper.transform.position - transform.position) * speed;
            car.Move(dir_xz);
            magnitude_y = Mathf.Lerp(magnitude_y, car.velocity.y, 0.01f);
        }

        #endregion

        #region Button_Easy
        if (bt_easy == true && inair == false)
        {
            bool bouton = ETCInput.GetButton("jump"); // si il y a une reference a jump 
            if (bouton == true)
            {
                move_to = transform.position + transform.forward * 5;
                Try_Jump();
            }

        }
        #endregion


    }
}

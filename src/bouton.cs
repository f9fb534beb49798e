/*
 * Menu button that reacts on press. It plays a click and forwards the action named by doo to
 * Menu.me in the way chosen by by: as a message carrying the object's name, as a message or
 * coroutine carrying that name parsed as an integer, or as a Boost call. Nothing is sent if
 * Menu.me is missing. ready follows whether the pointer is held down.
 */
#pragma warning disable

using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class bouton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    public enum Do
    {
        Golevel,
        Facebook,
        Tweeter,
        Gauche,
        Droite,
        Buy,
        Pooandplay,
        GolevelNumber,
        Buy_all,
        Boost,
        GoToThisLevel,
        ThisGame,
        BuyInapp
    }

    [SerializeField]
    public enum Make
    {
        stringg,
        intt,routine,boost
    }

    public Do doo;
    public Make by;
    public Menu.Boost_type Boost_type;
    public Menu.Money_type  Money_type;
    public bool ready;
    public float next_time;
    public int type;

    public bool routine;
    public string info;
    public int cost;
    public float t;

    private float ElapsedTime;
    public float FinishTime = 1f;

    private void Start()
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Debug.Log("OnPointerUp");

        ready = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("OnPointerDown");
        ready = true;
        if (Menu.me != null)
        {
            Sonman.me.sound_click();
            if (by == Make.stringg)
            {
                // The enum value's name is the method name; with DontRequireReceiver, a missing
                // method is silently skipped.
                Menu.me.gameObject.SendMessage(doo.ToString(), gameObject.name, SendMessageOptions.DontRequireReceiver);
            }

            if (by == Make.intt)
            {
                // The GameObject's name must be an integer here and in the routine mode, because
                // int.Parse throws on any other text.
                Menu.me.gameObject.SendMessage(doo.ToString(), int.Parse(gameObject.name),
                    SendMessageOptions.DontRequireReceiver);
            }

            if (by == Make.routine)
            {
                Menu.me.StartCoroutine(doo.ToString(), int.Parse(gameObject.name));
            }

            if (by == Make.boost)
            {
                Menu.me.Boost(Boost_type);
            }
        }
    }


    // Update is called once per frame
    private void Update()
    {
        // While the button is held, next_time is pushed 0.1 seconds ahead each time it expires.
        if (next_time <= Time.time)
        {
            if (ready)
            {
                next_time = Time.time + 0.1f;
            }
        }
    }
}

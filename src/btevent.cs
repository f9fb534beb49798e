/*
 * Cooldown button: a press, only while interactable, starts the coroutine named by doo on easy.me
 * unless doo is rien. It then fires onClick, plays its sound at the main camera and restarts the
 * cooldown. Update refills the image over FinishTime seconds and allows the next press only once
 * the fill is full.
 */
#pragma warning disable

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class btevent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Image img;
    public Button bt;
    public Sonnore son;
    public doEvent doo;
    public int action;
    public string trigger;
    public string str;
    public float t;

    private float ElapsedTime;
    public float FinishTime = 1f;

    public void OnPointerUp(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!bt.interactable)
        {
            return;
        }

        if (doo != doEvent.rien)
        {
            easy.me.StartCoroutine(doo.ToString(), 0);
        }

        Debug.Log("re" + doo);
        ElapsedTime = 0;
        bt.onClick.Invoke();

        Sonman.me.play_sound(son, Camera.main.transform.position);
    }

    // Use this for initialization
    private void Start()
    {
        img = gameObject.GetComponent<Image>();
        bt = gameObject.GetComponent<Button>();
    }


    // Update is called once per frame
    private void Update()
    {
        ElapsedTime += Time.deltaTime;
        // MoveTowards from 0 toward 1 caps the fill at 1. With FinishTime 1, it reads 0.5 after
        // half a second.
        t = Mathf.MoveTowards(0.0f, 1.0f, ElapsedTime / FinishTime);
        img.fillAmount = t;
        if (t == 1)
        {
            bt.interactable = true;
        }
        else
        {
            bt.interactable = false;
        }
    }
}

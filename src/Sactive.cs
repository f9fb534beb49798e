/*
 * Decides once, in Start, whether its GameObject stays active, based on the mode in atstart;
 * inupdate is not read here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.AI;
using DG.Tweening;
using System;
using UnityEngine.Events;
using Random = UnityEngine.Random;

public class Sactive : MonoBehaviour
{
    [System.Serializable]
    public enum Do
    {
        time,
        Distance,
        rand,
        isfinish,
        pow,
        life,
        nothing
    }
    public Do atstart;
    public Do inupdate;

    void Start()
    {
        InvokeRepeating("fake", 0.1f, 0.1f);
        // In time mode the object stays active only if Start runs within 2.5 s of the level
        // loading, so an object spawned at 3 s hides.
        if (atstart == Do.time)
        {
            if (Time.timeSinceLevelLoad > 2.5f)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
        else if (atstart == Do.Distance)
        {
            // Distance mode hides the object when local x is above -10: -5 hides, -12 stays.
            if (transform.localPosition.x > -10)
            {
                gameObject.SetActive(false);
            }
        }
        else if (atstart == Do.isfinish)
        {
            if (easy.me.isfinish == true)
            {
                gameObject.SetActive(false);
            }
        }
        else if (atstart == Do.pow)
        {
            if (GameManager.me.pow == 0)
            {
                gameObject.SetActive(false);
            }
        }
        else if (atstart == Do.life)
        {

        }
    }

    void fake()
    {
    }






}

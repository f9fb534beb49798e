/*
 * Runs one round and is reached through the static me. It spawns the player's car when create_car
 * names a tag, and relays touches into Drag_vector. It ends the round once through finish, whether
 * called by its own timer, by the countdown or by bot_dead. Its do* coroutines raise the static
 * onatk, ondef, onboost and onbot events. Other scripts read its score, teams and flags, and use
 * proche and Draw_Particule as shared helpers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using HedgehogTeam.EasyTouch;

public enum doEvent { rien, doatk, dodef, doboost, dobot }
public enum Tagg { NONE, Respawn, Finish, Player, GameController }

/// <summary>
/// The round's controller: score, the selected unit, the teams and the end of the round.
/// </summary>
public class easy : MonoBehaviour
{
    [System.Serializable]
    public class Team
    {
        public List<GameObject> unit = new List<GameObject>();
    }
    [System.Serializable]
    public class Inpot
    {
        public float h, v;
        public int score;
    }

    public static easy me;
    /// <summary>
    /// Static, so handlers stay attached after this controller or its scene is gone, until they
    /// remove themselves.
    /// </summary>
    public static event Ending.FastEvent onatk, ondef, onboost, onbot;

    public bool youwin, isfinish;
    public int score, combo, score_distance;
    /// <summary>
    /// Seconds until the round ends on its own; 0 turns that timer off.
    /// </summary>
    public float invoke_finish;
    public GameObject iam, player, car, objend;
    public info scriptplayer;
    public Transform hit_pos;
    public Vector2 Drag_vector;
    /// <summary>
    /// Set to anything but NONE to ask for a car; the value's name is used as the tag, and the
    /// names match Unity's built-in tags.
    /// </summary>
    public Tagg create_car;
    public GameObject car_prefab;
    public GameObject ending;
    public List<GameObject> Particule_One = new List<GameObject>();
    public List<info> all_info = new List<info>();
    public List<Team> team = new List<Team>();
    public List<Inpot> inpot = new List<Inpot>();

    void Awake()
    {
        me = this;
    }

    void Start()
    {
        if (invoke_finish != 0)
        {
            // Invoke finds ffinish by name, so renaming that method stops the timed finish.
            Invoke("ffinish", invoke_finish);
        }
    }

    void OnEnable()
    {
        // Subscribed only while enabled, so EasyTouch's static events do not reach a disabled or
        // destroyed controller.
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
    }

    void OnDisable()
    {
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }

    void On_TouchDown(Gesture gesture)
    {
        // Holds the delta of the touch-down until touch-up sets it back to zero; these handlers do
        // not change it between the two events.
        Drag_vector = gesture.deltaPosition;
    }

    void On_TouchUp(Gesture gesture)
    {
        Drag_vector = Vector2.zero;
    }

    void Update()
    {
        // The car is made once at the object carrying the tag, then the request is cleared.
        if (create_car != Tagg.NONE)
        {
            GameObject at = GameObject.FindGameObjectWithTag(create_car.ToString());
            // Cleared before Instantiate, so if no object has the tag (Find gives null and the
            // next line throws), the request is dropped instead of failing again every frame.
            create_car = Tagg.NONE;
            car = Instantiate(car_prefab, at.transform.position, at.transform.rotation);
            player = car;
            iam = car;
            scriptplayer = car.GetComponentInChildren<info>();
        }
    }

    /// <summary>
    /// Ends the round once: the end screen comes up.
    /// </summary>
    public void finish(string why)
    {
        // The timer, the countdown and bot_dead can all call this; only the first call logs its
        // reason and makes the end screen.
        if (isfinish)
        {
            return;
        }
        Debug.Log("finish " + why);
        isfinish = true;
        Instantiate(ending);
    }

    public void ffinish()
    {
        finish("time");
    }

    public IEnumerator OnRestart()
    {
        isfinish = false;
        youwin = false;
        score = 0;
        combo = 0;
        score_distance = 0;
        yield return null;
    }

    public IEnumerator doatk(int t)
    {
        // The null check skips the call when nothing listens; handlers run at once in the
        // coroutine's first step, and the coroutine ends on a later frame.
        if (onatk != null) onatk(t);
        yield return new WaitForSeconds(0);
    }

    public IEnumerator dodef(int t)
    {
        if (ondef != null) ondef(t);
        yield return new WaitForSeconds(0);
    }

    public IEnumerator doboost(int t)
    {
        if (onboost != null) onboost(t);
        yield return new WaitForSeconds(0);
    }

    public IEnumerator dobot(int t)
    {
        if (onbot != null) onbot(t);
        yield return new WaitForSeconds(0);
    }

    public GameObject proche(List<GameObject> candidates, Vector3 pos)
    {
        GameObject nearest = null;
        // Only candidates nearer than 1000 units count, and the strict test keeps the first of
        // equal ones. At distances 1200 and 30 the second is returned; an empty list, or one where
        // all are 1000 or more away, gives null.
        float distance = 1000;
        foreach (GameObject b in candidates)
        {
            // Destroyed objects compare equal to null in Unity, so they are skipped as well.
            if (b != null)
            {
                float curDistance = Vector3.Distance(b.transform.position, pos);
                if (curDistance < distance)
                {
                    distance = curDistance;
                    nearest = b;
                }
            }
        }
        return nearest;
    }

    public void Calcul_dmg(float dmg)
    {
        combo++;
    }

    /// <summary>
    /// The round is won once no unit is left in any team but the player's.
    /// </summary>
    public void bot_dead()
    {
        // Team 0 is skipped as the player's; with one team or none, the loop finds nothing and the
        // round is won at once. A destroyed unit still in its list is counted, so units must be
        // removed before this is called.
        for (int i = 1; i < team.Count; i++)
        {
            if (team[i].unit.Count != 0)
            {
                return;
            }
        }
        youwin = true;
        finish("all bots dead");
    }

    public void Draw_Particule(Transform t, int i)
    {
        // The one particle object at index i is moved to t, and its first ParticleSystem, on
        // itself or a child, plays.
        Particule_One[i].transform.position = t.position;
        Particule_One[i].GetComponentInChildren<ParticleSystem>().Play();
    }
}

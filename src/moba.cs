/*
 * Runs a two-team match and exposes itself as the singleton me from Awake. Start sets budgets from
 * GameManager, raises Count_Unit by level, finds goals, spawns paid units, then starts the bot
 * loops and a 60 s SuperEnd. Team 0 spawns at "Respawn" objects on layer 8, team 1 at "Finish"
 * objects on layer 9. Mobu units read the team lists and goals. SuperEnd, checkend and dead end
 * the match through easy.me.finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.AI;
using DG.Tweening;
using UnityEngine.Events;
using Random = UnityEngine.Random;


public class moba : MonoBehaviour
{
    [System.Serializable]
    public class Team
    {
        // ALL UNIT AND ALL BASICS
        public LayerMask layer;
        public Text txt_score;
        public Text txt_money;

        public List<GameObject> all;
        public List<GameObject> unit;
        public List<Basic_anim> basic;
        public GameObject[] pos;
        public Transform goal;
        public int score;
        public int money;
        public GameObject atk_pos;
        public int unit_count;
    }
    public UnityEvent action;
    public int Count_Unit;
    public List<Team> team;
    public List<GameObject> obj;
    public GameObject[] spell;
    public ChangeLook[] change;
    public GameObject[] boss_life;
    public GameObject grenadier;

    public Vector3 Vmax;
    public Vector3 Vmin;
    public Vector3 Lmin;
    public Vector3 Lmax;
    public Vector3 look;
    public float mov;
    public float fial;
    public float speed_cam = 1.5f;

    public static moba me { get; private set; }
    void Awake()
    {
        me = this;
    }

    IEnumerator Start()
    {

        // Starting budgets: with atk 50, team 0 gets 1050; with def 20 at level 12, team 1 gets
        // 1000 + 20 + 60 = 1080.
        team[0].money = 1000 + (int)GameManager
            .me.atk;

        team[1].money = 1000 + (int)GameManager
            .me.def + 
            (GameManager.me.inlevel * 5);

        // Each side gets two more units at each of levels 5, 10, 15, 20, 25 and 30, so level 12
        // adds 4 and level 30 adds 12.
        if (GameManager.me.inlevel >= 5)
        {
            Count_Unit+=2;
        }
        if (GameManager.me.inlevel >= 10)
        {
            Count_Unit += 2;
        }

        if (GameManager.me.inlevel >= 15)
        {
            Count_Unit += 2;
        }
        if (GameManager.me.inlevel >= 20)
        {
            Count_Unit += 2;
        }

        if (GameManager.me.inlevel >= 25)
        {
            Count_Unit += 2;
        }

        if (GameManager.me.inlevel >= 30)
        {
            Count_Unit += 2;
        }
        yield return new WaitForSeconds(0.5f);

        team[0].goal = GameObject.Find("PLAYER").transform;
        team[1].goal = GameObject.Find("FLAG BOSS").transform;
        for (int i = 0; i < Count_Unit; i++)
        {
            bot_create(0);
            player_create(0);
        }
        // Budgets are reset to the same formulas, so the opening spawns leave them full.
        team[0].money = 1000 + (int)GameManager
        .me.atk;

        team[1].money = 1000 + (int)GameManager
            .me.def + 
            (GameManager.me.inlevel * 5);

        yield return new WaitForSeconds(0.5f);
        // Integer Random.Range(1, 2) always returns 1, so bot_play first runs after one second.
        Invoke("bot_play", Random.Range(1, 2));
        Invoke("botshoot", Random.Range(3, 6));
        Invoke("SuperEnd", 60);

    }

    /// <summary>
    /// Each round while the match runs, team 1 attacks through easy.doatk and gets use_def(1); the
    /// loop then reschedules 1 to 1.5 s later.
    /// </summary>
    public void bot_play()
    {
        if(easy.me.isfinish == false)
        {
            easy.me.StartCoroutine("doatk", 1);
            StartCoroutine("use_def", 1);
            Invoke("bot_play", Random.Range(1f, 1.5f));
        }
    }


    public void botshoot()
    {

        // The grenade is thrown before the isfinish test, so one last shot can follow the finish.
        create_fleche(1);
        if (easy.me.isfinish == false)
        {
            Invoke("botshoot", Random.Range(3, 6));
        }
    }

    public void SuperEnd()
    {
        // Team 0 wins only with strictly more units; a tie ends without youwin. Within this class
        // unit_count only grows.
        if (team[0].unit_count > team[1].unit_count)
        {
            easy.me.youwin = true;
            easy.me.finish(" Super End");
        }
        else
        {
            easy.me.finish(" Super End");
        }
    }

    public void checkend()
    {
        if (easy.me.isfinish)
        {
            return;
        }

        // Both checks run, so if both sides are at zero, finish is called twice, the second time
        // with youwin set.
        if (team[0].unit_count == 0)
        {
            easy.me.finish(" Super End");
        }

        if (team[1].unit_count == 0)
        {
            easy.me.youwin = true;
            easy.me.finish(" Super End");
        }
    }

    public void player_create(int kind)
    {
        // Unit kind costs (kind + 1) * 10, so kind 0 costs 10 and kind 2 costs 30. Nothing
        // spawns when the budget is short.
        if (team[0].money >= (kind + 1)*10)
        {
            team[0].money -= (kind + 1) * 10;
            // At least one "Respawn"-tagged object must exist. The clone gets layer 8, the name
            // pla and team 0 through Set_Team.
            GameObject[] spawns = GameObject.FindGameObjectsWithTag("Respawn");
            GameObject spawn = spawns[Random.Range(0, spawns.Length)];

            team[0].unit_count++;
            GameObject clone = Instantiate(team[0].unit[kind],
                spawn.transform.position, spawn.transform.rotation);

            clone.SetActive(true);
            clone.SendMessage("Set_Team", 0, SendMessageOptions.DontRequireReceiver);
            clone.layer = 8;
            clone.name = "pla";
            team[0].all.Add(clone);
        }
    }

    public void bot_create(int kind)
    {
        if (team[1].money >= (kind + 1) * 10)
        {
            team[1].money -= (kind + 1) * 10;
            GameObject[] spawns = GameObject.FindGameObjectsWithTag("Finish");
            GameObject spawn = spawns[Random.Range(0, spawns.Length)];
            // The extra 1 makes a kind 0 bot cost 11 while the test asks for 10, so a budget of
            // exactly 10 ends at -1.
            team[1].money--;
            team[1].unit_count++;
            GameObject clone = Instantiate(team[1].unit[kind],
                spawn.transform.position, spawn.transform.rotation);
            clone.SetActive(true);
            clone.SendMessage("Set_Team", 1, SendMessageOptions.DontRequireReceiver);
            clone.layer = 9;
            clone.name = "bot";
            team[1].all.Add(clone);
        }
    }

    public void invoque_boss(int t)
    {
        // Allows one boss per slot t while boss_life[t] still holds it. The prefab is
        // obj[item_stuff[t] % obj.Count], so item 7 with 3 prefabs gives obj[1]. The call costs 1
        // money with no budget test and dims button t to half alpha.
        if (boss_life[t] != null)
        {
            return;
        }

        GameObject prefab = obj[GameManager.me.item_stuff[t] % obj.Count];
        GameObject[] spawns = GameObject.FindGameObjectsWithTag("Respawn");
        GameObject spawn = spawns[Random.Range(0, spawns.Length)];

        team[0].money--;
        team[0].unit_count++;
        GameObject clone = Instantiate(prefab,
            spawn.transform.position, spawn.transform.rotation);

        clone.SendMessage("Set_Boss", t, SendMessageOptions.DontRequireReceiver);
        clone.SendMessage("Set_Team", 0, SendMessageOptions.DontRequireReceiver);
        clone.SetActive(true);
        boss_life[t] = clone;
        change[t].GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        team[0].all.Add(clone);
    }

    public void create_fleche(int t)
    {
        // A random unit of team t throws at the other side's goal, spread by up to 30 on x and z
        // and flattened to y 0.
        Vector3 from = team[t].all[Random.Range(0, team[t].all.Count)].transform.position;
        Vector3 aim = team[(t + 1) % 2].goal.position;
        aim.x = aim.x + Random.Range(-30, 30);
        aim.y = 0;
        aim.z = aim.z + Random.Range(-30, 30);
        GameObject clone = Instantiate(grenadier, from, Random.rotation);
        ggrenade grenade = clone.GetComponent<ggrenade>();
        grenade.target = aim;

    }


   

    public void player_def()
    {
        StartCoroutine("use_def", 0);
    }

    public IEnumerator use_def(int t)
    {

        // Four random units of team t each get ondef, 0.15 seconds apart. The same unit can be
        // drawn more than once.
        for (int i = 0; i < 4; i++)
        {
            GameObject picked = team[t].all
                [Random.Range(0, team[t].all.Count)];

            Mobu perso = picked.GetComponent<Mobu>();
          

            perso.ondef(t);
            yield return new WaitForSeconds(0.15f);
        }
    }

    public void BossDead()
    {
        // A button whose boss is gone is restored; one whose boss lives stays dimmed.
        foreach (ChangeLook button in change)
        {
            // change and boss_life are parallel arrays, and IndexOf gives each button its slot. A
            // destroyed boss compares equal to null through Unity's overloaded operator.
            if (boss_life[System.Array.IndexOf(change, button)] == null)
            {
                button.GetComponent<Image>().color = new Color(1, 1, 1, 1.0f);
            }
            else
            {
                button.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            }
        }

    }

    public void dead(Basic_anim d)
    {
        // The opposing side gains 1 money. A side left with no basic entries ends the match, and
        // youwin is not set here.
        if (d.team == 1)
        {
            team[0].money++;
        }
        
        if(d.team == 0)
        {

            team[1].money++;
        }
         

        team[d.team].basic.Remove(d);

        if (team[0].basic.Count == 0)
        {
            easy.me.finish(" Super End");
        }

        if (team[1].basic.Count == 0)
        {
            easy.me.finish(" Super End");
        }              


    }
    void Update()
    {
        #region GO
        if (team[0].goal != null)
        {
            // Team 0's goal object follows easy.me.hit_pos every frame, so team 0 units wander
            // around that point.
            team[0].goal.position = easy.me.hit_pos.position;
        }
        // easy score
        team[1].txt_score.text = team[1].score.ToString();
        team[0].txt_score.text = team[0].score.ToString();
        #endregion
    }

   
}

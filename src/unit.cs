/*
 * Controls a creature on the board: it grows in from zero scale, wanders inside a box zone, merges
 * with a matching creature into the next level, and at level 4 fights the boss. Start picks the
 * zone, sorting order and grow tween. For level 4 it registers one creature per type in evo.me's
 * tables, and later copies only add life. After 1.5 seconds movement is allowed, and checkpos
 * starts a self-repeating loop of new targets that Update walks toward. drop either merges with a
 * nearby creature of the same type and level or, at level 4, attacks when the boss is within 2
 * units.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class unit : MonoBehaviour
{
    [SerializeField]
    public enum type { oeuf, dino, bouf, boss };
    public int iam;
    public int lvl;
    public int   vie;
    public int   def;
    public int   atk;
    public int   spd;
    public int   cost;

    public type  typ;
    public string fake_name;
    public Sprite spr;
    public Collider zone;
    public GameObject myui;
    public Slider slide;
    public Text txt_star,txt_life,txt_def;
    public GroupUi grouplife;
    public float size;

    public int speed = 6;

    public bool canmove;
    public Vector3 gopos, velocity, lastpos;
    // Use this for initialization
    IEnumerator Start()
    {
        // Level 4 creatures use the third block's collider as their zone; all others use the
        // second.
        zone = evo.me.block_pos[1].GetComponent<BoxCollider>();
        if (lvl == 4)
        {
            zone = evo.me.block_pos[2].GetComponent<BoxCollider>();
        }
        

        // Only the y scale is kept, and the tween restores it on all three axes over one second.
        size = this.gameObject.transform.localScale.y;
        // Each creature takes the next counter value, so later creatures draw over earlier ones.
        this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = evo.me.create_time;
        evo.me.create_time++;
        this.gameObject.transform.localScale = Vector3.zero;
        DOTween.Init();
        Sequence my = DOTween.Sequence();
        my.Append(this.transform.DOScale(new Vector3(size, size, size), 1));
        my.Play();
        // Level 1 creatures and newly registered level 4 creatures stand still for their first 1.5
        // seconds.
        if (lvl == 1) { StartCoroutine("gospeed");  }
        if (lvl == 4) {

            if (evo.me.bigone[iam] == null)
            {

                StartCoroutine("gospeed");
                evo.me.bigone[iam] = this.gameObject ;
                // biglife is raised twice and vie takes the result: from 0 it goes to 1, then 2,
                // so vie is 2.
                evo.me.biglife[iam]++;
                atk = evo.me.cost_buy[iam];
                vie = evo.me.biglife[iam] += 1;
                def = evo.me.bigdef[iam];
            }
            else
            {
                // A duplicate only adds one life to its type's count and removes itself after one
                // second.
                evo.me.biglife[iam]++;
                Destroy(this.gameObject,1f);

            }

            // Level 4 creatures head to a fixed station for their type, and checkpos never
            // replaces this target.
            gopos = evo.me.dino_pos[iam].transform.position;
        }
        yield return new WaitForSeconds(1.5f);
        canmove = true;

        // The first wander pick comes 3 seconds after Start began.
        Invoke("checkpos", 1.5f);
    }
    IEnumerator gospeed()
    {
        // speed is in units per second, because Update moves by speed × deltaTime.
        speed = 0;
        yield return new WaitForSeconds(1.5f);
        speed = 6;
    }
    public void create_gui()
    {
        myui = Instantiate(evo.me.Canvas_unit, this.transform.position, Quaternion.identity);
        myui.transform.SetParent(evo.me.Canvas_info.transform);
        myui.transform.localScale = new Vector3(-1, 1, 1);
        myui.GetComponent<WorldPositionUI>().worldObject = gameObject;
        slide = myui.GetComponentInChildren<Slider>();
        txt_star = myui.GetComponent<WorldPositionUI>().txt_star;
        txt_life = myui.GetComponent<WorldPositionUI>().txt_life;
        txt_def = myui.GetComponent<WorldPositionUI>().txt_def;
        grouplife = myui.GetComponentInChildren<GroupUi>();
        myui.SetActive(true);
    }

    void random_direction()
    {
    }
    void checkpos()
    {
        var potentialTarget = transform.position;
        var randomDirection = Random.insideUnitCircle * 2.5f;
        // The step is in x and y only, so the unit keeps its own z before the point is clamped to
        // the zone bounds.
        potentialTarget += new Vector3(randomDirection.x, randomDirection.y, 0);
        // Points inside the box stay as they are, and points outside move to the nearest point on
        // it, so the creature never targets outside its zone.
        potentialTarget = zone.ClosestPointOnBounds(potentialTarget);
        if (lvl != 4) {
        gopos = potentialTarget;
        }
        evo.me.test.transform.position = gopos;
        // Rescheduling itself keeps the loop running every 1.5 to 3.5 seconds for as long as the
        // creature exists.
        Invoke("checkpos", Random.Range(1.5f, 3.5f));
    }
    // Update is called once per frame
    void Update()
    {
        if (this.gameObject == evo.me.Select)
        {
            if (lvl == 4)
            {
                evo.me.Last_Big_Select = evo.me.Select;
            }
        }

        if (myui != null)
        {
            txt_star.text = atk.ToString();
            txt_life.text = vie.ToString();
            txt_def.text = def.ToString();
        }
        // This is the per-second velocity from the change since the last frame; lastpos is stored
        // after the move below.
        velocity = (transform.position - lastpos) / Time.deltaTime;
        // The creature holds still only while canmove is false and it is the selected object;
        // otherwise it walks toward gopos.
        if (canmove || this.gameObject != evo.me.Select)
            transform.position = Vector3.MoveTowards(transform.position, gopos, Time.deltaTime * speed);



        lastpos = transform.position;
    }

    public void drop()
    {

        if (lvl == 4) {
            // A level 4 creature never merges; it attacks only within 2 units of the boss.
            float dis = Vector3.Distance(evo.me.bigboss.gameObject.transform.position, transform.position);
            if (dis < 2) {
                StartCoroutine("goatk");
            }

            return;
        }

        var start = transform.position;
        var dropables = FindObjectsOfType<unit>().ToList();
        for (int i = 0; i < dropables.Count; i++)
        {
            var dst = Vector3.Distance(dropables[i].transform.position, start);
            // A match must be within 10 units, have the same type and level, and not be this
            // creature; the first one found is used.
            if (dst < 10 && dropables[i].iam == iam && dropables[i].lvl == lvl && dropables[i] != this)
            {
                evo.me.play_sound();
                // LevelMe spawns the next level here and destroys this creature, so two level 2
                // creatures become one level 3. Destruction is deferred, so the lines below still
                // run.
                LevelMe();

                Destroy(dropables[i].gameObject);

                break;
            }
        }
    }

    IEnumerator goatk()
    {
        if (evo.me.bigboss == null)
            StopCoroutine("goatk");
        gBoss boss = evo.me.bigboss;
        Debug.Log("Atk");
        yield return new WaitForSeconds(.5f);
        boss.vie--;
        vie--;
        Debug.Log(boss.def + "ATKBOOS" + atk);
        // Each side loses 1 plus max(0, attack − defence). For example, atk 5 against boss def 3
        // costs the boss 1 + 2 = 3, and boss atk 2 against def 4 costs this creature 1 + 0 = 1.
        boss.vie -= Mathf.Clamp(atk - boss.def, 0, 999999);
        vie -= Mathf.Clamp(boss.atk - def, 0, 999999);
        evo.me.son_atk.Play();

        // The effects mark each side and are removed after 0.75 seconds.
        GameObject exp = Instantiate(evo.me.explo, boss.gameObject.transform.position, Quaternion.identity);
        GameObject mag = Instantiate(evo.me.magi, this.gameObject.transform.position, Quaternion.identity);
        Destroy(exp, 0.75f);
        Destroy(mag, 0.75f);

        if (boss.vie <= 0)
        {
            boss.dead();
        }
            if (vie <= 0)
        {
            // The creature is untagged and shrinks over 0.5 seconds; it is destroyed about half a
            // second later if vie is still at or below zero.
            this.gameObject.tag = "Untagged";
            DOTween.Init();
            Sequence my = DOTween.Sequence();
            my.Append(this.transform.DOScale(new Vector3(0, 0, 0), 0.5f));
            my.Play();
        }
        yield return new WaitForSeconds(0f);


        // The widget is removed whether or not this creature survived.
        if (myui != null) { Destroy(myui); }
        yield return new WaitForSeconds(0.5f);
        if (vie <= 0) { Destroy(this.gameObject); }
    }

    public void LevelMe()
    {
        Debug.Log("LevelMe");
        evo.me.create_dino(iam, lvl + 1, this.transform.position);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Only iam is compared, and the other creature is removed without any level change to this
    /// one.
    /// </summary>
    public void combine(unit other)
    {
        if (other == null || other == this) return;



        if (other.iam == iam)
        {

            Destroy(other.gameObject);

        }
    }
    public void OnTriggerEnter2D(Collider2D other)
    {
        // Trigger contacts are only logged.
        Debug.Log(gameObject.name + "iam" + other.gameObject.name);
        
    }

}

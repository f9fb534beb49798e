/*
 * Drives one NavMeshAgent unit in the two-team match held by moba.me, reading its team lists and
 * goals. Start sets a first destination and then starts two Invoke loops that reschedule
 * themselves: Change every 3 to 5 seconds picks a random enemy as Target and a wander point near
 * the goal, and check every 1.1 to 3.3 seconds stores the nearest enemy in Target_close. The
 * static easy events hooked in OnEnable drive melee kills, team 0's triple shot and a speed boost.
 * Set_Dead scores for the other side, and After_Dead revives the unit after a random delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.AI;
using DG.Tweening;

public class Mobu : MonoBehaviour
{
    public int iam;
    public int team;
    public bool isdead;
    public moba mob;
    public Animator meca;
    public UnityEngine.AI.NavMeshAgent nav;
    public Transform Target;
    public Transform Goal;
    public Transform Target_close;
    public Rigidbody rig;
    public float distance;
    public bool is_on_boost;

    /// <summary>
    /// moba calls this through SendMessage right after Instantiate, before Start runs, so team is
    /// already set when Start reads it.
    /// </summary>
    public void Set_Team(int t)
    {
        team = t;
        Goal = moba.me.team[t].goal;
    }

    public void Setup()
    {

    }
    /// <summary>
    /// The Animator is looked up 0.1 s later, so meca can still be null in the first frames;
    /// Update, Set_Dead and After_Dead test for that.
    /// </summary>
    IEnumerator Start()
    {
        nav = gameObject.GetComponent<NavMeshAgent>();
        mob = moba.me;
        nav.SetDestination(mob.team[team].goal.position);
        Invoke("Change", Random.Range(3, 6));
        yield return new WaitForSeconds(0.1f);
        meca = gameObject.GetComponentInChildren<Animator>();
        Invoke("check", Random.Range(1.1f, 3.3f));
        rig = gameObject.GetComponent<Rigidbody>();
    }

    public void check()
    {
        // (team + 1) % 2 maps 0 to 1 and 1 to 0. This loop also runs while the unit is dead, so
        // Target_close can be up to 3.3 s old when onatk reads it.
        Target_close = easy.me.proche(mob.team[(team + 1) % 2].all, transform.position).transform;
        Invoke("check", Random.Range(1.1f, 3.3f));
    }


    public void Change()
    {
        // Rescheduling before the isdead test keeps the loop alive through death.
        Invoke("Change", Random.Range(3, 6));
        if (isdead)
        {
            return;
        }
        Target = mob.team[
            (team + 1) % 2].all[Random.Range(
            0, mob.team[(team + 1) % 2].all.Count)].transform;

        // Integer Random.Range(-30, 30) yields -30 to 29, so a goal at (10, 2, -5) gives x in
        // -20..39, y 0 and z in -35..24.
        Vector3 destination = Goal.transform.position;
        destination.x = destination.x + Random.Range(-30, 30);
        destination.y = 0;
        destination.z = destination.z + Random.Range(-30, 30);

        nav.SetDestination(destination);
    }

    public void shoot()
    {
        if (isdead) { return; }
    }

    public void Set_Dead()
    {
        // This guard keeps a repeated kill, such as SpecialShoot drawing the same unit twice, from
        // scoring twice.
        if (isdead)
        {
            return;
        }
        isdead = true;
        nav.Stop();
        // The death of a team 1 unit adds 1 to team[0].score; easy.me.score gains 1 whichever side
        // dies.
        mob.team[(team + 1) % 2].score++;
        easy.me.score++;
        if (meca != null)
        {
            meca.SetBool("dead", true);
        }

        Invoke("After_Dead", Random.Range(0.75f, 3.0f));
    }

    public void After_Dead()
    {
        if (meca != null)
        {
            meca.SetBool("dead", false);
        }
        isdead = false;
        nav.Resume();
        // Change reschedules itself, so the cycle that went on through death is dropped first.
        CancelInvoke("Change");
        Change();
    }

    public void takexplosion(int dmg)
    {
        Set_Dead();
    }
    public void LateUpdate()
    {
        if(rig == null)
        {
            return;
        }
        Vector3 velocity = rig.velocity;
        // Velocity eases toward zero by 5 units per second: at 60 fps a speed of 10 loses about
        // 0.083 per frame and reaches zero after 2 s.
        velocity = Vector3.MoveTowards(velocity, Vector3.zero, Time.deltaTime * 5);
        rig.velocity = velocity;
    }
    void Update()
    {

        if (Target == null)
        {
            Target = mob.team[(team + 1) % 2].all[Random.Range(0, mob.team[(team + 1) % 2].all.Count)].transform;
            return;
        }
        distance = Vector3.Distance(transform.position, Target.position);
        if (distance < 3)
        {

        }
        if (meca != null)
        {
            meca.SetFloat("magnitude", nav.velocity.magnitude);
        }
    }
    public void OnEnable()
    {
        easy.onatk += onatk;
        easy.ondef += ondef;
        easy.onboost += onboost;
        easy.onbot += onbot;
    }

    void OnDisable()
    {
        easy.onatk -= onatk;
        easy.ondef -= ondef;
        easy.onboost -= onboost;
        easy.onbot -= onbot;
    }
    void OnDestroy()
    {
        easy.onatk -= onatk;
        easy.ondef -= ondef;
        easy.onboost -= onboost;
        easy.onbot -= onbot;
    }

    /// <summary>
    /// Units whose team equals t ignore the event; the others kill Target_close if it is less than
    /// 3 units away.
    /// </summary>
    public void onatk(int t)
    {
        if (isdead)
        {
            return;
        }
        if (team == t)
        {
            return;
        }

        if (Target_close == null)
        {
            return;
        }

        distance = Vector3.Distance(transform.position, Target_close.position);
        if (distance < 3)
        {
            meca.SetBool("atk",true);
            easy.me.Draw_Particule(transform, 0);
            Target_close.GetComponent<Mobu>().Set_Dead();

        }
    }

    /// <summary>
    /// Moves the shared effect Particule_One[1] to 0.75 above the unit and plays the bonus sound.
    /// It then kills three random enemies 0.1 s apart; an enemy drawn twice makes Set_Dead return
    /// early.
    /// </summary>
    public IEnumerator SpecialShoot()
    {

        Vector3 pos = transform.position;
        pos.y = pos.y + 0.75f;
        easy.me.Particule_One[1].transform.position = pos;
        easy.me.Particule_One[1].transform.rotation = transform.rotation;

        Sonman.me.play_sound(Sonnore.bonus, transform.position);
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForSeconds(0.1f);

            mob.team[(team + 1) % 2].all[Random.Range
                (0, mob.team[(team + 1) % 2].all.Count)].GetComponent<Mobu>().Set_Dead();
        }
    }

    public void ondef(int t)
    {
        if (isdead)
        {
            return;
        }
        // Only team 0 units respond, whatever t is, so use_def(1) reaching team 1 units does
        // nothing.
        if (team != 0)
        {
            return;
        }
        StartCoroutine("SpecialShoot");
    }

    public void onboost(int t)
    {
        if (isdead)
        {
            return;
        }

        if (team != 0)
        {
            return;
        }
        // is_on_boost stops stacking: speed 3.5 becomes 7, and stop_boost halves it back to 3.5
        // after 0.75 s.
        if (is_on_boost)
        {
            return;
        }
        is_on_boost = true;
        nav.acceleration = nav.acceleration * 2;
        nav.speed = nav.speed * 2;
        nav.angularSpeed = nav.angularSpeed * 2;
        Invoke("stop_boost", 0.75f);
    }

    public void stop_boost()
    {
        is_on_boost = false;
        nav.acceleration = nav.acceleration /2 ;
        nav.speed = nav.speed / 2;
        nav.angularSpeed = nav.angularSpeed /2;
    }

    public void onbot(int t)
    {
        if (isdead)
        {
            return;
        }
        if (team == 0)
        {
            return;
        }
    }

}

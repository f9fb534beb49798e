/*
 * Holds a unit's team, level, life, attack and state flags, and runs its setup, damage and death.
 * Start registers the unit in easy.me's all_info list and its team's unit list, spawns the
 * optional canvas and skill, caches sibling components, then after the frame ends runs setup and
 * weapon creation and finally assigns layer and tag by team. Damage arrives through takedmg,
 * takethis or takedmgb and is applied in Hit, which sets a short invulnerability cleared by
 * after_hit 0.1 s later and then calls check_if_life. Death broadcasts Set_dead, disables and
 * strips movement components, schedules the root's destruction and updates score and progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;


public class info : MonoBehaviour
{
    /// <summary>
    /// For team 0 units, Update keeps this true exactly while easy.me.iam is this object.
    /// </summary>
    public bool select;

    /// <summary>
    /// Player index; deplace copies it to pick the input slot.
    /// </summary>
    public int iam;
    public int team;
    public int lvl;

    public GameObject Canvas;
    public GameObject Skill;
    /// <summary>
    /// When set, Start runs setup after the first frame to load stats from GameManager.
    /// </summary>
    public bool dosetup;
    public bool force_easy;
    public bool create_weapon;
    /// <summary>
    /// When set, this unit's death calls easy.me.finish.
    /// </summary>
    public bool end_on_dead;
    public bool bot, boss;
    public int Energie;
	
	[HideInInspector]
	public Basic_anim basic;
    [HideInInspector]
    public Animator meca;
    /// <summary>
    /// Its invu blocks all hits in Hit, and on an attacker its Dmg_Multiplier scales the damage
    /// dealt in takedmg.
    /// </summary>
    public zmeca fast;




    [System.Serializable]
    public class setup_class
    {
        public Use.Stat life;
        public Use.Stat pow_atk;
    }
    public setup_class Setup;

    /// <summary>
    /// deplace zeroes its axes and slows its velocity while this is false.
    /// </summary>
    [HideInInspector]
    public bool canmove = true;
    /// <summary>
    /// Set by Hit and cleared by after_hit, so a second hit within 0.1 s is ignored.
    /// </summary>
    public bool invu;
    public bool dead;
    /// <summary>
    /// On death the root is destroyed after this many seconds; a negative value keeps it in the
    /// scene.
    /// </summary>
    public float destroy_after;

    public float life = 5;
    [Header("DMG")]
    public float critique=1;
    public float critique_factor=1.1f;
    public int max_life=5;
    public float pow_atk = 5;
    public bool see_txt;

    [HideInInspector]
    public deplace dep;
    [HideInInspector]
    public cible cib;


    public void Set_bot(bool bo)
    {
        bot = bo;
    }
    public void Set_boss(bool bo)
    {
        boss = bo;
    }
    public void Set_team(int i)
    {
        team = i;
    }
    public void Set_iam(int i)
    {
        iam = i;
    }
    
    public void heal()
    {
        life = max_life;
    }

    /// <summary>
    /// Makes this object the selected unit; team 0 units react to the change in Update.
    /// </summary>
    public void hitme()
    {
        easy.me.iam = gameObject;
    }

    public void Awake()
    {

    }
    /// <summary>
    /// Skips cleanup when easy.me is null; Start runs only once, so a unit disabled and then
    /// enabled again is not re-added to the lists.
    /// </summary>
    public void OnDisable()
    {
        if (easy.me!=null)
        {
            easy.me.all_info.Remove(this);
            easy.me.team[team].unit.Remove(gameObject);
        }
        
    }
    IEnumerator Start()
    {
        // team must be a valid index into easy.me.team.
        easy.me.all_info.Add(this);
        easy.me.team[team].unit.Add(gameObject);

        if (Canvas != null)
        {
            GameObject panel = Instantiate(Canvas, transform.position, Quaternion.identity);
            panel.transform.SetParent(transform);
            panel.SetActive(true);
        }

        if (Skill != null)
        {
            // The field is replaced by the spawned instance, so it refers to the child from now
            // on.
            Skill = Instantiate(Skill, transform.position, transform.rotation);
            Skill.transform.SetParent(transform);
            Skill.SetActive(true);
        }

        if (meca == null && gameObject.GetComponentInChildren<Animator>() != null)
        {
            meca = gameObject.GetComponentInChildren<Animator>();
        }

        if (gameObject.GetComponentInChildren<Basic_anim>() != null)
        {
            basic = gameObject.GetComponentInChildren<Basic_anim>();
        }
        if (gameObject.GetComponentInChildren<cible>() != null)
        {
            cib = gameObject.GetComponentInChildren<cible>();
        }
        if (gameObject.GetComponentInChildren<deplace>() != null)
        {
            dep = gameObject.GetComponentInChildren<deplace>();
        }
        

        // Resumes at the end of the frame, after the Start of every component that started this
        // frame, so setup sees deplace already initialised.
        yield return new WaitForEndOfFrame();
        if (dosetup)
        {
            setup();
        }

        if (create_weapon)
        {
            // Needs a humanoid Animator in meca, because the weapon is parented to the right-hand
            // bone.
            GameObject bone = meca.GetBoneTransform(HumanBodyBones.RightHand).gameObject;

            // Bots take the weapon after the player's in the list, wrapping around; for example
            // inweapon 2 with 3 weapons gives index 0 for a bot.
            int i = 0;
            if (bot)
            {
                i++;
            }

            GameObject prefab = GameManager.me.weapon[(GameManager.me.inweapon + i) % GameManager.me.weapon.Count].iam;
            Transform weapon = Instantiate(prefab.transform, bone.transform.localPosition, Quaternion.identity);
            weapon.transform.parent = bone.transform;     
            // Zeroing the local rotation and position puts the weapon exactly at the hand bone's
            // origin.
            weapon.transform.localEulerAngles = Vector3.zero;
            weapon.transform.localPosition = Vector3.zero;
        }


        if (bot)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // Team 0 gets the Player layer and tag, every other team GameController, and every
        // GameController-tagged unit is then flagged as a bot.
        if (team == 0)
        {
            gameObject.layer = LayerMask.NameToLayer("Player");
            gameObject.tag = "Player";
        }
        else
        {
            gameObject.layer = LayerMask.NameToLayer("GameController");
            gameObject.tag = "GameController";
        }


        if (gameObject.CompareTag("GameController"))
        {
            bot = true;
        }
    }
    public void Upgrade()
    {
        lvl++;
    }
    /// <summary>
    /// Boss is checked before bot, so a boss gets boss stats even when bot is set; only the player
    /// branch truncates life to an integer and sets max_life, and it adds the selected character's
    /// speed and nitro to deplace, so each extra call adds them again.
    /// </summary>
    public void setup()
    {
        if (boss)
        {
            life = GameManager.me.Calcul(cc.Boss_Life);
            pow_atk = GameManager.me.Calcul(cc.Boss_atk);
            Debug.Log("Boss life " + life);
            Debug.Log("Boss atk " + pow_atk);
        }
        else
        {
            if (bot)
            {
                life = GameManager.me.Calcul(cc.Bot_life);
                pow_atk = GameManager.me.Calcul(cc.Bot_atk);
            }
            else
            {
                GameManager.me.life = GameManager.me.Calcul(cc.Player_life);
                life = (int)GameManager.me.Calcul(cc.Player_life);
                max_life = (int)life;
                pow_atk = GameManager.me.Calcul(cc.Player_dmg);
                if (dep != null)
                {
                    dep.max_speed.y += GameManager.me.perso[GameManager.me.inperso].speed;
                    dep.max_speed.z += GameManager.me.perso[GameManager.me.inperso].speed;
                    dep.boost.y += GameManager.me.perso[GameManager.me.inperso].nitro;
                }
            }
            Debug.Log("Player life " + life);
            Debug.Log("Player atk " + pow_atk);
        }
    }
    public void takedmgb()
    {
        // Applies a fixed 50 damage.
        Hit(50);
    }
    public void takethis(float dmg)
    {
        Hit(dmg);
    }
    public void takedmg(info action)
    {
        // A unit ignores its own attack only while alive; action must not be null.
        if (action == this && !dead)
        {
            return;
        }
        float critical = 1;

        if (action.fast != null)
        {
            critical = action.fast.Dmg_Multiplier;
        }

        Debug.Log("Info takedmg" + gameObject.name);
        Hit(action.pow_atk* critical);
    }
    public void Hit(float dmg)
    {
        if (fast != null)
        {
            // Hits are dropped entirely while fast.invu is set.
            if (fast.invu) return;
        }
        if (!invu && !dead)
        {
            // Set before any other step, so anything re-entering Hit during the broadcast below is
            // ignored.
            invu = true;
            bool iscritical = false;
            Debug.Log(dmg + "Info takedmg" + gameObject.name);
			
            // Adds up to 10% at random; for example 50 becomes 50 to 55, a crit makes that 55 to
            // 60.5, and the cast below drops the fraction, so at most 60 is taken off.
            dmg += Random.Range(0f, dmg * 0.1f);
            if (Random.Range(0, 100) < critique)
            {
                iscritical = true;
                dmg *= critique_factor;
            }

            life -= (int)dmg;

            // For non-bot units, the damage they receive is added to the score.
            if (!bot)
            {
                easy.me.score += (int)dmg;
            }

            // Sent from the root to every object in the hierarchy; objects without a hit method
            // are skipped.
            transform.root.BroadcastMessage("hit", SendMessageOptions.DontRequireReceiver);



            if (see_txt)
            {
                // The txt_dmg prefab under Resources must carry a txtdmg component.
                var txt_dmg = Instantiate(Resources.Load("txt_dmg"), transform.position, Quaternion.identity) as GameObject;

                easy.me.Calcul_dmg(dmg);
                txt_dmg.GetComponent<txtdmg>().st = GameManager.me.txt_int(dmg);
                if (iscritical)
                {
                    txt_dmg.GetComponent<txtdmg>().iscritique = true;
                }
            }


            if (meca != null)
            {
                if (meca.isInitialized)
                {
                    // The hit flag is set only when layer 0 is not already in the Base Layer.hit
                    // state.
                    int currentState = meca.GetCurrentAnimatorStateInfo(0).fullPathHash;
                    if (currentState != Animator.StringToHash("Base Layer.hit"))
                    {
                        meca.SetBool("hit", true);
                    }
                }
            }

            check_if_life();
            // Clears invu after 0.1 s, which is the length of the invulnerability window.
            Invoke("after_hit", 0.1f);
        }
    }

    public void check_if_life()
    {
        // The dead check makes the whole death sequence run only once.
        if (life <= 0 && !dead)
        {
            
            if (end_on_dead)
            {
                easy.me.finish(name + " End ");
            }
           

            dead = true;



            // Clears the root's tag, so the unit no longer matches the Player or GameController
            // tag.
            transform.root.tag = "Untagged";
            gameObject.transform.root.BroadcastMessage("Set_dead",true, SendMessageOptions.DontRequireReceiver);


            if (meca != null)
            {
                if (meca.isInitialized)
                {
                    meca.SetBool("dead", true);
                }
            }

            // The instance_Random child is detached, given a convex MeshCollider on its first
            // MeshRenderer and a Rigidbody, and pushed with an explosion of force 10 and radius 10
            // at its own position.
            if (gameObject.GetComponentInChildren<instance_Random>() != null)
            {
                instance_Random ro = gameObject.GetComponentInChildren<instance_Random>();
                ro.transform.parent = null;

                MeshRenderer rr = ro.transform.GetComponentInChildren<MeshRenderer>();
                rr.gameObject.AddComponent<MeshCollider>();
                rr.gameObject.GetComponent<MeshCollider>().convex = true;
                ro.gameObject.AddComponent<Rigidbody>();
                ro.gameObject.GetComponent<Rigidbody>().AddExplosionForce(10, ro.transform.position, 10);
            }


            if (gameObject.GetComponentsInChildren<MonoBehaviour>().Length != 0)
            {
                // Disables every script under the object, this one included, so its Update stops;
                // the rest of this method still runs.
                foreach (MonoBehaviour mono in gameObject.GetComponentsInChildren<MonoBehaviour>())
                {
                    if (mono != null)
                    {
                        mono.enabled = false;
                    }
                }
            }

            // Freezes and removes gravity from the remaining rigidbodies; the debris above was
            // detached first, so its new Rigidbody keeps falling.
            foreach (Rigidbody r in gameObject.GetComponentsInChildren<Rigidbody>())
            {
                r.velocity = Vector3.zero;
                r.angularVelocity = Vector3.zero;
                r.useGravity = false;

            }


            // The agent is stopped before being destroyed, since Destroy only takes effect at the
            // end of the frame.
            if (gameObject.GetComponent<NavMeshAgent>() != null)
            {
                gameObject.GetComponent<NavMeshAgent>().Stop();
                Destroy(gameObject.GetComponent<NavMeshAgent>());
            }

            if (gameObject.GetComponent<CapsuleCollider>() != null)
            {
                gameObject.GetComponent<CapsuleCollider>().enabled = false;
            }

            if (gameObject.GetComponent<deplace>() != null)
            {
                Destroy(gameObject.GetComponent<deplace>());
            }
            if (gameObject.GetComponent<cible>() != null)
            {
                Destroy(gameObject.GetComponent<cible>());
            }
			
			if (gameObject.GetComponent<MecaBot>() != null)
            {
                Destroy(gameObject.GetComponent<MecaBot>());
            }
            if (gameObject.GetComponent<MecaMagnitude>() != null)
            {
                Destroy(gameObject.GetComponent<MecaMagnitude>());
            }

            if (gameObject.GetComponent<CharacterController>() != null)
            {
                Destroy(gameObject.GetComponent<CharacterController>());
            }
            if (basic != null)
            {
                if (basic.car != null)
                {
                    Destroy(basic.car);
                }
                if (basic.fake_target != null)
                {
                    Destroy(basic.fake_target.gameObject);
                }
            }

            // The default 0 destroys the root at the end of this frame.
            if (destroy_after >= 0)
            {
                Destroy(gameObject.transform.root.gameObject, destroy_after);
            }

            // A dead bot raises the selected character's level when any character exists; a boss
            // also sets youwin, adds 2500 to 4999 to the score and raises ilvl and fakeloot, while
            // other bots call bot_dead.
            if (bot)
            {
                if (GameManager.me.perso.Count != 0)
                {
                    GameManager.me.perso[GameManager.me.inperso].level++;
                }

                    if (boss)
                    {
                        easy.me.youwin = true;
                        easy.me.score += Random.Range(2500, 5000);
                        GameManager.me.ilvl++;
                        GameManager.me.fakeloot++;
                    }
                    else
                    {
                    easy.me.bot_dead();
                }
                
            }

        }
    }

    /// <summary>
    /// Invoked 0.1 s after each accepted hit.
    /// </summary>
    public void after_hit()
    {
        invu = false;
    }

    // Update is called once per frame
    void Update()
    {
        // When a team 0 unit loses selection, it makes the newly selected object its target; for
        // example if A was selected and B calls hitme, A's cible then targets B.
        if (team == 0)
        {
            bool was_selected = select;
            if (easy.me.iam == gameObject)
            {
                select = true;
            }
            else
            { select = false; }

            if (!select)
            {
                if (was_selected)
                {
                    if (cib != null)
                    {
                        Debug.Log("Info have Deselect "+ name);
                        if (easy.me.iam!= null)
                        {
                            cib.Target=easy.me.iam;
                        }
                    }
                }
            }
        }
    }
}

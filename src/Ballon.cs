/*
 * Drives the match ball: Shoot aims it at lookat and simulatePath precomputes a bounced,
 * optionally curved flight path. Once ready is set, FixedUpdate either steers the ball along that
 * path or keeps it just ahead of the player stored in follow. Trigger contacts score goals, call
 * corners, touch and goal kicks, and hand possession between Basic_anim players. Collisions with
 * players switch off contact with that one collider so the carrier does not bump the ball. Reset
 * and restart put the ball back on its start pose, and ready stays false until goreadytrue runs
 * after wait_for_start.
 */
#pragma warning disable

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

public class Ballon : MonoBehaviour
{
    
    public float wait_for_start;
    public bool debug;
    public Collider collide;
    public Collider Last_Collide;
    public GameObject follow;
    public Vector3 off;
    public bool ready;
    public Vector3 velo;
    public Vector3 Gravity;
    [HideInInspector] public Rigidbody rig;
    public Text T1;
    public Text T2;
    public int Last_hit;
    public GameObject Image_But;
    public AudioSource Son_Hit;
    public AudioSource Son_Shoot;
    public AudioSource Son_Goal;
    public GameObject bot;
    private Vector3 start_pos;
    private Quaternion start_rot;
    public float boost;
    public float start_boost;
    public float angle1;
    public float angle2;
    public GameObject Instance_on_Shoot;
    public UnityEvent action_shoot;
    public UnityEvent action_resest;
    public Vector3 direction;
    public AnimationCurve CurveX;
    public AnimationCurve CurveY;
    public AnimationCurve CurveZ;
    public Collider b1;
    public Collider b2;
    [HideInInspector] public int scor1;
    [HideInInspector] public int scor2;
    public GameObject instance_When_Goal;
    public Vector3 avgnormal;
    
    [Space]
    [Header("TRAJECToire")]
    public LayerMask layer;

    public LineRenderer sightLine;
    public bool use_gravity;
    public bool use_Curve;
    public int Max_Collide;
    public Vector3[] segments = new Vector3[0];
    public float speed = 5;
    public int segmentCount = 20;
    public float segmentScale = 1;
    public Collider _HitObject;
    public Vector3 hit_point;
    public int FollowPath;
    public Transform lookat;
    public Vector3 offset_rotation;
    public GameObject Last_Player_Shoot;
    public ParticleSystem partile;
    public bool follower = true;
    public void simulatePath()
    {
        // lookat must be assigned, because the number of path points is derived from the distance
        // to it.
        float dis = Vector3.Distance(transform.position, lookat.transform.position);
        // Two segments per unit of distance, so a target 10 units away gives 20 segments; a
        // distance under 1 still gives the one segment of the start point.
        segmentCount = (int) Mathf.Max(dis * 2f, 1);
        if (debug)
        {
            Debug.Log("Seg" + segmentCount);
        }
        // Rebuilt on every call; FixedUpdate steers along this full array, while the line below
        // only shows the kept points.
        segments = new Vector3[segmentCount];
        segments[0] = transform.position;
        // Scaled by the current frame time. With speed 5 and a delta of 0.02, a unit direction
        // gives a step velocity of length 0.1.
        Vector3 segVelocity = direction * speed * Time.deltaTime;
        int hits = 0;
        List<Vector3> kept = new List<Vector3>();
        var gravity = Gravity;
        for (int i = 1; i < segmentCount; i++)
        {
            // Chosen so that each step covers segmentScale units at the current speed: with length
            // 0.1 and segmentScale 1, segTime is 10 and the step is 0.1 × 10 = 1 unit. A zero
            // velocity gives 0, so there is no division by zero.
            float segTime = (segVelocity.sqrMagnitude != 0) ? segmentScale / segVelocity.magnitude : 0;

            if (!use_gravity)
            {
                gravity = Vector3.zero;
            }

            // Gravity bends the path in proportion to the step time, and only when use_gravity is
            // set.
            segVelocity = segVelocity + gravity * segTime;
            RaycastHit hit;
            // Only colliders on layer are tested, and only as far as one step length from the
            // previous point.
            if (Physics.Raycast(segments[i - 1], segVelocity, out hit, segmentScale, layer))
            {
                _HitObject = hit.collider;
                hits++;
                hit_point = hit.point;
                {
                    // The point is placed at the hit rather than past it, so the path touches the
                    // surface before it turns.
                    segments[i] = segments[i - 1] + segVelocity.normalized * hit.distance;
                    if (use_Curve)
                    {
                        // The curve offsets are evaluated at i/segmentCount, which lies in 0..1.
                        // Each point is built from the previous one, so these offsets add up along
                        // the path.
                        segments[i].x += CurveX.Evaluate((1.0f / segmentCount) * i);
                        segments[i].y += CurveY.Evaluate((1.0f / segmentCount) * i);
                        segments[i].z += CurveZ.Evaluate((1.0f / segmentCount) * i);
                    }

                    // The height is kept between 0.25 and 150 so the path never dips under the
                    // pitch.
                    segments[i].y = Mathf.Clamp(segments[i].y, 0.25f, 150f);
                    // Points are drawn only until the hit count passes Max_Collide; later bounces
                    // are still simulated but not shown.
                    if (hits <= Max_Collide)
                    {
                        kept.Add(segments[i]);
                    }

                    // Takes back the gravity share for the part of the step past the hit, then
                    // mirrors the velocity about the surface normal to get the bounce.
                    segVelocity -= gravity * (segmentScale - hit.distance) / segVelocity.magnitude;
                    segVelocity = Vector3.Reflect(segVelocity, hit.normal);
                }
            }
            else
            {
                segments[i] = segments[i - 1] + segVelocity * segTime;
                if (use_Curve)
                {
                    float progress = (1.0f / segmentCount) * i;
                    segments[i].x += CurveX.Evaluate(progress);
                    segments[i].y += CurveY.Evaluate(progress);
                    segments[i].z += CurveZ.Evaluate(progress);
                }

                segments[i].y = Mathf.Clamp(segments[i].y, 0.25f, 150f);
                if (hits <= Max_Collide)
                {
                    kept.Add(segments[i]);
                }
            }
        }

        // The line gets one vertex per kept point. The start point is not among them.
        if (sightLine != null)
        {
            sightLine.SetVertexCount(kept.Count);
            for (int i = 0; i < kept.Count; i++)
            {
                sightLine.SetPosition(i, kept[i]);
            }
        }
    }
    private void Awake()
    {
        // The Rigidbody and SphereCollider are cached here; collide is the collider that
        // IgnoreCollision toggles against players.
        rig = gameObject.GetComponent<Rigidbody>();
        collide = gameObject.GetComponent<SphereCollider>();
        
    }
    private IEnumerator Start()
    {
        // The start pose is recorded once and used later by Reset and restart.
        start_pos = transform.position;
        start_rot = transform.rotation;
        direction = transform.forward;
        yield return new WaitForSeconds(wait_for_start);
    }
    

    

    /// <summary>
    /// Releases any carrier and enables physics. It then aims at lookat plus offset_rotation and
    /// copies the new forward into direction before simulatePath reads it; without that order the
    /// path would use the old aim.
    /// </summary>
    public void Shoot()
    {
        if (Son_Shoot != null)
        {
            Son_Shoot.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
            Son_Shoot.volume = UnityEngine.Random.Range(0.6f, 0.8f);
            Son_Shoot.Play();
        }
        follower = true;
        follow = null;
        ready = true;
        // The ball must be non-kinematic here, because Reset leaves it kinematic and the velocity
        // set in FixedUpdate would otherwise have no effect.
        rig.isKinematic = false;
       

        if (Instance_on_Shoot != null)
        {
            Instantiate(Instance_on_Shoot, transform.position, Quaternion.identity);
        }
        action_shoot.Invoke();
        transform.LookAt(lookat.transform.position + offset_rotation);
        direction = transform.forward;
        simulatePath();
    }

    // Update is called once per frame
    public void Update()
    {
        if (!ready)
        {
            return;
        }
    }

    public void Pass()
    {
    }

    /// <summary>
    /// Once nobody carries the ball, contact with the last player it touched is switched back on.
    /// </summary>
    public void secure_collider()
    {
        if (follow == null && Last_Collide != null)
        {
            Physics.IgnoreCollision(collide, Last_Collide, false);
            Last_Collide = null;
        }
    }

    private void FixedUpdate()
    {
        if (!ready)
        {
            return;
        }

        // These are the signed horizontal angles in degrees from the ball's forward to b1 and b2.
        // A point straight to the right, at local (1, 0, 0), gives Atan2(1, 0) = 90, and one to
        // the left gives -90.
        Vector3 goal = transform.InverseTransformPoint(b1.transform.position);
        angle1 = Mathf.Atan2(goal.x, goal.z) * Mathf.Rad2Deg;
        goal = transform.InverseTransformPoint(b2.transform.position);
        angle2 = Mathf.Atan2(goal.x, goal.z) * Mathf.Rad2Deg;
        // While carried, path following is switched off and gravity is disabled. The follower
        // branch below therefore never runs in the same step.
        if (follow != null)
        {
            follower = false;
            rig.useGravity = false;
       

            var direction = follow.gameObject.transform.position - transform.position;
            // The ball aims 0.75 units in front of the carrier and 0.25 units up, so it sits at
            // the player's feet rather than inside them.
            direction += follow.gameObject.transform.forward*.75f + new Vector3(0,.25f,0);
            Vector3 finaledirection =  direction * Time.deltaTime * speed;
            // Each step closes 85% of the gap between the current velocity and the wanted one.
            rig.velocity = Vector3.Lerp(rig.velocity,finaledirection,.85f);
            
        }
        
       
       

        
        if (follower)
        {
            rig.useGravity = false;
            // The search starts at 1000, so if every point is farther away than that, nearest
            // stays 0.
            var best = 1000f;
            Vector3 pos = transform.position;
            int index = 0;
            int nearest = 0;
            foreach (Vector3 pt in segments)
            {
                float dist = Vector3.Distance(pt, pos);
                if (dist < best)
                {
                    best = dist;
                    nearest = index;
                }

                index++;
            }

            // Path following ends when the ball is within 0.25 units of the last point; after
            // that, the else-if branch below turns gravity back on.
            if (segments.Length != 0 &&
                Vector3.Distance(transform.position, segments[segments.Length-1]) < .25f)
            {
                follower = false;
            }
            else
            {
                if (nearest + 1 < segments.Length)
                {
                    Vector3 target = segments[nearest + 1];
                    Vector3 direction = target - transform.position;
                    direction = direction.normalized;                   
                    // Moves toward the point after the nearest one, at speed × boost × frame time.
                    // For example, 5 × 100 × 0.02 gives 10 units per second.
                    rig.velocity = direction * Time.deltaTime * speed*boost;                                      
                }                         
            }


        }
        else if (follow == null)
        {
            rig.useGravity = true;
        }
        
       
    }

    public void Reset()
    {
        // Callers raise the score before calling this, so the tenth goal ends the match instead of
        // restarting play. Only scor1 reaching 10 sets youwin.
        if (scor1 == 10 || scor2 == 10)
        {
            if (scor1 == 10)
            {
                easy.me.youwin = true;
            }

            easy.me.finish("fun");
            return;
        }

        transform.position = start_pos;

        transform.rotation = start_rot;
        // The ball is frozen until the next Shoot makes it non-kinematic again.
        rig.isKinematic = true;
        rig.velocity = Vector3.zero;
        rig.angularVelocity = Vector3.zero;
        action_resest.Invoke();
        Son_Goal.Play();
        Image_But.SetActive(true);
        // Image_But is shown for half a second and then hidden by after.
        Invoke("after", .5f);
        T1.text = scor1.ToString();
        T2.text = scor2.ToString();

        // restart clears ready, so the ball stays idle for wait_for_start seconds.
        restart();
        rig.mass = 1f;
        // Every Fast_Replace in the scene is told to Replace, and the team object is reset.
        foreach (Fast_Replace r in FindObjectsOfType<Fast_Replace>())
        {
            r.Replace();
        }

        FindObjectOfType<FootBall_Team>().reset();
    }

    public void after()
    {
        Image_But.SetActive(false);
    }

    public void restart()
    {
        transform.position = start_pos;
        transform.rotation = start_rot;
        rig.velocity = Vector3.zero;
        rig.angularVelocity = Vector3.zero;
        direction = transform.forward;
        // Setting ready to false makes FixedUpdate do nothing until goreadytrue fires.
        ready = false;
        follow = null;
        Invoke("goreadytrue", wait_for_start);
    }

    public void goreadytrue()
    {
        ready = true;
    }

    public void OnTriggerEnter(Collider Other)
    {
        // Trigger events count only while the match state is foot.Runne.
        if (FootBall_Team.me.ff != foot.Runne)
        {
            return;
        }

        Debug.Log("BALL OnTriggerEnter  " + Other.name);
        if (Other.name == "TOUCHE")
        {
            FootBall_Team.me.intouche();
        }

        // Crossing Corner1 after a hit by a Player-tagged object gives a six-metre kick; any other
        // last hitter gives a corner. Corner2 does the same with GameController.
        if (Other.name == "Corner1")
        {
            if (FootBall_Team.me.Last_Hit.tag == "Player")
            {
                FootBall_Team.me.SixMetre();
            }
            else
            {
                FootBall_Team.me.incorner();
            }
        }

        if (Other.name == "Corner2")
        {
            if (FootBall_Team.me.Last_Hit.tag == "GameController")
            {
                FootBall_Team.me.SixMetre();
            }
            else
            {
                FootBall_Team.me.incorner();
            }
        }


        // A ball in Goal1 scores for side 2, and a ball in Goal2 scores for side 1.
        if (Other.transform.tag == "Goal1")
        {
            if (instance_When_Goal != null)
            {
                Instantiate(instance_When_Goal, transform.position, transform.rotation);
            }

            scor2++;
            Reset();
            easy.me.score += Random.Range(1000, 2500);
            FootBall_Team.me.but();
        }

        if (Other.transform.tag == "Goal2")
        {
            if (instance_When_Goal != null)
            {
                Instantiate(instance_When_Goal, transform.position, transform.rotation);
            }

            scor1++;
            Reset();
            easy.me.score += Random.Range(1000, 2500);
            FootBall_Team.me.but();
        }

        if (Other.tag == "but")
        {
            if (follow == null)
            {
                sport.me.but(Other.name);
            }

            // When the ball is carried, a but contact counts only if the carrier's z lies strictly
            // between -2 and 2.
            if (follow != null)
            {
                Vector3 carrier = follow.transform.position;
                if (carrier.z < 2f)
                {
                    if (follow.transform.position.z > -2f)
                    {
                        sport.me.but(Other.name);
                    }
                }
            }
        }

        if (Other.tag == "out")
        {
            sport.me.resest();
        }

        // The first Basic_anim touched takes the ball. After that, only a player from the other
        // team can take it away. A team 0 player that takes it is also stored in pp.
        if (Other.transform.gameObject.GetComponent<Basic_anim>() != null)
        {
            if (follow == null)
            {
                follow = Other.gameObject;
                sport.me.controler = Other.transform.gameObject.GetComponent<Basic_anim>();
            }
            else if(follow.gameObject.GetComponent<Basic_anim>().team !=
                    Other.transform.gameObject.GetComponent<Basic_anim>().team)
            {
                follow = Other.gameObject;
                sport.me.controler = Other.transform.gameObject.GetComponent<Basic_anim>();
                if (follow.gameObject.GetComponent<Basic_anim>().team == 0)
                {
                    sport.me.pp = follow.gameObject.GetComponent<Basic_anim>();
                }
            }
        }
    }

    public void OnCollisionEnter(Collision Other)
    {
        if (Son_Hit != null)
        {
            Son_Hit.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
            Son_Hit.volume = UnityEngine.Random.Range(0.6f, 0.8f);
            Son_Hit.Play();
        }

        // The root tag is checked, so a child collider of a Ground-tagged object also stops path
        // following.
        if (Other.transform.root.tag == "Ground")
        {
            follower = false;
        }

        if (Other.transform.root.tag == "Player"||Other.transform.root.tag == "GameController")
        {
            // Only one player collider is ignored at a time: the previous one gets its contact
            // back before the new one is ignored.
            if (Last_Collide != null)
            {
                Physics.IgnoreCollision(collide, Last_Collide, false);
            }

            Physics.IgnoreCollision(collide, Other.collider, true);
            Last_Collide = Other.collider;
            Debug.Log("Collision Player "+Other.gameObject.name);
            FootBall_Team.me.Ball_Collision(Other);
        }
    }
}

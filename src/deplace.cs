/*
 * Moves a unit each physics step, either from player input or, when automatic, by steering toward
 * the target held by the root's cible, and feeds the resulting axes to the Animator. Start gathers
 * the optional Animator, Rigidbody, CharacterController, NavMeshAgent and SkinnedMeshRenderer, and
 * copies iam and the bot flag from the info found under the root. When a NavMeshAgent exists,
 * FixedUpdate skips all manual movement and navaction re-aims the agent once a second instead.
 * Set_Boost loads a speed bonus into boost.x that move drains over time, and LateUpdate can pull
 * the unit back onto the NavMesh near its edges.
 */
using UnityEngine;
using UnityEngine.AI;

public class deplace : MonoBehaviour
{
    /// <summary>
    /// Both references are taken from the hierarchy root in Start; Start and FixedUpdate read inf
    /// without a null check, so an info must exist under the root.
    /// </summary>
    private info inf;
    private cible cib;

    /// <summary>
    /// Start creates an empty object when none is assigned; move then places it each step at the
    /// position the unit is about to move to.
    /// </summary>
    public Transform hit_pos;
    /// <summary>
    /// Horizontal and vertical axes; in automatic mode move overwrites bh with a turn amount in the
    /// range -1 to 1.
    /// </summary>
    public float bh, bv;
    /// <summary>
    /// Copied from info.iam in Start and used as the index into easy.me.inpot in Get_Input.
    /// </summary>
    public int iam;

    /// <summary>
    /// x is the current speed, eased toward y while any axis is non-zero and reset to 0 when both
    /// are zero; info.setup adds the character's speed to y and z.
    /// </summary>
    public Vector3 max_speed = new Vector3(0,10,10);
    public float zone_aggro=2;

    public Vector3 directionVector;
    public Vector3 new_velocity;
    public Vector3 velocity;


    [Header("Script")]
    Animator meca;
    CharacterController car;
    NavMeshAgent nav;
    Rigidbody rig;
    SkinnedMeshRenderer skin;

    public float Gravity = 9.6f;
    public float speed_rotation;
    public bool automatique;

    [Header("BOOST")]
    public bool can_boost;
    /// <summary>
    /// x is the extra speed still active, y is the value Set_Boost loads into x, and z is how many
    /// units per second x drains toward 0 (with the default 10 and 10 a boost lasts one second).
    /// </summary>
    public Vector3 boost = new Vector3(0, 10, 10);
    public ParticleSystem boost_particle;


    /// <summary>
    /// Enables the edge correction done in LateUpdate.
    /// </summary>
    public bool limite_move_on_nav_mesh;
    private float bh2;
    private float bv2;
    public bool auto_walk;



    // Use this for initialization
    void Start()
    {
        // Ensures hit_pos exists, because move writes its position on every step.
        if (hit_pos == null)
        {
            hit_pos = new GameObject().transform;
            hit_pos.name = "HIT_Player" + this.name;
        }

        cib = transform.root.GetComponent<cible>();
        inf = transform.root.GetComponentInChildren<info>();

        if (meca == null && gameObject.GetComponentInChildren<Animator>() != null)
        {
            meca = gameObject.GetComponentInChildren<Animator>();
        }

        if (meca != null && mecaOverrideController != null)
        {
            meca.runtimeAnimatorController = mecaOverrideController;
        }

        if (gameObject.GetComponent<Rigidbody>() != null)
        {
            rig = gameObject.GetComponent<Rigidbody>();
        }
        if (gameObject.GetComponentInChildren<CharacterController>() != null)
        {
            car = gameObject.GetComponentInChildren<CharacterController>();
        }
        if (gameObject.GetComponentInChildren<NavMeshAgent>() != null)
        {
            nav = gameObject.GetComponentInChildren<NavMeshAgent>();
        }


        if (gameObject.GetComponentInChildren<SkinnedMeshRenderer>() != null)
        {
            skin = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
        }

        iam = inf.iam;

        // Bots always steer themselves, so Rotate is skipped and lookme is used.
        if (inf.bot)
        {
            automatique = true;
        }

        if (nav!= null)
        {
            // Starts after one second and repeats every second, so the agent's destination follows
            // the target with up to a second of delay.
            InvokeRepeating("navaction",1,1);
        }
        
    }

    public void navaction()
    {
        // Needs a target; nothing happens while cib.Target is null.
        if(cib.Target!=null && nav!= null)
        {
            nav.SetDestination(cib.Target.transform.position);
        }
    }

    /// <summary>
    /// Ground-probe settings, plus the results written by hit_ground and hit_forward.
    /// </summary>
    [System.Serializable]
    public class Ground
    {
        public bool check_ground;
        public LayerMask Layer_Ground;
        public float hit_ground_distance;
        public float lerpSpeed =5;
        public float hit_ground_distance_set_bool=2;
        public bool OnGroud;
        public float last_ground_hit;

        public Vector3 surfaceNormal;
    }

    /// <summary>
    /// The ground probe runs even for dead or agent-driven units; input, rotation and movement run
    /// only when there is no NavMeshAgent and the unit is alive.
    /// </summary>
    void FixedUpdate()
    {
        if (ground.check_ground)
        {
            hit_ground();
        }
        
        if (!nav && !inf.dead)
        {
            if (!inf.bot)
            {
                Get_Input();
            }         

            // Manual units turn from raw input in Rotate, automatic ones ease toward their target
            // in lookme, and both then move forward in move.
            if (!automatique)
            {
                Rotate();// Moove
            }

            if (automatique&& cib.Target!=null) lookme(cib.Target);

            move(); // Moove
        }

    }

    public Ground ground= new Ground();


    /// <summary>
    /// When the unit is within 1 unit of the nearest NavMesh edge, it is moved toward the closest
    /// NavMesh point sampled within 5 units, at up to 5 units per second.
    /// </summary>
    private void LateUpdate()
    {
        // Limite on NAv mesh

        NavMeshHit correct;
        NavMeshHit hit;
        if (limite_move_on_nav_mesh)
        {
            if (NavMesh.FindClosestEdge(transform.position, out hit, NavMesh.AllAreas))
            {
                if (hit.distance < 1)
                {
                    if (NavMesh.SamplePosition(transform.position, out correct, 5f, NavMesh.AllAreas))
                    {
                        if (car != null)
                        {
                            car.transform.position = Vector3.MoveTowards(transform.position, correct.position, Time.deltaTime * 5f);
                        }
                        else
                        {
                            transform.position = Vector3.MoveTowards(transform.position, correct.position, Time.deltaTime * 5f);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sums three sources (the easy.me.inpot slot for iam with v negated, the ETCInput axis and the
    /// Unity axis), so each value can exceed 1 in size; auto_walk forces bh to 1 until
    /// easy.me.isfinish is set.
    /// </summary>
    public void Get_Input()
    {
        bh = easy.me.inpot[iam].h + ETCInput.GetAxis("Horizontal") + Input.GetAxis("Horizontal");
        bv = -easy.me.inpot[iam].v + ETCInput.GetAxis("Vertical") + Input.GetAxis("Vertical");
        if (auto_walk&& !easy.me.isfinish) bh = 1;
    }
    
    private Vector3 linearTargetDirection;

    /// <summary>
    /// Movement always goes along transform.forward; input only decides speed, facing and the
    /// Animator floats.
    /// </summary>
    public void move()
    {
        if (automatique)
        {
            if (cib.Target == null) return;
            
            float turnspeed = 5;
            // atan2 of the target's local x and z gives its signed angle from forward in degrees;
            // for example a target at local (1,0,1) is 45°, times 5 is 225, clamped to 1, so any
            // angle beyond 0.2° gives a full turn value.
            Vector3 relativePos = transform.InverseTransformPoint(cib.Target.transform.position);
            float angle = Mathf.Atan2(relativePos.x, relativePos.z) * Mathf.Rad2Deg;
            float turnAmount = Mathf.Clamp(angle * turnspeed, -1f, 1f) * Mathf.Sign(1);
            bh = turnAmount;
        }
        else
        {
            // With no boost active and some input, the unit snaps to face the input direction plus
            // the camera's yaw; for example bh 1, bv 0 gives yaw 90° added to the camera's.
            if (boost.x == 0 && Mathf.Abs(bh) + Mathf.Abs(bv) != 0)
            {
                directionVector = new Vector3(bh, 0.0f, bv);
                var targetRotation = Quaternion.LookRotation(directionVector);
                        transform.eulerAngles = targetRotation.eulerAngles + new Vector3(0, Camera.main.gameObject.transform.eulerAngles.y, 0);
            }
            if (Mathf.Abs(bh2) + Mathf.Abs(bv2) != 0)
            {
                directionVector = new Vector3(bh2, 0.0f, bv2);
            }
       

        }


        // A fixed downward step of Gravity times deltaTime each step; it is not accumulated, so
        // falling does not speed up.
        Vector3 velocityGravity = Vector3.zero;
        velocityGravity.y -= Gravity * Time.deltaTime;

        // During a boost the forward axis is held at 1, so the unit keeps moving even without
        // input.
        if (boost.x != 0)
        {
            bv = 1;
        }
        if (Mathf.Abs(bh) + Mathf.Abs(bv) != 0)
        {
            // With a 0.02 s step the factor is 0.6, so the speed gets most of the way to
            // max_speed.y within a few steps.
            max_speed.x = Mathf.Lerp(max_speed.x, max_speed.y, Time.deltaTime * 30);
        }
        else
        {
            max_speed.x = 0;
        }


        // Blocked units lose their axes here, after the speed was already eased from the earlier
        // input; their velocity is instead reduced further below.
        if (!inf.canmove)
        {
            bh = 0;
            bv = 0;
        }

        Vector3 direction = new Vector3(bh, 0, bv);
        direction = Camera.main.transform.TransformDirection(direction);

        // Example: max_speed.x 10, boost.x 0 and a 0.02 s step give 0.2 units per step forward;
        // during a boost, boost.x is multiplied by the summed size of both axes and added first.
        new_velocity = transform.forward * (max_speed.x + (boost.x * (Mathf.Abs(bh) + Mathf.Abs(bv))))* Time.deltaTime;
        // velocity eases toward the new value by deltaTime times 20 (0.4 at a 0.02 s step), which
        // smooths starts and stops.
        velocity = Vector3.Lerp(velocity, new_velocity, (Time.deltaTime * 20));
        new_velocity.y = 0;

        boost.x = Mathf.MoveTowards(boost.x, 0, (Time.deltaTime * boost.z));
        // Each blocked step divides the eased velocity by 1.3, so the unit slides to a stop over
        // several steps.
        if (!inf.canmove) velocity /= 1.3f;

        // Units with both a CharacterController and a Rigidbody get both moves applied in the same
        // step.
        if (car != null)
        {
            car.Move(velocityGravity + velocity);
        }
        if (rig!= null)
        {
            MovePosition(transform.position + velocityGravity + velocity);
        }
        
        // Keeps hit_pos at the position the unit was moved to, gravity step included.
        hit_pos.position = transform.position + velocityGravity + velocity;

        if (meca!= null)
        {
            meca.SetFloat("Horizontal", bh);
            meca.SetFloat("Vertical", bv);
        }
        
    }

    

    /// <summary>
    /// Reads the raw axes directly rather than bh and bv, so only the keyboard and the ETCInput
    /// axes turn the unit.
    /// </summary>
    void Rotate()
    {
        Vector3 directionVector = new Vector3(Input.GetAxisRaw("Horizontal") + ETCInput.GetAxis("Horizontal"), 0f, Input.GetAxisRaw("Vertical") + ETCInput.GetAxis("Vertical"));
        // Rotation ignores horizontal input below 0.3, and the 0.3 dead zone is then taken off
        // x toward zero, on either side.
        if (Mathf.Abs(directionVector.x)<0.3f) return;

        // Example: an x of 0.8 becomes 0.5 and -0.8 becomes -0.5.
        directionVector.x -= 0.3f * Mathf.Sign(directionVector.x);

        Vector3 facing = transform.forward;
        
        if (directionVector != Vector3.zero)
        {
            // The camera rotation maps the input into world space, and the last non-zero direction
            // is kept in the field between calls.
            linearTargetDirection = Camera.main.transform.rotation * directionVector;
        }

        // Turns at 1/speed_rotation radians per second, so a larger speed_rotation turns slower
        // here, while lookme uses it as a lerp rate where larger means faster.
        facing = Vector3.RotateTowards(facing, linearTargetDirection, Time.deltaTime * (1 / speed_rotation), 1);
        
        facing.y = 0f;

        transform.rotation = Quaternion.LookRotation(facing);
    }
      

    /// <summary>
    /// Only has an effect when can_boost is set; it reloads boost.x to boost.y even mid-boost,
    /// emits three particles and plays the boost sound at the unit.
    /// </summary>
    public void Set_Boost()
    {
        if (can_boost)
        {
            boost.x = boost.y;
            if (boost_particle != null)
            {
                boost_particle.Emit(3);
            }
            Sonman.me.play_sound(Sonnore.boost, transform.position);
        }
    }

    /// <summary>
    /// Turns only around the vertical axis, since the height difference is dropped, and eases
    /// toward the target by deltaTime times speed_rotation each call.
    /// </summary>
    public void lookme(GameObject target)
    {
        if (target != null)
        {
            Vector3 direction = target.transform.position - transform.position;
           direction.y = 0.0f;
           Quaternion targetRotation = Quaternion.LookRotation(direction);
           transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime* speed_rotation);
            
        }
    }

   


    /// <summary>
    /// Casts 0.5 units forward from 0.35 units above the pivot and returns the first object hit,
    /// also blending the hit normal into ground.surfaceNormal.
    /// </summary>
    public GameObject hit_forward()
    {
        RaycastHit hit;
        // The mask is every layer except the unit's own, so its own colliders are not hit.
        int mask = 1 << this.gameObject.layer;
        mask = ~mask;

        Vector3 origin = transform.position;
        origin.y += 0.35f;

        if (Physics.Raycast(origin, transform.forward, out hit, 0.5f, mask))
        {
            ground.surfaceNormal = Vector3.Lerp(ground.surfaceNormal, hit.normal, ground.lerpSpeed * Time.deltaTime);

            return hit.collider.gameObject;
        }

        return null;
    }

    /// <summary>
    /// Only layers in ground.Layer_Ground are tested, and the cast reaches 100 units down from its
    /// start.
    /// </summary>
    public void hit_ground()
    {
        RaycastHit hit;
        int mask = 1 << this.gameObject.layer;
        mask = ~mask;

        Debug.DrawLine(transform.position+ transform.up * 5, transform.position - transform.up * 5, Color.green, 1f);
        // The ray starts 5 units above the pivot, so those 5 units are taken off hit.distance: with
        // the default threshold of 2, the unit counts as grounded within 2 units over the ground.
        if (Physics.Raycast(transform.position + Vector3.up * 5, Vector3.down, out hit, 100, ground.Layer_Ground))
        {
            // Stores the raw distance, which still includes the 5-unit start offset.
            ground.hit_ground_distance = hit.distance;

            if (hit.distance - 5 > ground.hit_ground_distance_set_bool)
            {
                ground.OnGroud = false;
            }
            else
            {
                ground.surfaceNormal = Vector3.Lerp(ground.surfaceNormal, hit.normal, ground.lerpSpeed * Time.deltaTime);
                // Records when the ground was last within reach, using Time.time.
                ground.last_ground_hit = Time.time;
                ground.OnGroud = true;
            }
        }
        else
        {
            ground.OnGroud = false;
        }
    }



    /// <summary>
    /// Sets an absolute yaw around world up, through the Rigidbody when one exists so physics
    /// interpolation applies.
    /// </summary>
    private void MoveOrientation(float angle)
    {
        Quaternion targetRot = Quaternion.AngleAxis(angle, Vector3.up);
        if (rig != null)
        {
            rig.MoveRotation(targetRot);
        }
        else
        {
            transform.rotation = targetRot;
        }
    }


    /// <summary>
    /// Goes through Rigidbody.MovePosition when present, otherwise sets the transform directly.
    /// </summary>
    private void MovePosition(Vector3 worldPos)
    {
        if (rig != null)
        {
            rig.MovePosition(worldPos);
        }
        else
        {
            transform.position = worldPos;
        }

    }

    /// <summary>
    /// Start applies this to the Animator only when both it and the Animator are present.
    /// </summary>
    private AnimatorOverrideController mecaOverrideController;
}

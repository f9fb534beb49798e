/*
 * Controls a car's boost and air spin. FixedUpdate reads a speed from an animation curve, using
 * the time since the last boost, and turns the dial to match. It then counts grounded wheels: in
 * the air it sets a speed-scaled spin about z and raises the score, and on the ground it eases the
 * body toward +x. Boost fires from Update, resets the curve time and pushes the rigidbody forward.
 * Contact held for two seconds, or entering a trigger, calls finish.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FlipCar : MonoBehaviour {

	public Rigidbody	rig;
	
	public float	vitesse;
	
	public RectTransform bar;
	
	public WheelDrive drive;
	
	private WheelCollider[] m_Wheels;
	
	public Transform		fixt;
	
	public AudioSource	last_Source;
	
	public float		rotation_speed;
	public Vector3		vector_rotation;
	
	public bool		ground;
	
	public AudioSource vroum;
	
	public AnimationCurve curve;
	
	public float Eva_Curve = 0;
	public float check_rotation_force;
	public float fix;
	
	void		Start ()
	{
		
		fixt = GameObject.Find ("FIX").transform;
		
		
		// Places FIX ten units ahead of the car along its forward axis.
		fixt.transform.position = transform.position +transform.forward *10;
		
		rig = gameObject.GetComponent <Rigidbody> ();
		
		m_Wheels = GetComponentsInChildren<WheelCollider>();

		bar = GameObject.FindGameObjectWithTag ("Fast").GetComponent <RectTransform> ();

	}
	public void	Boost ()
	{
		
		drive.boost = vitesse;
		
		GameObject Bruit = Instantiate (vroum.gameObject);
		Bruit.GetComponent <AudioSource> ().Play ();
		
		// Each new boost sound halves the volume of the one just before it.
		if (last_Source != null)
			last_Source.volume /= 2;
		last_Source = Bruit.GetComponent <AudioSource> ();
		
		
		Eva_Curve = 0;
		
		// vitesse still holds the curve value from the last FixedUpdate; the reset above only
		// takes effect at the next evaluation.
		rig.AddForce (transform.forward * vitesse ,ForceMode.Acceleration);
		
	}
	
	
	public float ColliderTimer = 0f;
	void		FixedUpdate ()
	{
		if (easy.me.isfinish)
			return;

		if (ColliderTimer >= 2f)
		{
			easy.me.finish ("Collider Timer");
		}

		
		vitesse = curve.Evaluate(Eva_Curve);
		
		Eva_Curve += Time.deltaTime;
		
		// For vitesse 100 the dial sits at 122 degrees; above 222 the remainder goes negative.
		bar.eulerAngles = new Vector3 (0,0,(222f - vitesse) % 360);

		
		
		int		grounded = 0;
		foreach (WheelCollider wheel in m_Wheels)
		{
			if (wheel.isGrounded)
				++grounded;
		}
		
		bool	was_ground = ground;
		
		if (grounded == 0)
		{
			ground = false;
		}
		else
		{
			ground = true;
		}
		
		if (!ground)
		{
			
			check_rotation_force = (rig.velocity.magnitude) *rotation_speed * Time.deltaTime;
			
			// Example: speed 20, rotation_speed 5 and a 0.02 step give 2 times vector_rotation,
			// before x and y are zeroed.
			rig.angularVelocity = vector_rotation * rig.velocity.magnitude *rotation_speed * Time.deltaTime;
			
			
			Vector3	vector = rig.angularVelocity;
			
			vector.y = 0;
			vector.x = 0;
			
			rig.angularVelocity = vector;
			
			easy.me.score++;
			
		}
		else
		{
		
			// Spin is cleared only on the step when the car lands.
			if (ground != was_ground)
			{
				rig.angularVelocity = Vector3.zero;
			}
			
			Vector3	rot = ((transform.position) - (transform.position + new Vector3 (-10,0,0) ));
			Quaternion rotation = Quaternion.LookRotation (rot);
			// rot is always (10,0,0), and the blend factor of step times 0.1 makes the turn
			// gradual.
			rig.rotation = Quaternion.Lerp (transform.rotation, rotation ,Time.deltaTime *0.1f);
			
		}
	}
	// A press is read once a frame: FixedUpdate may run no time or several times in one.
	void		Update ()
	{
		if (easy.me.isfinish)
			return;
		
		if (Input.GetKeyDown ("b"))
		{
			Boost ();
		}
		
		
		if (ETCInput.GetButtonDown ("boost"))
		{
			Boost ();
		}
	}
		
		
		void	OnCollisionStay (Collision Other)
		{
			ColliderTimer += Time.deltaTime;
		}
		void	OnCollisionExit (Collision Other)
		{
			ColliderTimer =0;
		}
	void		OnTriggerEnter (Collider Other)
	{
		if (!easy.me.isfinish)
			easy.me.finish ("end");
	}

}

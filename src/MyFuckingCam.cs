/*
 * Camera that runs its logic in whichever of Update, FixedUpdate or LateUpdate matches updateMode.
 * In special mode it glides toward the super_position entry at inpos and looks at the target.
 * Otherwise it chases the target with eased yaw, height and position, then applies offsets, pinned
 * axes and an optional eased look. With use_super set, Start gathers the Weapon-tagged objects and
 * checkpos refreshes pro from them every 0.3 seconds.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

public class MyFuckingCam : MonoBehaviour
{
	[System.Serializable]
	public enum UpdateMode { Update, FixedUpdate, LateUpdate }
	[System.Serializable]
	public class supercam
	{
		public float distance;
		public float height;
	}
	public bool special;
	public List<GameObject> super_position;
	public UpdateMode updateMode = UpdateMode.LateUpdate;
	[SerializeField] public Transform target = null;
	[SerializeField] private float distance = 10.0f;
	[SerializeField] private float height = 5.0f;
	[SerializeField] private float rotationDamping;
	[SerializeField] private float heightDamping;
	public int inpos;
	public bool use_super;
	public bool onuse;
	[SerializeField]
	public supercam[] cam;	
	public float speed = 30f;
	public Vector3 off;
	public Vector3 off_target;
	public Vector3 off_rotation;
	
	public float speed_look_at;
	public Vector3 fix_pos;
	public Vector3 look_offset;
	public GameObject pro;
	protected virtual void Update()
	{
		if (updateMode == UpdateMode.Update)
		{
			
			if (special)
			{
				Special_Update();
			}
			else
			{
				newUpdate();
			}
		}
	}
	protected virtual void FixedUpdate()
	{
		if (updateMode == UpdateMode.FixedUpdate)
		{
			if (special)
			{
				Special_Update();
			}
			else
			{
				newUpdate();
			}
		}
	}
	protected virtual void LateUpdate()
	{
		if (updateMode == UpdateMode.LateUpdate)
		{
			if (special)
			{
				Special_Update();
			}
			else
			{
				newUpdate();
			}
		}
	}

	private void Start()
	{
		if (use_super)
		{
			super_position = GameObject.FindGameObjectsWithTag("Weapon").ToList();
			InvokeRepeating("checkpos",0,.3f);
		}
	}

	public void checkpos()
	{
		if (target != null)
		{
			// pro holds whatever easy.me.proche returns for the gathered objects and the target's
			// position.
			pro = easy.me.proche(super_position,target.transform.position);
		}
	}
	public void Special_Update()
	{
		// inpos must be a valid index into super_position, and target must be set.
		Vector3 spot = super_position[inpos].transform.position;
		transform.position=Vector3.MoveTowards(transform.position, spot, Time.deltaTime *speed);
		transform.LookAt (target.transform.position);
	}
	
	public void newUpdate()
	{
		if (!target)
		{
			// On the call that adopts easy.me.iam as the target, the method returns early, so
			// tracking starts on the next call.
			if (easy.me.iam != null)
			{
				target = easy.me.iam.transform;

			}
			return;
		}

		// When the camera is more than 25 units from the target, it jumps to 3 units above
		// easy.me.iam instead of easing there.
		if (Vector3.Distance(transform.position,target.transform.position) >25f)
		{
			transform.position = easy.me.iam.transform.position+new Vector3(0,3,0);
		}
        
        float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);		
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);



		Vector3 finaltarget = target.position +off_target- currentRotation * Vector3.forward * distance;
		
		// heightDamping also sets how fast the horizontal position eases; the height is then
		// overwritten by the separately eased currentHeight.
		transform.position = Vector3.Lerp(transform.position, finaltarget,heightDamping * Time.deltaTime);
		Vector3 position = new Vector3(transform.position.x,currentHeight, transform.position.z);
		position += off;
		// A non-zero component of fix_pos pins that axis. Because zero means free, an axis cannot
		// be pinned at exactly 0.
		if (fix_pos.x!=0)
		{
			position.x = fix_pos.x;
		}

		if (fix_pos.y!=0)
		{
			position.y = fix_pos.y;
		}
		
		if (fix_pos.z!=0)
		{
			position.z = fix_pos.z;
		}
		transform.position = position;

		

		// A speed_look_at of 0 snaps the camera to face the target; any other value eases it
		// there.
		if (speed_look_at == 0)
		{
			transform.LookAt (target.transform.position+look_offset);
		}
		else
		{
           


			Vector3 dir = (target.transform.position+look_offset) - transform.position;
			Quaternion look = Quaternion.LookRotation(dir);
			transform.rotation = Quaternion.Lerp(transform.rotation, look,speed_look_at * Time.deltaTime);
			
		}

		// off_rotation is added after aiming on every call, so the camera faces the target with a
		// fixed tilt.
		if (off_rotation != Vector3.zero)
		{
			transform.eulerAngles +=off_rotation;
		}
		
	}
}

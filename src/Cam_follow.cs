/*
 * Chase camera for easy.me.iam that eases its yaw and height toward the target. Each frame it
 * places itself distance units behind the target along that eased yaw and looks at it. If it
 * collides with something, its Rigidbody's motion is cleared.
 */
#pragma warning disable

using UnityEngine;
using UnityEngine.Serialization;

public class Cam_follow : MonoBehaviour {
    
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	void LateUpdate () {
		
		if (easy.me.iam == null)
		{
			return;
		}

		if (target == null)
		{
			target = easy.me.iam.transform;			
		}

		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		// The damping times the frame time is the share of the gap closed each frame. For example,
		// 3 × 0.02 = 0.06 closes 6% of the remaining angle.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.smoothDeltaTime);		
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.smoothDeltaTime);		
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);		
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;		
		transform.position = new Vector3 (transform.position.x,currentHeight, transform.position.z);		
		transform.LookAt (target);
	}

	void OnCollisionEnter (Collision other)
	{
		Debug.Log("cam hit");
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
	}
}

using UnityEngine;

/// <summary>
/// Drives the wheels from the vertical input plus the boost.
/// </summary>
public class WheelDrive : MonoBehaviour
{
    public float maxTorque = 300f;
    public float boost;
    WheelCollider[] m_Wheels;

    void Start()
    {
        m_Wheels = GetComponentsInChildren<WheelCollider>();
    }

    void FixedUpdate()
    {
        float torque = (Input.GetAxis("Vertical") + ETCInput.GetAxis("Vertical")) * maxTorque + boost;
        foreach (WheelCollider wheel in m_Wheels)
        {
            wheel.motorTorque = torque;
        }
    }
}

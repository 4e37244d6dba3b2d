/*
 * Freezes and resumes the attached rigidbody according to copPause. On entering pause, FixedUpdate
 * saves the body's velocities, makes it kinematic and disables the car input component. On leaving
 * pause, it reverses this and reapplies the saved motion as impulses.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class RigidbodyPauseCop : MonoBehaviour
{
	public bool pause;
	public bool copPause;
	
	public KeyCode key = KeyCode.P;
	
	private Rigidbody m_rigidbody;
	private Vector3 m_velocity = Vector3.zero;
	private Vector3 m_angularVelocity = Vector3.zero;

	private bool m_pausedState;
	
	private IRDSCarControllInput m_vehicle;
	
	void OnEnable()
	{
		m_rigidbody = GetComponent<Rigidbody>();
		m_vehicle = GetComponent<IRDSCarControllInput>();
	}

	void FixedUpdate ( ) {
		if (copPause){
			pause=true;
		} else {
			pause=false;
		}
		
		// OFF
		if(pause && !m_pausedState)
		{
			//...disable reading input..
			m_velocity = m_rigidbody.velocity;
			m_angularVelocity = m_rigidbody.angularVelocity;
			
			m_pausedState = true;
			
			m_rigidbody.isKinematic = true;
			
			if(m_vehicle)
				m_vehicle.enabled = false;
		}
		else 
		{
			//ON
			if(!pause && m_pausedState)
			{
			m_rigidbody.isKinematic = false;
			
			if(m_vehicle)
				m_vehicle.enabled = true;
			
			m_rigidbody.AddForce(m_velocity, ForceMode.Impulse);
			m_rigidbody.AddTorque(m_angularVelocity, ForceMode.Impulse);
			
			m_pausedState = false;
			}
		}
	}
}

/*
 * Launches whatever hits the spring. On first contact it disables its own box collider and sets
 * the hitter's velocity to 8 along the parent's up direction, or the grandparent's for a static
 * spring. It also marks a marble as jumping, drives the slider motor and plays a sound. A tenth of
 * a second later, ResetPos moves the spring back to the position stored by Set_StartPos, stops the
 * motor and re-enables the collider. Until then, m_isPlay blocks new launches.
 */
using UnityEngine;

public class Object_Spring : MonoBehaviour {
	
	SliderJoint2D m_SliderJoint2D;

	public bool m_isStatic = false;

	[HideInInspector]public bool m_isPlay = false;

	BoxCollider2D m_BoxCollider2D;

	Vector3 m_StartPos = Vector3.zero;
	Vector3 m_StartAngle = Vector3.zero;

	float m_MaxPower = 8f;

	JointMotor2D m_JointMotor2D = new JointMotor2D();

    void OnDestroy()
    {
        CancelInvoke();

        m_SliderJoint2D = null;
        m_BoxCollider2D = null;
	}

	void Awake()
	{
		m_SliderJoint2D = GetComponent< SliderJoint2D >();
		m_BoxCollider2D = GetComponent< BoxCollider2D >();
	}

	void Start()
	{
		m_SliderJoint2D.enabled = true;

		Set_StartPos();
	}

	public void Set_StartPos()
	{
		m_StartPos = transform.position;
	}

	void OnCollisionEnter2D( Collision2D _target )
	{
		if( m_isPlay == false )
		{
			m_BoxCollider2D.enabled = false;
		
			float _x = 0;
			float _y = 0;

			if( m_isStatic )
			{
				// Rotating up by the z angle: at 90 degrees, sin(-90°) = -1 and cos(-90°) ≈ 0, so
				// the velocity is (-8, 0), pointing left.
				_x = m_MaxPower * Mathf.Sin( Mathf.Deg2Rad * -transform.parent.parent.localEulerAngles.z );
				_y = m_MaxPower * Mathf.Cos( Mathf.Deg2Rad * -transform.parent.parent.localEulerAngles.z );
			}
			else
			{
				_x = m_MaxPower * Mathf.Sin( Mathf.Deg2Rad * -transform.parent.localEulerAngles.z );
				_y = m_MaxPower * Mathf.Cos( Mathf.Deg2Rad * -transform.parent.localEulerAngles.z );
			}

			_target.rigidbody.velocity = new Vector2( _x, _y  );

			Model_Marble _Model_Marble = _target.gameObject.GetComponent< Model_Marble >();

			if( _Model_Marble != null )
			{
				_Model_Marble.Set_Jump( true );
			}

			m_JointMotor2D.motorSpeed = 6.0f;
		    m_JointMotor2D.maxMotorTorque = 10000f;
			m_SliderJoint2D.motor = m_JointMotor2D;
			m_isPlay = true;

			SoundManager.GetInstance().Play_SE( COMMON.eSE.eSE_Spring );

			Invoke( "ResetPos", 0.1f );
		}
	}

	void ResetPos()
	{
		transform.position = m_StartPos;

		m_JointMotor2D.motorSpeed = 0.0f;
		m_JointMotor2D.maxMotorTorque = 10000f;

		m_SliderJoint2D.motor = m_JointMotor2D;
		m_isPlay = false;
		m_BoxCollider2D.enabled = true;
	}

	float getAngle( float x1, float y1, float x2, float y2 )
	{
        float x = x2 - x1;
        float y = y2 - y1;

		float rad = Mathf.Atan2(x, y);
	
	    float angle = rad * Mathf.Rad2Deg;

        return angle;
	}
}

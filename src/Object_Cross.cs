/*
 * A left-handed cross sets its hinge motor speed to -50 on start. A loop then keeps the shadow
 * 0.03 down and left of the image, at the shadow's own depth.
 */
using UnityEngine;
using System.Collections;

public class Object_Cross : MonoBehaviour {

	public Transform m_Image;

	public Transform m_Shadow;

	public bool m_isLeft = false;

	public HingeJoint2D m_HingeJoint2D;

    void OnDestroy()
    {
        StopAllCoroutines();

        m_Image = null;
        m_Shadow = null;
        m_HingeJoint2D = null;
	}

	// Use this for initialization
	void Start () {
		if( m_HingeJoint2D != null )
		{
			if( m_isLeft )
			{
				// JointMotor2D is a struct, so the copy is changed and then assigned back.
				JointMotor2D _JointeMotor2D = m_HingeJoint2D.motor;
				_JointeMotor2D.motorSpeed = -50f;
				m_HingeJoint2D.motor = _JointeMotor2D;

			}
		}

		StartCoroutine("MainLoop");
	}

	IEnumerator MainLoop()
	{
		while( true )
		{
			yield return new WaitForSeconds( 0.01f );

			Vector3 _imagePos = m_Image.position;
			m_Shadow.transform.position = new Vector3( _imagePos.x - 0.03f, _imagePos.y - 0.03f, m_Shadow.transform.position.z );
		}
	}
}

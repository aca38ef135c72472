/*
 * Caches the hinge joint in Awake and switches it on in Start.
 */
using UnityEngine;

public class Object_L : MonoBehaviour {

	HingeJoint2D m_HingeJoint2D;

    void OnDestroy()
    {
        m_HingeJoint2D = null;
	}

	// Use this for initialization
	void Awake () {
		m_HingeJoint2D = GetComponent< HingeJoint2D >();
	}

	void Start()
	{
		m_HingeJoint2D.enabled = true;
	}
}

/*
 * Arrow-toggling base object that also holds a hinge joint reference.
 */
using UnityEngine;

public class Object_Ladle : Object_Base  {

	public HingeJoint2D m_Hinge;

    new void OnDestroy()
    {
        m_Hinge = null;
	}
}

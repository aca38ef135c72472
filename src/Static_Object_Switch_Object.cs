/*
 * Shows m_Point only while the switch is off: Set_OnSwitch(true) hides it, false shows it.
 */
using UnityEngine;

public class Static_Object_Switch_Object : MonoBehaviour
{
	public GameObject m_Point;
	public Static_Object_Switch m_Static_Object_Switch;
	//---------------------------------
	private void OnDestroy()
	{
		m_Point = null;
		m_Static_Object_Switch = null;
	}
	//---------------------------------
	public void Set_OnSwitch( bool _isOn )
	{
		m_Point.SetActive( !_isOn );
	}
}

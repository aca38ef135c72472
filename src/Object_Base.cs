/*
 * Holds a block's move and rotation arrows and keeps exactly one of them active.
 */
using UnityEngine;

public class Object_Base : MonoBehaviour {

	public GameObject m_MoveArrow;
	public GameObject m_RotationArrow;

	public GameObject m_Object;

    void OnDestroy()
    {
        m_MoveArrow = null;
        m_RotationArrow = null;

        m_Object = null;
	}

	public void Show_MoveArrow( bool _isShow )
	{
		m_MoveArrow.SetActive( _isShow );
		m_RotationArrow.SetActive( !_isShow );
	}

	/// <summary>
	/// Show_RotationArrow(true) has the same effect as Show_MoveArrow(false).
	/// </summary>
	public void Show_RotationArrow( bool _isShow )
	{
		m_MoveArrow.SetActive( !_isShow );
		m_RotationArrow.SetActive( _isShow );
	}
}

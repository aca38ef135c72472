/*
 * Shared selection panel for placed blocks. Awake stores the instance and hides the panel. While
 * the component is enabled, a loop scrolls the camera whenever a touch is held and this object is
 * near a screen arrow. The hide, close and arrow actions act on the block at m_Index through
 * InGame_Manager, and stage 1, mission 1 refuses hide and close.
 */
using UnityEngine;
using System.Collections;

public class Select_Interface : MonoBehaviour {

    private static Select_Interface m_Instance = null;

    /// <summary>
    /// Points at the last instance to run Awake and is cleared on destroy.
    /// </summary>
    public static Select_Interface Shared
    {
        get
        {
            return m_Instance;
        }
    }

	public GameObject m_PanelObject;

	public GameObject m_GridLine;

	public Transform m_Circle;
	public Transform m_Arrow_1;
	public Transform m_Arrow_2;
	public Transform m_Close;

	public Transform m_ScreenArrowLeft;
	public Transform m_ScreenArrowRight;

	/// <summary>
	/// Block index the actions use; Get_CurIndex reports -1 instead while the panel is hidden.
	/// </summary>
	int m_Index = 0;

	bool m_isTouch = false;

    void OnDestroy()
    {
        StopAllCoroutines();

		m_PanelObject = null;

		m_GridLine = null;

		m_Circle = null;
		m_Arrow_1 = null;
		m_Arrow_2 = null;
		m_Close = null;

		m_ScreenArrowLeft = null;
		m_ScreenArrowRight = null;

        m_Instance = null;
    }

	void Awake()
	{
        m_Instance = this;

		m_PanelObject.SetActive( false );
	}

	void OnEnable()
	{
		if( m_GridLine != null )
		{
			m_GridLine.SetActive( true );
		}

		StartCoroutine("MainLoop");
	}

	void OnDisable()
	{
		if( m_GridLine != null )
		{
			m_GridLine.SetActive( false );
		}

		StopCoroutine("MainLoop");
	}

	public void Set_TouchOn( bool _isTouch )
	{
		m_isTouch = _isTouch;

		// MainLoop does nothing while no touch is held, so ending a touch stops both scroll
		// directions here.
		if( !m_isTouch )
		{
			TouchController.Shared.Set_MoveCamera_Left_Off();
			TouchController.Shared.Set_MoveCamera_Right_Off();
		}
	}

	IEnumerator MainLoop()
	{
		while( true )
		{
			yield return new WaitForSeconds( 0.01f );

			if( m_isTouch )
			{
				// Right is checked first, and coming within 0.16 of an arrow counts. With the
				// right arrow at x = 3.0, scrolling right starts once x passes 2.84.
				if( transform.position.x > m_ScreenArrowRight.position.x - 0.16f )
				{
					TouchController.Shared.Set_Touch_MoveCamera_Right_On();
				}
				else if( transform.position.x < m_ScreenArrowLeft.position.x + 0.16f )
				{
					TouchController.Shared.Set_Touch_MoveCamera_Left_On();
				}
				else
				{
					TouchController.Shared.Set_MoveCamera_Left_Off();
					TouchController.Shared.Set_MoveCamera_Right_Off();
				}
			}
		}
	}

	public void Hide_Interface()
	{
		if( COMMON.Common.Shared.m_StageIndex == 1 &&
			COMMON.Common.Shared.m_MissionIndex == 1 )
		{
			return;
		}

		m_PanelObject.SetActive( false );
		m_PanelObject.transform.localPosition = new Vector3( -10000, -10000, 0 );

		m_Circle.transform.localScale = new Vector3( 0, 0, 1 );
		m_Arrow_1.transform.localScale = new Vector3( 0, 0, 1 );
		m_Arrow_2.transform.localScale = new Vector3( 0, 0, 1 );
		m_Close.transform.localScale = new Vector3( 0, 0, 1 );

		InGame_Manager.Shared.Set_PopSelect();
		InGame_Manager.Shared.Set_BlockObject_UnSelect( m_Index );
	}

	public void Set_Close()
	{
		if( COMMON.Common.Shared.m_StageIndex == 1 &&
			COMMON.Common.Shared.m_MissionIndex == 1 )
		{
			return;
		}

		// Hide_Interface already calls Set_PopSelect and unselects the block, so Set_PopSelect
		// runs again before the block at m_Index is destroyed.
		Hide_Interface();

		InGame_Manager.Shared.Set_PopSelect();
		InGame_Manager.Shared.Set_DistroyBlock( m_Index );
	}

	public int Get_CurIndex()
	{
		if( !m_PanelObject.activeSelf ) 
			return -1;

		return m_Index;
	}

	public void Set_CurIndex( int _index, bool _isSetSelect = true )
	{
		m_Index = _index;
		InGame_Manager.Shared.Set_Select_BlockObject_Z_Layer( m_Index, _isSetSelect );
	}

	public void Set_Left_Arrow()
	{
		// Left passes false and right passes true to Set_Select_NextBlock, after the current block
		// is unselected.
		Hide_Interface();

		InGame_Manager.Shared.Set_Select_NextBlock( m_Index, false );
	}

	public void Set_Right_Arrow()
	{
		Hide_Interface();

		InGame_Manager.Shared.Set_Select_NextBlock( m_Index, true );
	}

	public bool Get_ObjectActive()
	{
		return m_PanelObject.activeSelf;
	}
}

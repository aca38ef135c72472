using UnityEngine;

using COMMON;

/// <summary>
/// One entry of the in-game block palette. The prefab sets the block kind, its starting angle and
/// its grid size; InGame_Manager gives the entry its index and keeps its placement state, which
/// starts at eNon (nothing placed yet).
/// </summary>
public class UI_Block_Object : UI_Button_Base {

	public eBlockType		m_BlockType;
	public float			m_Angle;
	public Vector2			m_GridSize;

	private int				m_Index				= 0;
	private eBlockState		m_BlockState		= eBlockState.eNon;

	private Vector3			m_RestPosition		= Vector3.zero;

	/// <summary>
	/// start method
	/// </summary>
	void Start()
	{
		// The base keeps its rest position private and captures it in its own Awake, so this
		// class declares no Awake (that would hide the base's) and takes its copy here. Nothing
		// moves m_Button before the first frame.
		if(m_Button != null) m_RestPosition = m_Button.localPosition;
	}

	/// <summary>
	/// NGUI click message
	/// </summary>
	private void OnClick()
	{
		InGame_Manager.Shared.Set_Select(m_Index);

		// Tutorial steps 1 and 3 of stage 1 mission 1 ask for a touch on a palette entry; this
		// click moves them on when it can place or select a block, as Set_Select allows.
		if(Common.Shared.m_StageIndex == 1 && Common.Shared.m_MissionIndex == 1 && Common.Shared.m_isStart && !Common.Shared.m_isPlay)
		{
			if(Tuto_Controller.Shared.m_Tuto_Step == 1 || Tuto_Controller.Shared.m_Tuto_Step == 3)
			{
				Tuto_Controller.Shared.Set_Next_Tuto();
			}
		}
	}

	public void SetIndex(int _index)
	{
		m_Index = _index;
	}

	public eBlockState GetBlock_State()
	{
		return m_BlockState;
	}

	public void SetBlock_State(eBlockState _blockState)
	{
		m_BlockState = _blockState;
	}

	public eBlockType GetBlock_Type()
	{
		return m_BlockType;
	}

	public float GetBlock_Angle()
	{
		return m_Angle;
	}

	/// <summary>
	/// selected look: the button sits on its shadow, as Set_Push does
	/// </summary>
	public void Set_ScrollSelect()
	{
		if(m_Button != null && m_Shadow != null) m_Button.localPosition = m_Shadow.localPosition;
	}

	/// <summary>
	/// released look: the button goes back to its rest position, without Set_Pop's click sound
	/// </summary>
	public void Set_Button_Pop()
	{
		if(m_Button != null && m_Shadow != null) m_Button.localPosition = m_RestPosition;
	}
}

using UnityEngine;

/// <summary>
/// Shared pressed look: pressing moves the button onto its shadow's position, and releasing moves
/// it back to where it was in Awake.
/// </summary>
public class UI_Button_Base : MonoBehaviour {

    public Transform		m_Button	= null;
    public Transform		m_Shadow	= null;

    private Vector3			m_Position	= Vector3.zero;


    /// <summary>
    /// release resource
    /// </summary>
    void OnDestroy()
    {
        m_Button		= null;
        m_Shadow		= null;
    }

    /// <summary>
    /// start method
    /// </summary>
    void Awake()
    {
        // The rest position is captured once in Awake; moving m_Button later at runtime won't
        // change where Set_Pop returns it.
        if(m_Button != null) m_Position = m_Button.localPosition;
    }

    /// <summary>
    /// button push motion
    /// </summary>
    public void Set_Push()
    {
        if(m_Button != null && m_Shadow != null) m_Button.localPosition = m_Shadow.localPosition;
    }

    /// <summary>
    /// button pop motion
    /// </summary>
    public void Set_Pop()
    {
        if(m_Button != null && m_Shadow != null) m_Button.localPosition = m_Position;
    
		// The click sound plays even when m_Button or m_Shadow is unassigned.
		SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_Button);
    }
}

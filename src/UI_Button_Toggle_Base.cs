/*
 * Two-state toggle drawn one of two ways. It either shows or hides m_ToggleImage, or, when no
 * image is set, moves m_Button between its rest position and m_Shadow's position. Awake records
 * the rest position and draws the inspector's m_isOn. Set_On and Set_Off redraw the toggle and set
 * the flag, and Set_Touch flips it. Set_Push and Set_Pop give only the pressed look, and Set_Pop
 * also plays the button sound.
 */
using UnityEngine;

public class UI_Button_Toggle_Base : MonoBehaviour 
{
	public Transform m_Button;
	public Transform m_Shadow;
	public GameObject m_ToggleImage;

	public bool m_isOn;
	public bool m_isRevers;

	/// <summary>
	/// Rest position of m_Button, captured in Awake; it stays Vector3.zero if m_Button is unset.
	/// </summary>
	Vector3 m_Position = Vector3.zero;

	// OnDestroy
	void OnDestroy() {
		m_Button = null;
		m_Shadow = null;
	}

	void Awake()
	{
		if (m_Button != null) {
			m_Position = m_Button.localPosition;
		}

		if(m_ToggleImage != null)
		{
			// The image is active exactly when m_isOn equals m_isRevers; for example, on with
			// m_isRevers false hides it.
			if(m_isOn)
			{
				if(m_isRevers)
				{
					m_ToggleImage.SetActive(true);
				}
				else
				{
					m_ToggleImage.SetActive(false);
				}
			}
			else
			{
				if(m_isRevers)
				{
					m_ToggleImage.SetActive(false);
				}
				else
				{
					m_ToggleImage.SetActive(true);
				}
			}
		}
		else
		{
			if (m_isOn) {
				m_Button.localPosition = m_Shadow.localPosition;
			} else {
				m_Button.localPosition = m_Position;
			}
		}
	}

	public virtual void Set_Touch()
	{
		if (m_isOn) {
			Set_Off();
		} else {
			Set_On();
		}
	}

	public void Set_On()
	{
		if (m_ToggleImage != null) {
			if(m_isRevers)
			{
				m_ToggleImage.SetActive(true);
			}
			else
			{
				m_ToggleImage.SetActive(false);
			}
		} else {
			if(m_Button != null && m_Shadow != null)
			{
				m_Button.localPosition = m_Shadow.localPosition;
			}
		}

		m_isOn = true;
	}

	public void Set_Off()
	{
		if (m_ToggleImage != null) {
			if(m_isRevers)
			{
				m_ToggleImage.SetActive(false);
			}
			else
			{
				m_ToggleImage.SetActive(true);
			}
		} else {
			if(m_Button != null && m_Shadow != null)
			{
				m_Button.localPosition = m_Position;
			}
		}

		m_isOn = false;
	}

	public void Set_Push()
	{
		if(m_Button != null && m_Shadow != null)
		{
			m_Button.localPosition = m_Shadow.localPosition;
		}
	}

	public void Set_Pop()
	{
		if(m_Button != null && m_Shadow != null)
		{
			m_Button.localPosition = m_Position;
		}

		SoundManager.GetInstance ().Play_SE (COMMON.eSE.eSE_Button);
	}
}

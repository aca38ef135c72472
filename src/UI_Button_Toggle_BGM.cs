/*
 * Music toggle: matches its graphic to SoundManager at start and sends each touch's new state to
 * BGM_Active.
 */
using UnityEngine;

public class UI_Button_Toggle_BGM : UI_Button_Toggle_Base 
{
	// Use this for initialization
	new void Start () 
	{
		// Calls the base toggle directly, so the graphic flips from its inspector state without
		// calling BGM_Active.
		if (!SoundManager.GetInstance ().IsBGM ()) 
		{
			base.Set_Touch ();
		}
	}

	public void Set_Touch()
	{
		base.Set_Touch ();

		SoundManager.GetInstance ().BGM_Active (m_isOn);
	}
}

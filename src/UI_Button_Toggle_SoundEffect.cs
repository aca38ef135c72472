/*
 * Sound-effect toggle: matches its graphic to SoundManager at start and sends each touch's new
 * state to Effect_Active.
 */
using UnityEngine;

public class UI_Button_Toggle_SoundEffect : UI_Button_Toggle_Base 
{
	// Use this for initialization
	new void Start () 
	{
		if (!SoundManager.GetInstance ().IsEffect ()) 
		{
			base.Set_Touch ();
		}
	}

	public void Set_Touch()
	{
		base.Set_Touch ();

		SoundManager.GetInstance ().Effect_Active (m_isOn);
	}
}

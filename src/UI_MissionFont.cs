/*
 * Shows the current stage and mission as "stage - mission" and, unless m_isResult is set, fades
 * the text in and back out once.
 */
using UnityEngine;
using System.Collections;

public class UI_MissionFont : MonoBehaviour 
{
	public UILabel m_Font;
	public bool m_isResult;

	float m_AlphaSpeed = 0.07f;

	// OnDestroy
	void OnDestroy() {
		StopAllCoroutines ();
		m_Font = null;
	}

	void Start () 
	{
		m_Font.text = COMMON.Common.Shared.m_StageIndex + " - " + COMMON.Common.Shared.m_MissionIndex;

		if (!m_isResult) {
			StartCoroutine ("MissionFontLoop");
		}
	}
	
	IEnumerator MissionFontLoop()
	{
		yield return new WaitForSeconds (0.5f);
		
		while (true) 
		{
			yield return new WaitForSeconds (0.1f);
			// Alpha rises by 0.07 every 0.1 s, so from 0 it passes 1 on the 15th step, about 1.5
			// s; it is then clamped to opaque white.
			m_Font.color = new Color (1, 1, 1, m_Font.color.a + m_AlphaSpeed);
			
			if(m_Font.color.a > 1)
			{
				m_Font.color = Color.white;
				break;
			}
		}
		
		yield return new WaitForSeconds (1);
		
		while (true) 
		{
			yield return new WaitForSeconds (0.1f);
			// The fade-out uses the same step and is clamped to fully transparent once it drops
			// below 0.
			m_Font.color = new Color (1, 1, 1, m_Font.color.a - m_AlphaSpeed);
			
			if(m_Font.color.a < 0)
			{
				m_Font.color = new Color (1, 1, 1, 0);
				break;
			}
		}
	}
}

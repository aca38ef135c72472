/*
 * Candy counter exposed through Shared once Awake has run. Get_Candy reveals and triggers the next
 * animator in list order and counts it. Set_Candy_Reset hides and zero-scales every entry and
 * restarts the count at 0. Get_ResultCandy returns how many were revealed, for example 2 after two
 * Get_Candy calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_InGame_CandyList : MonoBehaviour 
{
	public List<Animator> m_CandyList = new List<Animator>();

	int m_Get_Count;

	static UI_InGame_CandyList m_Instance = null;
	public static UI_InGame_CandyList Shared {
		get {
			return m_Instance;
		}
	}

	// OnDestroy
	void OnDestroy() {
		m_CandyList.Clear();
		m_CandyList = null;
		
		m_Instance = null;
	}

	// Awake
	void Awake () {
		m_Instance = this;
	}

	public void Get_Candy () 
	{
		m_CandyList[m_Get_Count].gameObject.SetActive(true);
		m_CandyList [m_Get_Count].SetTrigger ("_isOn");

		m_Get_Count++;
	}

	public void Set_Candy_Reset()
	{
		m_Get_Count = 0;

		for (int i = 0; i < m_CandyList.Count; i++) 
		{
			m_CandyList[i].gameObject.SetActive(false);
			m_CandyList[i].transform.localScale = new Vector3(0, 0, 1);
		}
	}

	public int Get_ResultCandy()
	{
		return m_Get_Count;
	}
}

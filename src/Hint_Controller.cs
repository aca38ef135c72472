/*
 * Plays a staggered hint reveal. Show_Hint starts a coroutine that fires _isOn on each listed
 * animator in order, with the hint sound each time, 0.3 seconds apart. With five animators, the
 * last one fires at 1.2 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Hint_Controller : MonoBehaviour {
    public List<Animator> m_Hint_List = new List<Animator>();

	void OnDestroy()
	{
        StopAllCoroutines();
        m_Hint_List.Clear();
        m_Hint_List = null;
	}
    public void Show_Hint()
    {
        StartCoroutine("HintLoop");
    }

    IEnumerator HintLoop()
    {
        for (int i = 0; i < m_Hint_List.Count; i++)
        {
            m_Hint_List[i].SetTrigger("_isOn");
            SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_Show_Hint);
            yield return new WaitForSeconds(0.3f);
        }
        
    }
}

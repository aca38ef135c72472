/*
 * Records each domino's local position and rotation in Start and restores them in Reset, which
 * Static_Object calls when play stops.
 */
using System.Collections.Generic;
using UnityEngine;

public class Static_Object_Domino : MonoBehaviour
{
    public List<Transform> m_DominoList = new List<Transform>();
    List<Vector3> m_InitPosList = new List<Vector3>();
    List<Vector3> m_InitAngleList = new List<Vector3>();

    private void OnDestroy()
    {
        m_DominoList.Clear();
        m_DominoList = null;
        m_InitPosList.Clear();
        m_InitPosList = null;
        m_InitAngleList.Clear();
        m_InitAngleList = null;
    }

    void Start()
    {
        for (int i = 0; i < m_DominoList.Count; i++)
        {
            m_InitPosList.Add(m_DominoList[i].localPosition);
            m_InitAngleList.Add(m_DominoList[i].localEulerAngles);
        }
    }

    /// <summary>
    /// The saved lists line up with m_DominoList by index. Reset only covers dominoes present when
    /// Start ran, and a Reset before Start would index empty lists and throw.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < m_DominoList.Count; i++)
        {
            m_DominoList[i].localPosition = m_InitPosList[i];
            m_DominoList[i].localEulerAngles = m_InitAngleList[i];
        }
    }
}

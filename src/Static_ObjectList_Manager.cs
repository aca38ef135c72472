/*
 * Holds the level's candies and static objects and forwards play/stop and reset calls to each one
 * in list order. Shared returns whichever instance ran Awake last. It is null before any Awake and
 * after that object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Static_ObjectList_Manager : MonoBehaviour
{
    public List<Object_Star> m_CandyList = new List<Object_Star>();
    public List<Static_Object> m_StaticObjectList = new List<Static_Object>();

    private static Static_ObjectList_Manager m_Instance = null;

    public static Static_ObjectList_Manager Shared
    {
        get
        {
            return m_Instance;
        }
    }

    private void OnDestroy()
    {
        m_CandyList.Clear();
        m_CandyList = null;
        m_StaticObjectList.Clear();
        m_StaticObjectList = null;
        m_Instance = null;
    }

    private void Awake()
    {
        m_Instance = this;
    }

    public void Set_Play_StaticObject(bool _isPlay)
    {
        for (int i = 0; i < m_StaticObjectList.Count; i++)
        {
            m_StaticObjectList[i].Set_Play_Rigidbody(_isPlay);
        }
    }

    public void CandyReset()
    {
        for (int i = 0; i < m_CandyList.Count; i++)
        {
            m_CandyList[i].Reset();
        }
    }
}

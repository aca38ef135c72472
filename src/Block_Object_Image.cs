/*
 * Tracks, in edit mode, whether one part of a block overlaps another block and reports this to
 * InGame_Manager under the parent block's index. The first trigger entry from another block tints
 * the sprites and grid red and marks the block not ready. A later Set_ColliderCheck polls this
 * part's triggers, and if no overlap remains apart from the part's own colliders, restores the
 * colors and marks the block ready. Set_HideCollider turns the triggers of speed areas and circles
 * off or on.
 */
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class Block_Object_Image : MonoBehaviour
{
    private int m_index;
    public List<SpriteRenderer> m_SpriteRendererList = new List<SpriteRenderer>();
    public Block_Object m_Parent_Block_Object;

    public List<Transform> m_ColliderTransformList = new List<Transform>();
    public List<Collider2D> m_TriggerList = new List<Collider2D>();    // 트리거
    public SpriteRenderer m_GridRenderer;

    /// <summary>
    /// Goes from 0 to 1 on the first overlap only and back to 0 in Set_TriggerExit, so it works as
    /// a flag.
    /// </summary>
    private int m_isColliderCount;

    /// <summary>
    /// Reused result buffer; OverlapCollider writes at most its 20 slots per trigger.
    /// </summary>
    private Collider2D[] _list;
    private ContactFilter2D _filter;

    private Common m_Common;

    void OnDestroy()
    {
        m_SpriteRendererList.Clear();
        m_SpriteRendererList = null;
        m_Parent_Block_Object = null;
        m_GridRenderer = null;

        m_ColliderTransformList.Clear();
        m_ColliderTransformList = null;

        m_TriggerList.Clear();
        m_TriggerList = null;
        _list = null;
        m_Common = null;
    }

    // Use this for initialization
    void Start()
    {
        m_index = m_Parent_Block_Object.Get_Index();
        m_Common = Common.Shared;

        _list = new Collider2D[20];
        // A default ContactFilter2D with no filtering options set.
        _filter = new ContactFilter2D();
    }

    #region ##### 충돌 체크 #####
    /// <summary>
    /// Does work only while the part is marked as overlapping.
    /// </summary>
    public void Set_ColliderCheck()
    {
        if (m_isColliderCount > 0)
        {
            int iCount = 0;

            // Nulls entries from the start up to the first null, where the previous results were
            // written.
            for (int i = 0; i < _list.Length; i++)
            {
                if (_list[i] != null)
                    _list[i] = null;
                else
                    break;
            }

            for (int i = 0; i < m_TriggerList.Count; i++)
            {
                // Writes the colliders overlapping this trigger into _list starting at index 0.
                m_TriggerList[i].OverlapCollider(_filter, _list);

                for (int j = 0; j < _list.Length; j++)
                {
                    if (_list[j] != null)
                    {
                        bool isColliderObject = false;
                        for (int k = 0; k < m_ColliderTransformList.Count; k++)
                        {
                            // Colliders listed in m_ColliderTransformList count as the part's own,
                            // not as overlaps.
                            if (_list[j].transform.Equals(m_ColliderTransformList[k]))
                            {
                                isColliderObject = true;
                                break;
                            }
                        }

                        // 기존에 충돌체가 없는 경우
                        if (isColliderObject == false)
                        {
                            iCount++;
                        }
                    }
                    else
                        break;

                    // The first foreign collider ends the scan of this trigger's results.
                    if (iCount > 0)
                    {
                        break;
                    }
                }
            }

            // Example: a single trigger touching only its own listed collider leaves iCount at 0,
            // so the part is cleared.
            if (iCount == 0)
            {
                Set_TriggerExit();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D _target)
    {
        // Acts only after entering the game and before play starts, and ignores the part's own
        // parent.
        if (m_Common.m_isPlay == false && m_Common.m_isStart && (_target.transform != gameObject.transform.parent))
        {
            // 블럭들만 체크
            if (_target.CompareTag("Untagged") == true ||
                _target.CompareTag("Player") == true ||
                _target.CompareTag("Tag_Goal") == true ||
                _target.CompareTag("Tag_Marble") == true)
            {
                // Ignores colliders on this part's own children.
                if (gameObject.transform == _target.transform.parent)
                    return;

                // Only the first overlap sends not-ready and tints; later entries are ignored
                // until Set_TriggerExit.
                if (m_isColliderCount == 0)
                {
                    InGame_Manager.Shared.Set_ReadyCheck(m_index, eBlockState.eNotReady);

                    for (int j = 0; j < m_SpriteRendererList.Count; j++)
                    {
                        if (gameObject.CompareTag("Tag_Circle") == true)
                        {
                            // Circles become translucent red; other sprites keep their alpha.
                            m_SpriteRendererList[j].color = new Color(1f, 0f, 0f, 0.3f);
                        }
                        else
                        {
                            m_SpriteRendererList[j].color = new Color(1f, 0f, 0f, m_SpriteRendererList[j].color.a);
                        }

                    }

                    if (m_GridRenderer != null)
                    {
                        m_GridRenderer.color = new Color(1f, 0f, 0f, m_GridRenderer.color.a);
                    }

                    m_isColliderCount++;
                }
            }
        }
    }

    public void Set_HideCollider(bool _isHide)
    {
        // Only parts tagged as speed area or circle are affected; for any other tag the call does
        // nothing.
        if (gameObject.CompareTag("Tag_SpeedArea") || 
            gameObject.CompareTag("Tag_Circle"))
        {
            if (_isHide == true)
            {
                for (int j = 0; j < m_TriggerList.Count; j++)
                {
                    m_TriggerList[j].enabled = false;
                }
            }
            else
            {
                for (int j = 0; j < m_TriggerList.Count; j++)
                {
                    m_TriggerList[j].enabled = true;
                }
            }
        }
    }

    void Set_TriggerExit()
    {
        m_isColliderCount = 0;
        InGame_Manager.Shared.Set_ReadyCheck(m_index, eBlockState.eReady);

        for (int j = 0; j < m_SpriteRendererList.Count; j++)
        {
            if (gameObject.CompareTag("Tag_Circle") == true)
            {
                // Circles become fully transparent once clear; other sprites go back to white with
                // their alpha kept.
                m_SpriteRendererList[j].color = new Color(1f, 0f, 0f, 0);
            }
            else
            {
                m_SpriteRendererList[j].color = new Color(1f, 1f, 1f, m_SpriteRendererList[j].color.a);
            }

        }

        if (m_GridRenderer != null)
        {
            // The grid returns to blue.
            m_GridRenderer.color = new Color(0, 0.34f, 1f, m_GridRenderer.color.a);
        }
    }
    #endregion
}

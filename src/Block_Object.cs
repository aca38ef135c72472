/*
 * Holds one placed block's parts and switches them between edit mode and play. Set_Play_Rigidbody
 * makes the bodies dynamic for play, or kinematic and reset to their origin for editing, and
 * disables or re-enables the part triggers of speed areas and circles. Start sizes the grid,
 * offsets each shadow from its sprite and collects a Block_Object_Image from every sprite.
 * Set_ColliderCheck passes overlap checks to those images, which report readiness under this
 * block's index.
 */
using System.Collections.Generic;
using UnityEngine;
using COMMON;

/// <summary>
/// A placeable block made of a movable transform, its sprites and shadows, a placement grid, and
/// rigidbodies that are dynamic only during play.
/// </summary>
public class Block_Object : MonoBehaviour
{
    /// <summary>
    /// Set through Set_Index; each Block_Object_Image copies it in its own Start, so it must be set
    /// before then.
    /// </summary>
    private int m_Index;
    public eBlockType m_eBlockType;
    public Transform m_Object;                                              // 위치변경 오브젝트
    public List<SpriteRenderer> m_RendererList = new List<SpriteRenderer>();        // 이미지 리스트
    public List<SpriteRenderer> m_ShadowRendererList = new List<SpriteRenderer>();  // 이미지 리스트 (그림자)
    public GameObject m_Grid;                                               // 이동 가능한 곳 알림 그리드 표시
    public Vector2 m_GridSize = Vector2.zero;                               // 이미지 사이즈 확인
    /// <summary>
    /// Simulated in both modes, so kinematic bodies in edit mode still raise trigger events.
    /// </summary>
    public List<Rigidbody2D> m_Rigidbody2DList = new List<Rigidbody2D>();   // 이동 체크   

    /// <summary>
    /// Filled in Start in the same order as m_RendererList.
    /// </summary>
    public List<Block_Object_Image> m_Block_Object_ImageList = new List<Block_Object_Image>();

    void OnDestroy()
    {
        m_Object = null;
        m_RendererList.Clear();
        m_RendererList = null;
        m_ShadowRendererList.Clear();
        m_ShadowRendererList = null;
        m_Grid = null;
        m_Rigidbody2DList.Clear();
        m_Rigidbody2DList = null;

        m_Block_Object_ImageList.Clear();
        m_Block_Object_ImageList = null;
    }

    public void Set_Play_Rigidbody(bool _isPlay)
    {
        if (_isPlay == true)
        {
            for (int i = 0; i < m_Rigidbody2DList.Count; i++)
            {
                // Dynamic lets physics move the parts during play.
                m_Rigidbody2DList[i].bodyType = RigidbodyType2D.Dynamic;
                m_Rigidbody2DList[i].simulated = true;

            }

            if (m_eBlockType == eBlockType.eSpeed_Area ||
                m_eBlockType == eBlockType.eCircle_In ||
                m_eBlockType == eBlockType.eCircle_Out)
            {
                for (int j = 0; j < m_Block_Object_ImageList.Count; j++)
                {
                    m_Block_Object_ImageList[j].Set_HideCollider(true);
                }
            }
        }
        else
        {
            for (int i = 0; i < m_Rigidbody2DList.Count; i++)
            {
                // Kinematic keeps parts still while editing without turning off simulation.
                m_Rigidbody2DList[i].bodyType = RigidbodyType2D.Kinematic;
                m_Rigidbody2DList[i].simulated = true;

            }

            if (m_Rigidbody2DList.Count > 0)
            {
                // Only the first body is moved back to its local origin with zero rotation.
                m_Rigidbody2DList[0].transform.localPosition = Vector3.zero;
                m_Rigidbody2DList[0].transform.localEulerAngles = Vector3.zero;
            }

            if (m_eBlockType == eBlockType.eSpeed_Area ||
                m_eBlockType == eBlockType.eCircle_In ||
                m_eBlockType == eBlockType.eCircle_Out)
            {
                for (int j = 0; j < m_Block_Object_ImageList.Count; j++)
                {
                    m_Block_Object_ImageList[j].Set_HideCollider(false);
                }
            }
        }

        // Springs reset their start position both when play begins and when it ends.
        if (m_eBlockType == eBlockType.eSpring)
        {
            Set_Play_SpingSetting();
        }
    }

    public void Set_Play_SpingSetting()
    {
        // Requires the first renderer to carry an Object_Spring.
        m_RendererList[0].GetComponent<Object_Spring>().Set_StartPos();
    }

    void Start()
    {
        if (m_Grid != null)
        {
            // The size is 0.1 per unit of m_GridSize plus a 0.02 margin; for example 3 x 2 gives
            // 0.32 x 0.22.
            m_Grid.GetComponent<SpriteRenderer>().size = new Vector2(0.1f * m_GridSize.x + 0.02f, 0.1f * m_GridSize.y + 0.02f);
        }

        for(int i=0;i<m_RendererList.Count;i++)
        {
            // 그림자 위치 선정
            Vector3 TargetPos = m_RendererList[i].transform.position;
            // Shadows are indexed by renderer index, so a non-empty shadow list needs at least as
            // many entries as m_RendererList.
            if (m_ShadowRendererList.Count > 0)
            {
                // Places the shadow 0.03 left of and below its sprite, keeping the shadow's own z.
                m_ShadowRendererList[i].transform.position = new Vector3(TargetPos.x - 0.03f, TargetPos.y - 0.03f, m_ShadowRendererList[i].transform.position.z);
            }
            
            m_Block_Object_ImageList.Add(m_RendererList[i].GetComponent<Block_Object_Image>());
        }

        if (Common.Shared.m_CurSceneType == eSceneType.eInGame)
        {
            // Circle blocks play their sound when created during the in-game scene.
            if (m_eBlockType == eBlockType.eCircle_In ||
                m_eBlockType == eBlockType.eCircle_Out)
            {
                SoundManager.GetInstance().Play_SE(eSE.eSE_Circle);
            }
        }
    }

    public void Set_Index(int _index)
    {
        m_Index = _index;
    }

    public int Get_Index()
    {
        return m_Index;
    }

    public void Set_Angle(float _angle)
    {
        // eL_90 rotates the parent of m_Object and leaves the shadows alone; other types rotate
        // m_Object and each shadow to the same angle.
        if (m_eBlockType == eBlockType.eL_90)
        {
            m_Object.parent.localEulerAngles = new Vector3(0f, 0f, _angle);
        }
        else
        {
            m_Object.localEulerAngles = new Vector3(0f, 0f, _angle);

            for (int i = 0; i < m_ShadowRendererList.Count; i++)
            {
                m_ShadowRendererList[i].transform.localEulerAngles = new Vector3(0f, 0f, _angle);
            }
        }


    }

    public void Set_GridSize(Vector2 _gridSize)
    {
        if (m_Grid != null)
        {
            m_GridSize = _gridSize;
            // Same formula as in Start; the new size is stored only when a grid exists.
            m_Grid.GetComponent<SpriteRenderer>().size = new Vector2(0.1f * m_GridSize.x + 0.02f, 0.1f * m_GridSize.y + 0.02f);
        }
    }

    /// <summary>
    /// Sprites become fully opaque when selected and half transparent when not, except on circles,
    /// which keep their own alpha. Shadows reset to black at 0.4 alpha.
    /// </summary>
    public void Select_Opacity(bool _isSelect)
    {
        for (int i = 0; i < m_RendererList.Count; i++)
        {
            Color color = m_RendererList[i].color;

            if (m_eBlockType != eBlockType.eCircle_In &&
                m_eBlockType != eBlockType.eCircle_Out)
            {
                // Keeps the current RGB, so a red overlap tint survives a change of selection.
                m_RendererList[i].color = new Color(color.r, color.g, color.b, _isSelect ? 1f : 0.5f);
            }
        }

        for (int i = 0; i < m_ShadowRendererList.Count; i++)
        {
            m_ShadowRendererList[i].color = new Color(0f, 0f, 0f, 0.4f);
        }
    }

    public void Set_ColliderCheck()
    {
        // Each image decides for itself whether its overlap has cleared.
        for (int i = 0; i < m_Block_Object_ImageList.Count; i++)
        {
            m_Block_Object_ImageList[i].Set_ColliderCheck();
        }
    }

}

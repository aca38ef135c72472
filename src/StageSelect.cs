/*
 * Drives one stage button on the stage-select screen. It sums the stars saved for its stage and
 * for the stage before, picks a normal or gold look, and dims the button while the stage is
 * locked. On Play it either opens mission select or shows the unlock popup. Star counts come from
 * DataManager keys shaped "Stage{stage}_{mission}" for missions 1 to 24. Start must run before
 * Play, since Play reads the previous-stage total that Start computes.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageSelect : UI_Button_Base
{
    // Stage
    public int m_Stage;
    COMMON.Common m_Common;
    DataManager m_DataManager;
    public GameObject m_Stage_Obj;
    public GameObject m_Stage_Gold_Obj;
    public Transform m_Stage_Gold_Image;
    public UILabel m_Count;
    public UILabel m_ShadowCount;

    public UI_Popup_StageUnlock m_UI_Popup_StageUnlock;

    public List<Sprite> m_StageImageList = new List<Sprite>();
    public List<Sprite> m_StageGoldImageList = new List<Sprite>();
    UI2DSprite m_StageImage;
    /// <summary>
    /// Star total of the previous stage. Start fills it once, Play reads it, and it stays 0 for
    /// stage 1.
    /// </summary>
    int _PrevStageStarCount = 0;

    private void OnDestroy()
    {
        m_Common = null;
        m_DataManager = null;
        m_Stage_Obj = null;
        m_Stage_Gold_Obj = null;
        m_Stage_Gold_Image = null;
        m_Count = null;
        m_ShadowCount = null;
        m_StageImageList.Clear();
        m_StageImageList = null;
        m_StageGoldImageList.Clear();
        m_StageGoldImageList = null;
        m_UI_Popup_StageUnlock = null;
        m_StageImage = null;
    }

    void Start()
    {
        m_Common = COMMON.Common.Shared;
        m_DataManager = DataManager.Shard;

        // In mission select the button shows the current stage. The sprite lists start at element
        // 0, so stage 3 uses element 2.
        if (m_Common.m_CurSceneType == COMMON.eSceneType.eMissionSelect)
        {
            m_Stage = m_Common.m_StageIndex;

            var button_ui2Dsprite = m_Button.GetComponent<UI2DSprite>();
            button_ui2Dsprite.sprite2D = m_StageImageList[m_Stage - 1];
            button_ui2Dsprite.width = (int)m_StageImageList[m_Stage - 1].textureRect.width;
            button_ui2Dsprite.height = (int)m_StageImageList[m_Stage - 1].textureRect.height;

            var shadow_ui2Dsprite = m_Shadow.GetComponent<UI2DSprite>();
            shadow_ui2Dsprite.sprite2D = button_ui2Dsprite.sprite2D;
            shadow_ui2Dsprite.width = button_ui2Dsprite.width;
            shadow_ui2Dsprite.height = button_ui2Dsprite.height;

            var button_gold_ui2Dsprite = m_Stage_Gold_Image.GetComponent<UI2DSprite>();
            button_gold_ui2Dsprite.sprite2D = m_StageGoldImageList[m_Stage - 1];
            button_gold_ui2Dsprite.width = (int)m_StageGoldImageList[m_Stage - 1].textureRect.width;
            button_gold_ui2Dsprite.height = (int)m_StageGoldImageList[m_Stage - 1].textureRect.height;
        }

        int StageCount = 0;
        // Stops at the first mission with no saved value, so later missions are not counted. For
        // example, Stage2_1 = 3, Stage2_2 = 2 and no Stage2_3 give a total of 5.
        for (int i = 1; i <= 24; i++)
        {
            string MissionCountString = m_DataManager.Load_Data("Stage" + m_Stage + "_" + i);
            if (MissionCountString != null)
            {
                int MissionCount = int.Parse(MissionCountString);
                StageCount += MissionCount;
            }
            else
            {
                break;
            }
        }

        // When a gold variant is assigned, 72 or more stars shows the gold object and retargets
        // m_Button to the gold image, so the tint below lands on that sprite.
        if (m_Stage_Gold_Obj != null)
        {
            m_Stage_Obj.SetActive(false);

            if (StageCount < 72)
            {
                m_Stage_Obj.SetActive(true);
            }
            else
            {
                m_Button = m_Stage_Gold_Image;
                m_Stage_Gold_Obj.SetActive(true);
            }
        }

        m_StageImage = m_Button.GetComponent<UI2DSprite>();

        // 스테이지 확인
        if (m_Stage > 1)
        {
            for (int i = 1; i <= 24; i++)
            {
                string MissionCountString = m_DataManager.Load_Data("Stage" + (m_Stage-1) + "_" + i);
                if (MissionCountString != null)
                {
                    int MissionCount = int.Parse(MissionCountString);
                    _PrevStageStarCount += MissionCount;
                }
                else
                {
                    break;
                }
            }

            // The locked look is a translucent black tint. It applies while the previous stage has
            // under 60 stars, and always for stage 6.
            if (_PrevStageStarCount < 60 || m_Stage == 6)
            {
                m_StageImage.color = new Color(0f, 0f, 0f, 0.5f);
            }
        }

        m_Count.text = "X " + StageCount.ToString();
        m_ShadowCount.text = m_Count.text;
    }

    public void Play()
    {
        m_Common.m_StageIndex = m_Stage;
        m_Common.m_MissionIndex = 0;

        if (m_Stage == 1)
        {
            UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eMissionSelect);
        }
        else
        {
            // 5 스테이지까지만 만든 상태이므로 6 스테이지를 못누르게 막기
            if (m_Stage == 6)
                return;

            // Uses the same 60-star threshold as the tint in Start, so a dimmed button opens the
            // unlock popup instead of loading missions.
            if (_PrevStageStarCount < 60)
            {
                m_UI_Popup_StageUnlock.Show_Popup();
                m_UI_Popup_StageUnlock.Set_Stage();
            }
            else
            {
                UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eMissionSelect);
            }
        }
        
    }
}

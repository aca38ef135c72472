using UnityEngine;

namespace COMMON
{
    /// <summary>
    /// The scenes of the game. eTitle comes first: AndroidButton_Manager starts from the default value.
    /// </summary>
    public enum eSceneType
    {
        eTitle,
        eStageSelect,
        eMissionSelect,
        eInGame,
        eInGameResult,
    }

    /// <summary>
    /// Sound effects; SoundManager indexes its clip list by this value.
    /// </summary>
    public enum eSE
    {
        eSE_Button,
        eSE_Buy_Inapp,
        eSE_ChangeScene_In,
        eSE_ChangeScene_Out,
        eSE_Circle,
        eSE_Gravity,
        eSE_InGame_Collision,
        eSE_InGame_GetCandy,
        eSE_Piano_1,
        eSE_Piano_2,
        eSE_Piano_3,
        eSE_Piano_4,
        eSE_Piano_5,
        eSE_Piano_6,
        eSE_Piano_7,
        eSE_Piano_8,
        eSE_Result_GetCandy_1,
        eSE_Result_GetCandy_2,
        eSE_Result_GetCandy_3,
        eSE_Show_Hint,
        eSE_SpeedArea,
        eSE_Spring,
        eSE_Teleport_In,
        eSE_Teleport_Out,
    }

    /// <summary>
    /// In-app products; an index into UI_Popup_BuyInapp.m_InappList.
    /// </summary>
    public enum eInappState
    {
        eInapp_Hint_1,
        eInapp_Hint_2,
        eInapp_Hint_3,
        eInapp_Hint_Infinite,
        eInapp_Magnetic_1,
        eInapp_Magnetic_2,
        eInapp_Magnetic_3,
        eInapp_Magnetic_Infinite,
    }

    /// <summary>
    /// Placement state of a block.
    /// </summary>
    public enum eBlockState
    {
        eNon,
        eReady,
        eNotReady,
    }

    /// <summary>
    /// Block kinds that the scripts treat apart.
    /// </summary>
    public enum eBlockType
    {
        eSpeed_Area,
        eCircle_In,
        eCircle_Out,
        eL_90,
        eSpring,
    }

    /// <summary>
    /// A block kind and its prefab.
    /// </summary>
    [System.Serializable]
    public struct st_BlockObject
    {
        public eBlockType m_Type;
        public GameObject m_Object;
    }
}

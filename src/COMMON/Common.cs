using UnityEngine;

namespace COMMON
{
    /// <summary>
    /// Shared game state, held by a plain class rather than a MonoBehaviour. It is created on first
    /// access to Shared and kept from then on.
    /// </summary>
    public class Common
    {
        private static Common instance = null;

        #region Game State
        public bool m_isStart;    // In_Game 진입
        public bool m_isPlay;     // 실제 게임 플레이 (일시정지 포함)
        public bool m_isClear;    // 게임 클리어
        #endregion

        #region Camera_Move
        public bool m_isCameraMove;             // 카메라 위치 변경 시점
        public bool m_isPlay_CameraMove;        // 카메라 이동중
        #endregion

        #region RepairInfo
        public int m_RetryCount;                // 재시도 횟수
        #endregion

        #region Block_Object
        public bool m_isGravityEffect;          // MainObject 중력효과 변경 (게임 시작 시 tag에 의한 1 <-> -1 변경)

        /// <summary>
        /// These default indices apply until something sets them.
        /// </summary>
        public int m_StageIndex = 3;            // StageIndex
        public int m_MissionIndex = 2;          // MissionIndex

        public bool m_isUseMagnetic;            // 자석 적용된 상황
        #endregion

        #region NoAds
        /// <summary>
        /// Set by AdsManager from saved data. When true, no interstitial is requested or shown.
        /// </summary>
        public bool m_isNoAds;                  // Ads 사용 여부
        #endregion

        public eSceneType m_CurSceneType;

        public bool m_isPopupAni;               // 팝업 진행 중

        public bool m_isResultCalc;             // 결과값 계산

        public Vector3 m_MainCamera_CurPos;     // 인 게임 시작 전 카메라 초기 위치

        #region Instance
        public static Common Shared
        {
            get
            {
                if (instance == null)
                {
                    // Created lazily the first time Shared is read.
                    instance = new Common();
                }
                
                return instance;
            }
        }

        void OnDestroy()
        {

            instance = null;
        }
        #endregion
    }
}

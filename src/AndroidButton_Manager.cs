/*
 * Handles the Android back key (Escape) for the whole game from one object that persists across
 * scenes. Open popups register with PushState, and the key closes the topmost one. With nothing
 * stacked, the key acts on the current scene type: an exit popup on the title, one scene back from
 * stage select, mission select and results, and pause in game. SetSceneState empties the stack on
 * every scene change. The key is ignored while an ad plays, a popup animates or results are being
 * calculated, and the app going to the background in game opens pause unless an ad is playing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using COMMON;

public class AndroidButton_Manager : MonoBehaviour
{
    /// <summary>
    /// Registered popups, closed last-in first-out by the back key.
    /// </summary>
    private Stack<GameObject> m_State = new Stack<GameObject>();
    /// <summary>
    /// Scene type from the last SetSceneState; holds the enum's default value until the first call.
    /// </summary>
    private eSceneType m_SceneState;

    private GameObject m_CurrentObject;

    private bool m_isClose;

    private static AndroidButton_Manager instance = null;

    private bool m_isTnkClose = true;

    private AdsManager m_AdsManager;

    public static AndroidButton_Manager GetInstance()
    {
        // ※ 다른 스트립트에서 접근 시 제일 먼저 실행되야 한다.
        // 싱글턴이므로 인스턴스 존재 확인 후 없으면 오브젝트 검색
        if (!instance)
        {
            //객체를 다시 검색
            instance = (AndroidButton_Manager)(GameObject.FindObjectOfType(typeof(AndroidButton_Manager)));

            // 한 번 더 확인하고 없을 경우
            if (!instance) Debug.LogError("Singleton Error");
        }

        return instance;
    }
    
    void OnDestroy()
    {
        m_State.Clear();
        m_State = null;
        m_CurrentObject = null;
        m_AdsManager = null;
        instance = null;
    }

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);

        // Needs an AdsManager in the scene; GetInstance searches for one if its Awake has not run
        // yet.
        m_AdsManager = AdsManager.GetInstance();
    }
    
    public void Init()
    {
        SetSceneState(eSceneType.eTitle);
    }

    /// <summary>
    /// Reads the previous m_SceneState for the music check before overwriting it at the end, so the
    /// order matters.
    /// </summary>
    public void SetSceneState(eSceneType _sceneState)
    {
        // 스택 클리어 후 전달
        m_State.Clear();

        // SoundManager 초기화
        SoundManager.GetInstance().Reset_Sound();

        // if In_Game && In_Game_Result > MissionSelect : 인게임 배경에서 메인 배경 음악으로 변경
        if (m_SceneState == eSceneType.eInGame ||
            m_SceneState == eSceneType.eInGameResult)
        {
            // Only in-game or result to mission select switches back to menu music.
            if (_sceneState == eSceneType.eMissionSelect)
            {
                SoundManager.GetInstance().Play_MainMenu_BGM();
            }
        }

        // 현재 씬타입 변경
        m_SceneState = _sceneState;
    }

    void Update()
    {
        // In Unity the Android back button arrives as KeyCode.Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!m_isClose)
            {
                PopState();
            }
        }
    }

    public void PushState(GameObject _object)
    {
        m_State.Push(_object);
    }

    /// <summary>
    /// Removes the top entry without sending it any message; Stack.Pop throws
    /// InvalidOperationException when the stack is empty.
    /// </summary>
    public void ClosePopState()
    {
        m_State.Pop();
    }

    public void PopState()
    {
        // Any one of these three flags blocks the key, including popping.
        if(m_AdsManager.m_isPlaying_Video)
            return;

        if (Common.Shared.m_isPopupAni)
            return;

        if (Common.Shared.m_isResultCalc)
            return;

        if (m_State.Count > 0)
        {
            // The entry is removed even when its object is null or inactive, so the next press
            // moves on to the one below.
            m_CurrentObject = m_State.Pop();

            if (m_CurrentObject != null && m_CurrentObject.activeSelf == true)
            {
                // Back on the pause panel resumes the game instead of hiding a popup.
                if (m_CurrentObject.name.Equals("Panel_Pause"))
                {
                    // Pause 화면에서 뒤로가기 누르면 게임 재시작
                    m_CurrentObject.SendMessage("Set_Resume_Complete");
                }
                else
                {
                    // 팝업 닫기
                    m_CurrentObject.SendMessage("Pop_Hide_Popup");
                }
            }
        }
        else
        {
            // Scene types not listed below do nothing on an empty stack.
            if (m_SceneState == eSceneType.eTitle)
            {
                GameObject MainMenu_Manager = GameObject.Find("MainMenu_Manager");

                if (MainMenu_Manager != null)
                {
                    MainMenu_Manager.SendMessage("Show_ExitPopup");
                }
            }
            else if (m_SceneState == eSceneType.eStageSelect)
            {
                UI_SceneChange.Shared.Set_SceneChange(eSceneType.eTitle);
            }
            else if (m_SceneState == eSceneType.eMissionSelect)
            {
                UI_SceneChange.Shared.Set_SceneChange(eSceneType.eStageSelect);
            }
            else if (m_SceneState == eSceneType.eInGame)
            {
                GameObject InGame_Manager = GameObject.Find("InGame_Manager");

                if (InGame_Manager != null)
                {
                    InGame_Manager.SendMessage("Show_Pause");
                }
            }
            else if (m_SceneState == eSceneType.eInGameResult)
            {
                UI_SceneChange.Shared.Set_SceneChange(eSceneType.eMissionSelect);
            }
        }
    }

    public int Get_StateCount()
    {
        return m_State.Count;
    }

    public eSceneType GetSceneState()
    {
        return m_SceneState;
    }

    /// <summary>
    /// Unity passes true when the app goes to the background; only that case is handled, and only
    /// in game.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            if (m_SceneState == eSceneType.eInGame)
            {
                // Showing an interstitial puts the app in the background, so pause is skipped to
                // avoid opening it behind the ad.
                if (AdsManager.GetInstance().m_isPlaying_Video)
                {
                    // 전면 광고 재생 시 일시정지 체크 제외!
                    return;
                }

                GameObject InGame_Manager = GameObject.Find("InGame_Manager");

                if (InGame_Manager != null)
                {
                    InGame_Manager.SendMessage("Show_Pause");
                }
            }
        }
    }
}

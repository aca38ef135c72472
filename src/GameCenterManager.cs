/*
 * Connects the game to Google Play Games through Unity's Social API. Awake activates the Play
 * Games platform once, and the leaderboard and achievement screens sign the player in on demand
 * before opening. Scores and completion are not stored here: they are read back from DataManager
 * by string keys built from stage and mission numbers. Common supplies the stage and mission the
 * player is currently on. The object survives scene loads and is reached through GetInstance.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using COMMON;

public class GameCenterManager : MonoBehaviour {
    Common m_Common = null;
    DataManager m_DataManager = null;

    private static GameCenterManager instance;

	/// <summary>
	/// Awake never sets the static field, so the first call always searches the scene. If no
	/// GameCenterManager exists, it logs an error and returns null.
	/// </summary>
	public static GameCenterManager GetInstance()
	{
		if( !instance )
		{
			instance = FindObjectOfType(typeof(GameCenterManager)) as GameCenterManager;

			if( !instance )
			{
				Debug.LogError("Singleton Error");
			}
		}

		return instance;
	}

	void OnDestroy()
	{
        m_Common = null;
        m_DataManager = null;
        // Clearing the static reference makes the next GetInstance search the scene again instead
        // of returning a destroyed object.
        instance = null;
	}

    void Awake() {
        DontDestroyOnLoad(gameObject);
        m_Common = Common.Shared;
        m_DataManager = DataManager.Shard;
        // Activation makes Play Games the active Social platform, so every Social.* call below
        // goes to Google Play Games; it must run before them.
        GooglePlayGames.PlayGamesPlatform.Activate();
    }

    public void LogIn()
    {
        Social.localUser.Authenticate((bool success,string _log) => {
            if (success)
            {
            }
            else
            {
            }
        });
    }

    //리더보드 불러오기
	public void Show_LeaderBoard()
	{
        
		// Signs in first when needed; the leaderboard UI opens only after authentication succeeds.
		if (!Social.localUser.authenticated)
		{
            Social.localUser.Authenticate((bool success) => {
                if (success)
                {
                    Social.ShowLeaderboardUI();
                }
                else
                {
                }
            });
        }
		else
		{
            Social.ShowLeaderboardUI();
		}
	}

    //리더보드 점수 등록
    public void Set_LeaderBoard_Score()
    {
        int score = 0;
        // Sums saved scores over stages 1 to 5 and missions 1 to 24 (120 keys), skipping keys with
        // no saved value. For example, if only Stage1_1_Score = "150" and Stage2_3_Score = "200"
        // exist, the total is 350. int.Parse throws on text that is not an integer.
        for(int i = 1;i<=5;i++)//스테이지 1 ~ 5
        {
            for (int k = 1; k <= 24; k++) { //미션 1 ~ 24
                string stage_score = m_DataManager.Load_Data("Stage" + i +"_"+k+"_Score");
                if(stage_score != null)
                {
                    score += int.Parse(stage_score);
                }
            }
            
        }
        // The total is sent as a single score to one leaderboard; its outcome reaches only this
        // callback.
        Social.ReportScore(score, "LEADERBOARD_ID_PLACEHOLDER" , (bool success) => {
            if (success)
            {
               
            }
            else
            {
               
            }
        });
    }

    public void Show_Achivement()
    {
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) => {
                if (success)
                {
                    Social.ShowAchievementsUI();
                }
                else
                {
                }
            });
        }
        else
        {
            Social.ShowAchievementsUI();
        }
    }

    public void Set_UnlockAchievement()
    {
        //업적
        string key = null;

        // Reads the stage and mission from Common, so it must run after they are set for the
        // mission just cleared. Clearing mission 24 of stages 1 to 5 reports that stage's
        // achievement at 100 percent.
        if (m_Common.m_MissionIndex == 24)//MISSION24 클리어시
        {
            if (m_Common.m_StageIndex == 1)
            {
                key = "ACHIEVEMENT_ID_STAGE1_MISSION24_PLACEHOLDER";
            }
            else if (m_Common.m_StageIndex == 2)
            {
                key = "ACHIEVEMENT_ID_STAGE2_MISSION24_PLACEHOLDER";
            }
            else if (m_Common.m_StageIndex == 3)
            {
                key = "ACHIEVEMENT_ID_STAGE3_MISSION24_PLACEHOLDER";
            }
            else if (m_Common.m_StageIndex == 4)
            {
                key = "ACHIEVEMENT_ID_STAGE4_MISSION24_PLACEHOLDER";
            }
            else if (m_Common.m_StageIndex == 5)
            {
                key = "ACHIEVEMENT_ID_STAGE5_MISSION24_PLACEHOLDER";
            }

            PlayGamesPlatform.Instance.ReportProgress(
                key,
                100.0f,
                null);
        }

        //전체 스테이지 완료

        string key2 = null;

        int stageNum = m_Common.m_StageIndex;

        int score = 0;
        // Sums saved per-mission values for the current stage and stops at the first missing one.
        // For example, 24 missions saved as "3" give 72, which unlocks the all-clear achievement.
        // If mission 10 is missing, only missions 1 to 9 are summed.
        for (int i = 1; i <= 24; i++)//미션 1 ~ 24
        {
            string loadData = m_DataManager.Load_Data("Stage" + stageNum + "_" + i);
            if (loadData != null)
            {
                score += int.Parse(loadData);
            }
            else
            {
                break;
            }
        }
        if (score == 24 * 3)
        {
            if (m_Common.m_StageIndex == 1)
            {
                key2 = "ACHIEVEMENT_ID_STAGE1_ALL_CLEAR_PLACEHOLDER";
            }
            else if (m_Common.m_StageIndex == 2)
            {
                key2 = "ACHIEVEMENT_ID_STAGE2_ALL_CLEAR_PLACEHOLDER";
            }
            else if (m_Common.m_StageIndex == 3)
            {
                key2 = "ACHIEVEMENT_ID_STAGE3_ALL_CLEAR_PLACEHOLDER";
            }
            else if (m_Common.m_StageIndex == 4)
            {
                key2 = "ACHIEVEMENT_ID_STAGE4_ALL_CLEAR_PLACEHOLDER";
            }
            else if (m_Common.m_StageIndex == 5)
            {
                key2 = "ACHIEVEMENT_ID_STAGE5_ALL_CLEAR_PLACEHOLDER";
            }
           

            PlayGamesPlatform.Instance.ReportProgress(
                key2,
                100.0f,
                null);
        }
    }


}

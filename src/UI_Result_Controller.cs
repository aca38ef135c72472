/*
 * Drives the end-of-mission result screen as a scene singleton. Set_Candy is the entry point: it
 * hides the play UI, saves the best candy count, may show the review popup once, and starts two
 * coroutines. ShowCandy animates the candy icons. ScoreLoop counts the score up in fixed steps,
 * first from the candy bonus and then from the retry bonus, then saves a best score and brings
 * back the buttons. The remaining public methods lead to continuing, restarting, the next mission
 * or mission select, and they share state with the rest of the game through COMMON.Common.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_Result_Controller : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake and cleared in OnDestroy, so Shared returns null before this object wakes
	/// and after it is destroyed.
	/// </summary>
	private static UI_Result_Controller m_Instance = null;
	
	public static UI_Result_Controller Shared{ 
		get{ 
			return m_Instance; 
		} 
	}
	//UI List
	public GameObject m_Result;
	public GameObject m_ButtonList;
	public GameObject m_ObjectBar;
	public GameObject m_PlayButton;
	public GameObject m_CameraPlayerButton;

	public List<Animator> m_CandyIcon_AnimatorList = new List<Animator>();
	public List<GameObject> m_CandyIcon_ParticleList = new List<GameObject>();
	public GameObject m_Particle;

	public UILabel m_BonusText;
	public UILabel m_BonusText_Score;
	public UILabel m_ScoreText;

	public UI2DSprite m_VideoBackButton;
	public UI2DSprite m_VideoBack_ShadowButton;


	public UI_Popup_Review m_ReivewPopup;


	private COMMON.Common m_Common;
	/// <summary>
	/// Number of candies for this result. Set_Candy sets it before starting the coroutines that
	/// read it.
	/// </summary>
	private int m_Count;
	/// <summary>
	/// This is assigned in Set_Candy, not Awake. ScoreLoop depends on that, which holds because
	/// Set_Candy assigns it before starting ScoreLoop.
	/// </summary>
	private DataManager m_DataManager;
	private LanguageManager m_LanguageManager;
	
	void OnDestroy(){
		StopAllCoroutines();
		m_Result = null;
		m_ButtonList = null;
		m_ObjectBar = null;
		m_PlayButton = null;
		m_CameraPlayerButton = null;
		
		m_CandyIcon_AnimatorList.Clear();
		m_CandyIcon_AnimatorList = null;
		m_CandyIcon_ParticleList.Clear();
		m_CandyIcon_ParticleList = null;
		
		m_Particle = null;
		
		m_BonusText = null;
		m_BonusText_Score = null;
		m_ScoreText = null;
		m_VideoBackButton = null;
		m_VideoBack_ShadowButton = null;
		
		m_ReivewPopup = null;
		m_Common = null;
		m_DataManager = null;
		m_LanguageManager = null;
		m_Instance = null;
	}
	
	
	// Use this for initialization
	void Awake () {
		m_Instance = this;
		m_Common = COMMON.Common.Shared;
		m_LanguageManager = LanguageManager.GetInstance();
	}
	
	public void Set_Candy(int _getCount){
		// This stays true until ScoreLoop finishes counting.
		m_Common.m_isResultCalc = true;
		AndroidButton_Manager.GetInstance().SetSceneState(COMMON.eSceneType.eInGameResult);

		m_Count = _getCount;
		m_Result.SetActive(true);
		m_ObjectBar.SetActive(false);
		m_PlayButton.SetActive(false);
		m_CameraPlayerButton.SetActive(false);



		// A coroutine started by name can only be stopped by name. Stopping first keeps a repeated
		// call from running two copies of the animation.
		StopCoroutine("ShowCandy");
		StartCoroutine("ShowCandy");
		
		//데이터 저장
		m_DataManager = DataManager.Shard;

		// Keeps the highest candy count per mission under a key such as "Stage2_5" for stage 2,
		// mission 5. A stored "1" with 3 candies becomes "3"; a lower or equal count leaves the
		// stored value as it is.
		string _candy_count = m_DataManager.Load_Data("Stage" + m_Common.m_StageIndex + "_" + m_Common.m_MissionIndex);
		if(_candy_count == null){
			m_DataManager.Save_Data("Stage" + m_Common.m_StageIndex + "_" + m_Common.m_MissionIndex, _getCount.ToString());
		}else{
			if(int.Parse(_candy_count) < _getCount){
				m_DataManager.Save_Data("Stage" + m_Common.m_StageIndex + "_" + m_Common.m_MissionIndex, _getCount.ToString());
			}
		}

		StopCoroutine("ScoreLoop");
		StartCoroutine("ScoreLoop");

		//동영상 보상, 리텐션 체크
		if(m_Common.m_StageIndex == 1){
			if(m_Common.m_MissionIndex == 1){
				m_VideoBackButton.color = new Color(m_VideoBackButton.color.r, m_VideoBackButton.color.g, m_VideoBackButton.color.b, 0.3f);
				m_VideoBack_ShadowButton.color = new Color(m_VideoBack_ShadowButton.color.r, m_VideoBack_ShadowButton.color.g, m_VideoBack_ShadowButton.color.b, 0.05f);
			}else if(m_Common.m_MissionIndex == 10){
				// Mission 10 of stages 1, 2 and 3 shows the review popup only the first time,
				// because "true" is saved under the key right after the popup is shown.
				string _reivew_popup = m_DataManager.Load_Data("Reivew_" + m_Common.m_StageIndex + "_" + m_Common.m_MissionIndex);
				if(_reivew_popup == null){
					m_ReivewPopup.Show_Popup();
					m_DataManager.Save_Data("Reivew_" + m_Common.m_StageIndex + "_" + m_Common.m_MissionIndex, "true");
				}
			}
		}
		if(m_Common.m_StageIndex == 2){
			if(m_Common.m_MissionIndex == 10){
				string _reivew_popup = m_DataManager.Load_Data("Reivew_" + m_Common.m_StageIndex + "_" + m_Common.m_MissionIndex);
				if(_reivew_popup == null){
					m_ReivewPopup.Show_Popup();
					m_DataManager.Save_Data("Reivew_" + m_Common.m_StageIndex + "_" + m_Common.m_MissionIndex, "true");
				}
			}
		}
		if(m_Common.m_StageIndex == 3){
			if(m_Common.m_MissionIndex == 10){
				string _reivew_popup = m_DataManager.Load_Data("Reivew_" + m_Common.m_StageIndex + "_" + m_Common.m_MissionIndex);
				if(_reivew_popup == null){
					m_ReivewPopup.Show_Popup();
					m_DataManager.Save_Data("Reivew_" + m_Common.m_StageIndex + "_" + m_Common.m_MissionIndex, "true");
				}
			}
		}

		GameCenterManager.GetInstance().Set_UnlockAchievement();
	}

	IEnumerator ScoreLoop(){
		m_BonusText.pivot = UIWidget.Pivot.Right;
		m_BonusText.transform.localPosition = new Vector3(79,-137,0);
		m_BonusText.text = m_LanguageManager.GetWord("#Result_CandBonus");
		m_BonusText_Score.text = (1000 * m_Count).ToString();
		m_ScoreText.text = "0";

		int _candyBonus = int.Parse(m_BonusText_Score.text);
		// This is the step added per 0.01 s tick, computed with integer division. For stage 2,
		// mission 5: (24 + 5) / 4 = 7, so the step is 61 + 7 = 68. Three candies (3000) then take
		// 44 ticks of 68 and a final tick of 8.
		int _calc = (60+1) + ((m_Common.m_StageIndex - 1) * 24 + m_Common.m_MissionIndex) / 4;
		while(true){
			yield return new WaitForSeconds(0.01f);
			// The last tick adds whatever remains and ends the loop. With zero candies it adds 0
			// and exits at once.
			if(_candyBonus - _calc > 0){
				m_ScoreText.text = (int.Parse(m_ScoreText.text) + _calc).ToString();
				_candyBonus -= _calc;

				m_BonusText_Score.text = (_candyBonus).ToString();
			}else{
				m_ScoreText.text = (int.Parse(m_ScoreText.text) + _candyBonus).ToString();
				_candyBonus = 0;
				
				m_BonusText_Score.text = (_candyBonus).ToString();
				break;
			}
		}
		yield return new WaitForSeconds(0.1f);

		m_BonusText.text = m_LanguageManager.GetWord("#Result_Retry");
		m_BonusText_Score.text = m_Common.m_RetryCount.ToString();
		int _retryCount = int.Parse(m_BonusText_Score.text);

		// The retry bonus is stage × 1000 + mission × 136, minus a tenth of that per retry, and it
		// drops to 0 at 10 or more retries. For stage 2, mission 5 with 3 retries: 2680 − 268 × 3
		// = 1876.
		int _retryBonus = m_Common.m_StageIndex * 1000 + m_Common.m_MissionIndex * 136;
		if(_retryCount < 10){
			_retryBonus -= (_retryBonus / 10) * _retryCount;
		}else{
			_retryBonus = 0;
		}
		
		// This loop drains the retry bonus into the score in the same way, but it leaves the retry
		// count on screen while counting.
		while(true){
			yield return new WaitForSeconds(0.01f);
			if(_retryBonus - _calc > 0){
				m_ScoreText.text = (int.Parse(m_ScoreText.text) + _calc).ToString();
				_retryBonus -= _calc;
			}else{
				m_ScoreText.text = (int.Parse(m_ScoreText.text) + _retryBonus).ToString();
				_retryBonus = 0;
			}

			if(_retryBonus == 0){

				m_BonusText.text = string.Empty;
				m_BonusText_Score.text = string.Empty;

				//베스트 스코어 체크
				string _score = m_DataManager.Load_Data("Stage" + m_Common.m_StageIndex + "_" + m_Common.m_MissionIndex + "_Score");
				bool _isBest = false;
				if(_score == null){
					_isBest = true;
				}else if(int.Parse(m_ScoreText.text) > int.Parse(_score)){
					_isBest = true;
				}

				if(_isBest){
					m_DataManager.Save_Data("Stage" + m_Common.m_StageIndex + "_" + m_Common.m_MissionIndex + "_Score", m_ScoreText.text);
					m_BonusText.text = m_LanguageManager.GetWord("#Result_BestScore");
					m_BonusText.pivot = UIWidget.Pivot.Center;
					GameCenterManager.GetInstance().Set_LeaderBoard_Score();
					m_BonusText.transform.localPosition = new Vector3(0,-137,0);
				}


				// The result buttons come back only after all counting is done.
				m_Common.m_isResultCalc = false;
				m_ButtonList.SetActive(true);
				break;
			}
		}
	}
	
	/// <summary>
	/// Shows one candy icon every 0.5 s for each candy taken; the lists need at least three entries.
	/// </summary>
	IEnumerator ShowCandy(){
		yield return new WaitForSeconds(0.5f);
		if(m_Count > 0){
			SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_Result_GetCandy_1);
			m_CandyIcon_AnimatorList[0].SetTrigger("_isOn");
			m_CandyIcon_ParticleList[0].SetActive(true);
		}
		if(m_Count > 1){
			yield return new WaitForSeconds(0.5f);
			SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_Result_GetCandy_2);
			m_CandyIcon_AnimatorList[1].SetTrigger("_isOn");
			m_CandyIcon_ParticleList[1].SetActive(true);
		}
		if(m_Count > 2){
			yield return new WaitForSeconds(0.5f);
			SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_Result_GetCandy_3);
			m_CandyIcon_AnimatorList[2].SetTrigger("_isOn");
			m_CandyIcon_ParticleList[2].SetActive(true);
			m_Particle.SetActive(true);
		}
	}

	/// <summary>
	/// Does nothing for stage 1, mission 1. Otherwise it restores the play UI, clears the clear
	/// flag, lowers the retry count and resumes play.
	/// </summary>
	public void Game_Continue(){

		//튜토리얼
		if(m_Common.m_StageIndex == 1 && m_Common.m_MissionIndex == 1){

		}else{
			Reset_ResultUI();
			m_Common.m_isClear = false;
			m_Common.m_RetryCount--;
			
			InGame_Manager.Shared.Game_Continue();
		}
	}

	public void Game_ReStart(){
		m_Common.m_isStart = false;
		m_Common.m_isPlay = false;
		m_Common.m_isClear = false;
		m_Common.m_isCameraMove = false;
		m_Common.m_isPlay_CameraMove = false;
		
		// A restart clears the play flags and the retry count, so the next result gets the full
		// retry bonus.
		m_Common.m_RetryCount = 0;
		
		UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eInGame);
	}

	public void Game_NextMission(){
		m_Common.m_MissionIndex++;
		// Moving past mission 24 goes to mission select, and the incremented index stays in
		// Common.
		if(m_Common.m_MissionIndex <= 24){
			UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eInGame);
		}else{
			UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eMissionSelect);
		}
	}

	public void Game_MissionSelect(){
		UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eMissionSelect);
	}

	public void Reset_ResultUI(){
		m_ButtonList.SetActive(false);
		
		// Each index reads both lists, so the particle list must be at least as long as the
		// animator list. Scaling to 0 on x and y hides each icon again.
		for(int i=0;i<m_CandyIcon_AnimatorList.Count;i++){
			m_CandyIcon_AnimatorList[i].transform.localScale = new Vector3(0,0,1);
			
			m_CandyIcon_ParticleList[i].SetActive(false);
		}
		m_Particle.SetActive(false);
		m_Result.SetActive(false);
		
		m_ObjectBar.SetActive(true);
		m_PlayButton.SetActive(true);
	}
}

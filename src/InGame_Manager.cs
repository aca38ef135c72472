/*
 * Runs one in-game mission scene. Awake loads the stage layout and the placeable-object UI list
 * from Resources by stage and mission index, gives each UI entry its list index, and tints the
 * camera and background per stage. Selecting a UI entry spawns a block under m_Use_BlockListRoot
 * that carries the same index, and the selection, layering, deletion and readiness calls all use
 * that index to find the pair. Play enters play mode only when no UI entry is eNotReady.
 * Game_Play_Marble switches scene objects to play and makes the marble Dynamic, and Game_Continue
 * reverses this. Mode flags and indices live in COMMON.Common.Shared, and the static Shared
 * property returns the instance set in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using COMMON;

public class InGame_Manager : MonoBehaviour {

	public Camera m_MainCamera;
	public SpriteRenderer m_BG_Line;
	Rigidbody2D m_Marble_Rigidbody2D;

	public Transform m_UI_ObjectListRoot;
	/// <summary>
	/// UI entries in child order under the loaded list; an entry's position here equals the index
	/// given to it and to any block spawned from it.
	/// </summary>
	List<Transform> m_ObjectList = new List<Transform>();
	/// <summary>
	/// Set_Select spawns the first entry whose m_Type matches the selected UI entry's block type.
	/// </summary>
	public List<st_BlockObject> m_ObjectPrefabList = new List<st_BlockObject>(); // 사용될 프리팹.
	/// <summary>
	/// Parent of every spawned block; each lookup by index scans its children, which must all carry
	/// Block_Object.
	/// </summary>
	public Transform m_Use_BlockListRoot;

	public Camera m_UICamera;
	public Transform m_SelectUI;
	public GameObject m_GridUI;
	
	public UI2DSprite m_Button_Play;
	public UI2DSprite m_Button_Play_Shadow;
	public GameObject m_PlayIcon;
	public GameObject m_RePlayIcon;
	public GameObject m_Button_CameraPlayer;

	public UI_Pause m_UI_Pause;
	/// <summary>
	/// Starts at 0, so Set_Select and Set_PopSelect pop entry 0 before any real selection and need
	/// a non-empty m_ObjectList.
	/// </summary>
	int m_Prev_Select_Index = 0;

	COMMON.Common m_Common;
	public Transform m_TutorialPanel;
	public GameObject m_NewObjectPopup;
	public GameObject m_NotReadyBox;

	private static InGame_Manager m_Instance = null;

	public static InGame_Manager Shared {
		get {
			return m_Instance;
		}
	}

	/// <summary>
	/// Stops BlockColliderCheckLoop and any pending Tuto_On invoke before dropping references, then
	/// asks Unity to unload unreferenced assets.
	/// </summary>
	void OnDestroy() {
		StopAllCoroutines ();

		CancelInvoke ();

		m_MainCamera = null;
		m_BG_Line = null;
		m_Marble_Rigidbody2D = null;
		m_UI_ObjectListRoot = null;
		m_ObjectList.Clear ();
		m_ObjectList = null;
		m_ObjectPrefabList.Clear ();
		m_ObjectPrefabList = null;
		m_Use_BlockListRoot = null;
		m_UICamera = null;
		m_SelectUI = null;
		m_GridUI = null;

		m_Button_Play = null;
		m_Button_Play_Shadow = null;
		m_PlayIcon = null;
		m_RePlayIcon = null;
		m_Button_CameraPlayer = null;

		m_Common = null;

		m_UI_Pause = null;

		m_TutorialPanel = null;

		m_NewObjectPopup = null;

		// After this, Shared returns null until the next Awake.
		m_Instance = null;
		Resources.UnloadUnusedAssets ();
	}

	void Awake() {
		m_Instance = this;
		AndroidButton_Manager.GetInstance().SetSceneState(eSceneType.eInGame);

		m_Common = COMMON.Common.Shared;
		m_Common.m_RetryCount = 0;

		m_Common.m_isGravityEffect = false;

		// Must run before the loop below, which reads the UI list this call instantiates; the loop
		// expects that list to be child 0, so the root should start with no children.
		Stage_Init ();

		// UI 오브젝트 리스트 셋팅
		for (int i = 0; i < m_UI_ObjectListRoot.GetChild(0).childCount; ++i) {
			Transform obj = m_UI_ObjectListRoot.GetChild(0).GetChild(i);
			obj.GetComponent<UI_Block_Object>().SetIndex(i);
			m_ObjectList.Add(obj);
		}

		// Stages outside 1 to 5 keep the colors set in the inspector.
		switch ( COMMON.Common.Shared.m_StageIndex ) {
		case 1:
			m_MainCamera.backgroundColor = new Color(1.00f, 0.7372549f, 0.7058824f, 0f);
			m_BG_Line.color = new Color(1.00f, 0.6862745f, 0.6862745f, 1.00f);
			break;
		case 2:
			m_MainCamera.backgroundColor = new Color(0.4117647f, 0.8980392f, 1.00f, 0f);
			m_BG_Line.color = new Color(0.5647059f, 0.9254902f, 1.00f, 1.00f);
			break;
		case 3:
			m_MainCamera.backgroundColor = new Color(0.25490198f, 0.8666667f, 0.6156863f, 0f);
			m_BG_Line.color = new Color(0.14901961f, 0.7882353f, 0.5254902f, 1.00f);
			break;
		case 4:
			m_MainCamera.backgroundColor = new Color(1.00f, 0.7529412f, 0.2784314f, 0f);
			m_BG_Line.color = new Color(1.00f, 0.6901961f, 0.2509804f, 1.00f);
			break;
		case 5:
			m_MainCamera.backgroundColor = new Color(0.94509804f, 0.6117647f, 1.00f, 0f);
			m_BG_Line.color = new Color(0.93333334f, 0.5137255f, 1.00f, 1.00f);
			break;
		}

		// For example, 1920x1080 gives 1.78 and size 2.4, and 1024x768 gives 1.33 and size 3.2;
		// orthographic size is half the visible height, so wide screens show 4.8 units instead of
		// 6.4.
		float ratio = (float)Screen.width / (float)Screen.height;
		if ( ratio >= 1.5f ) {
			m_MainCamera.orthographicSize = 2.4f;
		} else {
			m_MainCamera.orthographicSize = 3.2f;
		}
	}

	void Start() {
		// BGM Play
		SoundManager.GetInstance().Play_InGame_BGM();

		// 중력.
		Physics2D.gravity = new Vector2(0f, -8f);

		// 마블 정보.
		m_Marble_Rigidbody2D = GameObject.FindWithTag("Player").GetComponent<Rigidbody2D>();

		// Started by name; StopAllCoroutines in OnDestroy ends it.
		StartCoroutine ("BlockColliderCheckLoop");

		// In stage 1 missions 1, 2, 3 and 6, the tutorial opens one second after start.
		if ( m_Common.m_StageIndex == 1 ) {
			if ( m_Common.m_MissionIndex == 1 || m_Common.m_MissionIndex == 2 || m_Common.m_MissionIndex == 3 || m_Common.m_MissionIndex == 6 ) {
				Invoke ("Tuto_On", 1f);
			}
		}

		// Shows the new-object popup for listed stage and mission pairs, including mission 1 of
		// each stage from 1 to 5; the nesting reduces to one OR of all pairs.
		if (
			( m_Common.m_StageIndex == 1 && ( m_Common.m_MissionIndex == 1 || m_Common.m_MissionIndex == 4 || m_Common.m_MissionIndex == 5 || m_Common.m_MissionIndex == 6 || m_Common.m_MissionIndex == 10 || m_Common.m_MissionIndex == 11 || m_Common.m_MissionIndex == 17 || m_Common.m_MissionIndex == 18 ) ) ||
			( m_Common.m_StageIndex == 2 && ( m_Common.m_MissionIndex == 1 || m_Common.m_MissionIndex == 4 || m_Common.m_MissionIndex == 5 || m_Common.m_MissionIndex == 6 || m_Common.m_MissionIndex == 20 ) ||
			( m_Common.m_StageIndex == 3 && ( m_Common.m_MissionIndex == 1 || m_Common.m_MissionIndex == 4 || m_Common.m_MissionIndex == 9 ) ||
			( m_Common.m_StageIndex == 4 && m_Common.m_MissionIndex == 1 ) ||
			( m_Common.m_StageIndex == 5 && m_Common.m_MissionIndex == 1 ) 
		) ) ) {
			UI_Popup_NewObject popup = m_NewObjectPopup.GetComponent<UI_Popup_NewObject>();
			popup.Show_Popup();
			popup.Set_NewObject();
		}

		AdsManager.GetInstance().Start_InGame();
	}

	void Tuto_On() {
		m_TutorialPanel.GetChild (0).gameObject.SetActive (true);
		m_TutorialPanel.GetComponent<Tuto_Controller> ().Set_Next_Tuto ();
	}


	/// <summary>
	/// Every 0.1 seconds calls Set_ColliderCheck on every placed block, for as long as the scene
	/// lives.
	/// </summary>
	IEnumerator BlockColliderCheckLoop() {
		while (true) {
			yield return new WaitForSeconds (0.1f);

			for (int i = 0; i < m_Use_BlockListRoot.childCount; ++i) {
				Block_Object obj = m_Use_BlockListRoot.GetChild(i).GetComponent<Block_Object>();
				obj.Set_ColliderCheck();
			}
		}
	}

	/// <summary>
	/// For example, stage 2 mission 5 loads Stage_List/StageObject_2_5 at scene root and
	/// Stage_List/UI_ObjectList_2_5 under m_UI_ObjectListRoot.
	/// </summary>
	public void Stage_Init() {
		GameObject stage_Object = Instantiate (Resources.Load ("Stage_List/StageObject_" + m_Common.m_StageIndex + "_" + m_Common.m_MissionIndex)) as GameObject;
		GameObject ui_Object = Instantiate (Resources.Load ("Stage_List/UI_ObjectList_" + m_Common.m_StageIndex + "_" + m_Common.m_MissionIndex), m_UI_ObjectListRoot) as GameObject;
	}


	/// <summary>
	/// While playing, this acts as the retry button and calls Game_Continue; otherwise it needs
	/// m_isStart, no camera move and, in stage 1 missions 1 to 3, the matching tutorial step. The
	/// grid is hidden even when the readiness check then fails.
	/// </summary>
	public void Play() {
		if ( m_Common.m_isPlay ) {
			Game_Continue();
		} else {
			if ( m_Common.m_isStart == false || m_Common.m_isCameraMove ) return;

			// Mission 1 needs step exactly 5, mission 2 exactly 2, and mission 3 step 3 or later.
			if ( m_Common.m_StageIndex == 1 && m_Common.m_MissionIndex == 1 ) {
				if ( Tuto_Controller.Shared.m_Tuto_Step != 5 ) return;
			} else if ( m_Common.m_StageIndex == 1 && m_Common.m_MissionIndex == 2 ) {
				if ( Tuto_Controller.Shared.m_Tuto_Step != 2 ) return;
			} else if ( m_Common.m_StageIndex == 1 && m_Common.m_MissionIndex == 3 ) {
				if ( Tuto_Controller.Shared.m_Tuto_Step < 3 ) return;
			}

			m_GridUI.SetActive(false);

			bool notReadyCheck = false;
			// 체크
			for (int i = 0; i < m_ObjectList.Count; ++i) {
				UI_Block_Object uiBlock = m_ObjectList[i].GetComponent<UI_Block_Object>();
				if ( uiBlock.GetBlock_State() == eBlockState.eNotReady ) {
					notReadyCheck = true;
					break;
				}
			}

			if ( !notReadyCheck ) {
				m_Common.m_isPlay = true;
				Select_Interface.Shared.Hide_Interface();

				// Parks the select UI at -10000, -10000; Set_Select checks these exact coordinates
				// to decide whether to replay its show animation.
				m_SelectUI.localPosition = new Vector3(-10000f, -10000f, 0);

				m_Common.m_MainCamera_CurPos = m_MainCamera.transform.localPosition;

			} else {
				m_NotReadyBox.SetActive(true);
			}


		}
	}

	/// <summary>
	/// Switches the scene into a run; the marble body turns Dynamic only after the goal, objects,
	/// blocks and tutorial are set.
	/// </summary>
	public void Game_Play_Marble() {
		// 버튼.
		m_PlayIcon.SetActive(false);
		m_RePlayIcon.SetActive(true);

		// 목표지점 콜라이더 처리.
		GameObject.FindGameObjectWithTag("Tag_Goal").GetComponent<CircleCollider2D>().isTrigger = true;

		Static_ObjectList_Manager.Shared.Set_Play_StaticObject(true);
		Use_ObjectList_Manager.Shared.Set_Play_UseObject(true);

		// 통과 블록 처리
		for (int i = 0; i < m_Use_BlockListRoot.childCount; ++i) {
			Block_Object block = m_Use_BlockListRoot.GetChild(i).GetComponent<Block_Object>();
			Vector3 pos = m_Use_BlockListRoot.GetChild(i).transform.position;
			// Resets every placed block to z 0 and selected opacity, undoing the -5 and -1
			// layering that selection uses.
			m_Use_BlockListRoot.GetChild(i).transform.position = new Vector3(pos.x, pos.y, 0f);
			block.Select_Opacity (true);
		}

		// With magnetism in use, every object tagged Tag_Star gets Set_Magnetic.
		if ( m_Common.m_isUseMagnetic ) {
			GameObject[] starObjectL = GameObject.FindGameObjectsWithTag ("Tag_Star");
			for (int i = 0; i < starObjectL.Length; ++i) {
				starObjectL [i].GetComponent<Object_Star> ().Set_Magnetic ();
			}
		}

		Set_PopSelect ();

		// At tutorial step 5 of stage 1 mission 1, the tutorial advances and the play button's
		// parent is hidden; Game_Continue also returns early for this mission, so the run there is
		// never reset.
		if ( m_Common.m_StageIndex == 1 && m_Common.m_MissionIndex == 1 && Tuto_Controller.Shared.m_Tuto_Step == 5 ) {
			Tuto_Controller.Shared.Set_Next_Tuto();
			m_Button_Play.transform.parent.gameObject.SetActive(false);
		}

		m_Marble_Rigidbody2D.bodyType = RigidbodyType2D.Dynamic; // 굴려.
	}

	/// <summary>
	/// Hides the not-ready box and restores the ads and scene state every time. It stops early in
	/// stage 1 mission 1 or once the mission is cleared, and otherwise counts a retry and reverses
	/// Game_Play_Marble.
	/// </summary>
	public void Game_Continue() {
		m_NotReadyBox.SetActive(false);

		AdsManager.GetInstance().Start_InGame();
		AndroidButton_Manager.GetInstance().SetSceneState(eSceneType.eInGame);

		if ( m_Common.m_StageIndex == 1 && m_Common.m_MissionIndex == 1 ) return;

		if ( m_Common.m_isClear ) return;

        m_Common.m_RetryCount++;

        m_Common.m_isPlay = false;
		m_Common.m_isPlay_CameraMove = false;

		// 목표지점 콜라이더 처리.
		GameObject.FindGameObjectWithTag("Tag_Goal").GetComponent<CircleCollider2D>().isTrigger = false;

		Static_ObjectList_Manager.Shared.Set_Play_StaticObject(false);
		Static_ObjectList_Manager.Shared.CandyReset();

		Use_ObjectList_Manager.Shared.Set_Play_UseObject(false);

		// Switching to Kinematic and zeroing velocity, spin and rotation stops the marble before
		// Model_Marble restores its position.
		m_Marble_Rigidbody2D.bodyType = RigidbodyType2D.Kinematic; // 정지.
		m_Marble_Rigidbody2D.velocity = Vector3.zero;
		m_Marble_Rigidbody2D.angularVelocity = 0;
		m_Marble_Rigidbody2D.transform.localEulerAngles = Vector3.zero;
		m_Marble_Rigidbody2D.gameObject.GetComponent<Model_Marble>().Game_ContinuePos();

		Set_PopSelect ();
		// Moves the Camera.main camera back to the origin at z -10.
		Camera.main.transform.position = new Vector3(0f, 0f, -10f);

		UI_InGame_CandyList.Shared.Set_Candy_Reset ();

		m_PlayIcon.SetActive(true);
		m_RePlayIcon.SetActive(false);

		m_Button_CameraPlayer.SetActive(false);
	}

	/// <summary>
	/// Ignored while playing or before start. It pops the previous entry and marks this one. An
	/// eNon entry spawns a new block; any other state finds the existing block with that index and
	/// moves the camera to it only when _isSelect is true.
	/// </summary>
	public void Set_Select(int _index, bool _isSelect = true)
	{
		if ( m_Common.m_isPlay || !m_Common.m_isStart ) return;

		UI_Block_Object curUIBlock = m_ObjectList [m_Prev_Select_Index].GetComponent<UI_Block_Object> ();
		curUIBlock.Set_Button_Pop ();

		UI_Block_Object uiBlock = m_ObjectList [_index].GetComponent<UI_Block_Object> ();
		uiBlock.Set_ScrollSelect ();

		m_Prev_Select_Index = _index;

		eBlockState blockState = uiBlock.GetBlock_State ();

		// If no prefab matches the block type, nothing spawns and the entry stays eNon.
		if ( blockState == eBlockState.eNon ) { // 배치물 선택한게 아닐때.
			eBlockType blockType = uiBlock.GetBlock_Type ();
			float angle = uiBlock.GetBlock_Angle ();

		// 스테이지 레이아웃에 배치될 오브젝트 탐색.
		for (int i = 0; i < m_ObjectPrefabList.Count; ++i) {
			if ( blockType == m_ObjectPrefabList [i].m_Type ) {
				// 지정된 오브젝트를 State 레이아웃에 배치.
				GameObject obj = (GameObject)UnityEngine.Object.Instantiate (m_ObjectPrefabList [i].m_Object, m_Use_BlockListRoot);
					// The new block appears at the camera's position, the center of the current
					// view.
					obj.transform.position = Camera.main.transform.position;

				// 인덱스 지정.
				Block_Object block = obj.GetComponent<Block_Object>();
				block.Set_Index(_index);
					block.Set_Angle(angle);

					block.Set_GridSize(uiBlock.m_GridSize);

				// 준비 상태
				uiBlock.SetBlock_State (eBlockState.eReady);

					// UI 배치
					m_SelectUI.gameObject.SetActive(true);
					// The show animation plays only when the UI still sits where Play parked it.
					if ( m_SelectUI.localPosition.x == -10000f && m_SelectUI.localPosition.y == -10000f ) {
						m_SelectUI.GetComponent<Animator>().SetTrigger("_isShow");
					}
					// Projects the block through Camera.main to screen space, then back through
					// the UI camera, so the select UI overlays the block.
					Vector2 pos = Camera.main.WorldToScreenPoint(block.transform.position);
					if ( m_UICamera != null ) {
						m_SelectUI.position = m_UICamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
					}

				Select_Interface.Shared.Set_CurIndex(_index);
				break;
			}
		}

		} else {
			for (int i = 0; i < m_Use_BlockListRoot.childCount; ++i) {
				Transform block = m_Use_BlockListRoot.GetChild(i);
				Block_Object block_Object = block.GetComponent<Block_Object>();

				if ( block_Object.Get_Index() == _index ) {
					Select_Interface.Shared.Set_CurIndex(_index, false);
					if ( _isSelect ) {
						TouchController.Shared.Set_CameraMove (block.position);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Sets one entry's state, then rescans all entries. For example, states eReady, eNotReady and
	/// eNon dim the play button, and eReady, eNon and eNon light it.
	/// </summary>
	public void Set_ReadyCheck(int _index, eBlockState _blockState )
	{
		UI_Block_Object uiBlock = m_ObjectList [_index].GetComponent<UI_Block_Object> ();
		uiBlock.SetBlock_State(_blockState);

		// 체크
		bool notReadyCheck = false;
		for (int i = 0; i < m_ObjectList.Count; ++i) {
			UI_Block_Object uiBlock2 = m_ObjectList [i].GetComponent<UI_Block_Object> ();
			if ( uiBlock2.GetBlock_State() == eBlockState.eNotReady ) {
				notReadyCheck = true;
				break;
			}
		}

		if ( notReadyCheck ) {
			Set_PlayButton_On (false);
		} else {
			Set_PlayButton_On (true);
		}
	}

	/// <summary>
	/// Cycles the selection to the nearest placed block in x on the chosen side, or wraps to the
	/// block farthest away on the other side. With the current block at x 0 and others at -3, -1, 2
	/// and 5, right picks 2; with only -3 and -1, right wraps to -3. Blocks at the same x count as
	/// the other side, and with no other blocks nothing happens.
	/// </summary>
	public void Set_Select_NextBlock(int _curIndex, bool _isRight) {
		Transform curTransform = null;
		List<Transform> transformList = new List<Transform> ();

		for (int i = 0; i < m_Use_BlockListRoot.childCount; ++i) {
			Block_Object block_Object = m_Use_BlockListRoot.GetChild(i).GetComponent<Block_Object>();
			if ( block_Object.Get_Index() == _curIndex ) {
				curTransform = block_Object.transform;
			} else {
				transformList.Add (block_Object.transform);
			}
		}

		bool blockCheck = false;
		float dis = 999999f;
		int index = 0;

		// Starts at 0 with a strict comparison, so when every other block shares the current x,
		// maxIndex stays 0 and the first one is picked.
		float max = 0f;
		int maxIndex = 0;

		if ( transformList.Count > 0 ) {
			if ( _isRight ) {
				for (int i = 0; i < transformList.Count; ++i) {
					if ( curTransform.position.x < transformList[i].position.x ) {
						float temp = transformList [i].position.x - curTransform.position.x;
						if ( dis > temp ) {
							index = i;
							dis = temp;
						}
						blockCheck = true;
					} else {
						float temp = curTransform.position.x - transformList [i].position.x;
						if ( max < temp ) {
							maxIndex = i;
							max = temp;
						}
					}
				}

				if ( blockCheck ) {
					int setIndex = transformList [index].GetComponent<Block_Object>().Get_Index();
					Select_Interface.Shared.Set_CurIndex(setIndex);
					Set_Select (setIndex);
				} else {
					int setIndex = transformList [maxIndex].GetComponent<Block_Object>().Get_Index();

					Select_Interface.Shared.Set_CurIndex(setIndex);
					Set_Select (setIndex);
				}
	
			} else {
				for (int i = 0; i < transformList.Count; ++i) {
					if ( curTransform.position.x > transformList[i].position.x ) {
						float temp = curTransform.position.x - transformList [i].position.x ;
						if ( dis > temp ) {
							index = i;
							dis = temp;
						}
						blockCheck = true;
					} else {
						float temp = transformList [i].position.x - curTransform.position.x;
						if ( max < temp ) {
							maxIndex = i;
							max = temp;
						}
					}
				}

				if ( blockCheck ) {
					int setIndex = transformList [index].GetComponent<Block_Object>().Get_Index();
					Select_Interface.Shared.Set_CurIndex(setIndex);
					Set_Select (setIndex);
				} else {
					int setIndex = transformList [maxIndex].GetComponent<Block_Object>().Get_Index();

					Select_Interface.Shared.Set_CurIndex(setIndex);
					Set_Select (setIndex);
				}
			}
		}
	}

	/// <summary>
	/// Removes the first block with this index and returns its UI entry to eNon, so the next
	/// Set_Select spawns a fresh block.
	/// </summary>
	public void Set_DistroyBlock(int _curIndex) {
		Transform curTransform = null;
		for (int i = 0; i < m_Use_BlockListRoot.childCount; ++i) {
			Block_Object block_Object = m_Use_BlockListRoot.GetChild(i).GetComponent<Block_Object>();
			if ( block_Object.Get_Index() == _curIndex ) {
				curTransform = block_Object.transform;
				break;
			}
		}
		// Destroy takes effect at the end of the frame, so loops over m_Use_BlockListRoot later in
		// this frame still see the block.
		Destroy ( curTransform.gameObject );

		UI_Block_Object uiBlock = m_ObjectList [_curIndex].GetComponent<UI_Block_Object> ();
		uiBlock.SetBlock_State(eBlockState.eNon);
	}

	/// <summary>
	/// Releases the button of the last selected UI entry; Game_Play_Marble and Game_Continue call
	/// it.
	/// </summary>
	public void Set_PopSelect() {
		UI_Block_Object curUIBlock = m_ObjectList [m_Prev_Select_Index].GetComponent<UI_Block_Object> ();
		curUIBlock.Set_Button_Pop ();
	}

	/// <summary>
	/// The selected block moves to z -5 with Select_Opacity(true) and every other block to z -1
	/// with Select_Opacity(false). When _isSetSelect is true, Set_Select runs with _isSelect false,
	/// so the camera does not move.
	/// </summary>
	public void Set_Select_BlockObject_Z_Layer(int _curIndex, bool _isSetSelect=true) {
		for (int i = 0; i < m_Use_BlockListRoot.childCount; ++i) {
			Block_Object block_Object = m_Use_BlockListRoot.GetChild(i).GetComponent<Block_Object>();
			Vector3 pos = m_Use_BlockListRoot.GetChild(i).transform.position;

			if ( block_Object.Get_Index() == _curIndex ) {
				m_Use_BlockListRoot.GetChild(i).transform.position = new Vector3(pos.x, pos.y, -5f);

				block_Object.Select_Opacity(true);

				if ( _isSetSelect ) {
					Set_Select (_curIndex, false);
				}
			} else {
				m_Use_BlockListRoot.GetChild(i).transform.position = new Vector3(pos.x, pos.y, -1f);
				block_Object.Select_Opacity(false);
			}
		}
	}

	/// <summary>
	/// Only the matching block returns to z -1 and Select_Opacity(false); other blocks are left as
	/// they are.
	/// </summary>
	public void Set_BlockObject_UnSelect(int _curIndex) {
		for (int i = 0; i < m_Use_BlockListRoot.childCount; ++i) {
			Block_Object block_Object = m_Use_BlockListRoot.GetChild(i).GetComponent<Block_Object>();
			Vector3 pos = m_Use_BlockListRoot.GetChild(i).transform.position;

			if ( block_Object.Get_Index() == _curIndex ) {
				m_Use_BlockListRoot.GetChild(i).transform.position = new Vector3(pos.x, pos.y, -1f);
				block_Object.Select_Opacity(false);
				break;
			}
		}
	}

	/// <summary>
	/// Readiness shows only as alpha 1 or 0.2 on the play button; only the ready path hides the
	/// not-ready box.
	/// </summary>
	public void Set_PlayButton_On(bool _isOn) {
		if ( _isOn ) {
			m_Button_Play.color = new Color(0.99f, 1f, 0.84f, 1f);
			m_Button_Play_Shadow.color = new Color(0f, 0f, 0f, 0.43f);
			m_NotReadyBox.SetActive(false);
		} else {
			m_Button_Play.color = new Color(0.99f, 1f, 0.84f, 0.2f);
			m_Button_Play_Shadow.color = new Color(0f, 0f, 0f, 0.09f);
		}
	}

	/// <summary>
	/// Pause opens only when AndroidButton_Manager reports a state count of zero.
	/// </summary>
	public void Show_Pause() {
		if ( AndroidButton_Manager.GetInstance().Get_StateCount() == 0 ) {
			m_UI_Pause.Set_Pause();
		}
	}

}

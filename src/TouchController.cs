/*
 * Runs the in-game camera and block dragging from coroutines that step every 0.01 s. Start reads
 * the camera limit from the player's Model_Marble. When that limit is positive, InGameStartLoop
 * pans the camera out to it and back to 0 before raising the shared start flag; otherwise the flag
 * is raised at once. Touch_MainLoop then keeps the arrow buttons in step with the camera x, and
 * follows the player marble while the shared play flag is on. While that flag is off it lets the
 * user drag Tag_Object blocks and scroll with the arrows. State is shared through
 * COMMON.Common.Shared flags and the static Shared set in Awake.
 */
using UnityEngine;
using System.Collections;

public class TouchController : MonoBehaviour
{
	/// <summary>
	/// This is set in Awake and cleared in OnDestroy, so Shared is null before Awake and after this
	/// object is destroyed.
	/// </summary>
	private static TouchController m_Instance = null;
	public static TouchController Shared
	{
		get{ return m_Instance; }
	}
    //--------------------------------------
    public Transform m_MainCamera;
    //--------------------------------------
    public Camera m_UICamera;
    //--------------------------------------
    public Transform m_SelectUI;
    //--------------------------------------
    //Camera move
    public GameObject m_CameraMoveUI;
    public GameObject m_CameraMoveLeft;
    public GameObject m_CameraMoveRight;
    //--------------------------------------
    public GameObject m_BUtton_CameraPlayer;

    private RaycastHit2D m_Hit;
	private COMMON.Common m_Common;
    private Transform m_DragObject_TF;
    private Vector3 m_TouchPos = Vector3.zero; // 터치하고 있는 위치
    private Vector3 m_TouchBeganPos = Vector3.zero; // 터치 시작 위치
    private Vector3 m_Offset = Vector3.zero; // 터치했을 때 오브젝트와 터치 위치의 간격
    bool m_isDrag = false; // 드래그 중인지?
    // Whether the button was held at the last step: the loop can skip frames, so presses and
    // releases are found by comparing steps rather than by one-frame events.
    bool m_isTouch = false;
    //-----------------------------
    private bool m_isCameraMove_Left_On = false;
    /// <summary>
    /// These two flags are set by the arrow handlers and consumed by MoveCamera, which checks left
    /// first, so left wins if both are on.
    /// </summary>
    private bool m_isCameraMove_Right_On = false;
    //-----------------------------
    private Transform m_PlayerMarble;
    /// <summary>
    /// Select_Interface.Shared is cached in Start; it receives the picked block's index and the
    /// touch state.
    /// </summary>
    private Select_Interface m_Select_Interface;
    /// <summary>
    /// The player position is read once in Start; the pan at play start heads for this stored x,
    /// not the marble's live position.
    /// </summary>
    private Vector3 m_PlayerMarblePos;
    //-----------------------------
    float _distanceSpeed = 0.03f;
    
    /// <summary>
    /// This is the Lerp factor, from 0 to 1, shared by InGameStartLoop (intro pan) and
    /// Touch_MainLoop (pan to the player at play start); Touch_MainLoop sets it back to 0 whenever
    /// play is off.
    /// </summary>
    float _distance;
    //-----------------------------
    bool _isStartCameraCheck = false;

    //CAMERA Limit
    float _CameraLimit_X;
    //-----------------------------
    float m_CameraMoveSpeed = 0.08f;
    //-----------------------------
    Vector3 m_TmpCameraPos;
    //-----------------------------
    Vector3 m_Target_LimitPos;
    /// <summary>
    /// m_TargetPos is where the selection UI is placed; m_Target_LimitPos is the camera goal, with
    /// x clamped to 0 or to the limit depending on direction.
    /// </summary>
    Vector3 m_TargetPos;
    /// <summary>
    /// Set_CameraMove chooses the direction, which decides which edge TargetCameraLoop checks for
    /// an early stop.
    /// </summary>
    bool m_isTargetLeft = false;
    //-----------------------------
    void OnDestroy()
    {
		// Stops all loops, drops the references and clears the static instance.
		StopAllCoroutines ();

        m_MainCamera = null;
        m_UICamera = null;
        m_SelectUI = null;
        m_CameraMoveUI = null;
        m_CameraMoveLeft = null;
        m_CameraMoveRight = null;
        m_BUtton_CameraPlayer = null;
        m_Common = null;
        m_DragObject_TF = null;
        m_PlayerMarble = null;
        m_Select_Interface = null;
		m_Instance = null;
    }

	void Awake()
	{
		// Assigned in Awake so other scripts can reach Shared from their own Start.
		m_Instance = this;
	}
    void Start()
    {
		m_Common = COMMON.Common.Shared;
		// The flag is cleared first; it becomes true either just below when there is no scroll
		// range, or at the end of InGameStartLoop.
		m_Common.m_isStart = false;

        // An object tagged Player with Model_Marble is required; its m_Camera_Limit_X sets the
        // camera's scroll range of 0 to the limit.
        m_PlayerMarble = GameObject.FindGameObjectWithTag("Player").transform;
        m_PlayerMarblePos = m_PlayerMarble.position;

		_CameraLimit_X = m_PlayerMarble.GetComponent<Model_Marble> ().m_Camera_Limit_X;
        m_Select_Interface = Select_Interface.Shared;

        //Camera Play

        if (_CameraLimit_X > 0)
        {
            // With a range to scroll, the arrow UI appears with the left arrow hidden;
            // Touch_MainLoop then keeps both arrows matched to the camera x.
            m_CameraMoveUI.SetActive(true);
            m_CameraMoveLeft.SetActive(false);
            StartCoroutine("InGameStartLoop");
        }
        else
        {
            m_Common.m_isStart = true;
        }
        // Started in both branches; until m_isStart is true, each step only updates the arrows and
        // records the button state.
        StartCoroutine("Touch_MainLoop");
    }
    
    //--------------------------------InGamePlay
    IEnumerator InGameStartLoop()
    {
        // After a 1 s wait, _distance moves by 0.015 per step (0.03 * 0.5), so each leg of the
        // intro pan takes about 67 steps (1 / 0.015).
        yield return new WaitForSeconds(1f);
        while (true)
        {
            yield return new WaitForSeconds(0.01f);

            // While m_isStart is already true the loop only waits; the return leg reaching 0 is
            // what ends it.
            if (!m_Common.m_isStart)
            {
                if (!_isStartCameraCheck)
                {
                    if (_distance < 1)
                    {
                        // If the camera is already at or past the limit, it snaps there and the
                        // outward leg ends.
                        if (m_MainCamera.position.x >= _CameraLimit_X)
                        {
                            m_MainCamera.position = new Vector3(_CameraLimit_X, m_MainCamera.position.y, m_MainCamera.position.z);
                            _distance = 1f;
                            _isStartCameraCheck = true;
                        }
                        if (!_isStartCameraCheck)
                        {
                            if (_CameraLimit_X <= 0)
                            {
                                m_MainCamera.position = new Vector3(0f, m_MainCamera.position.y, m_MainCamera.position.z);
                                _distance = 1f;
                                _isStartCameraCheck = true;
                            }

                            if (!_isStartCameraCheck)
                            {
                                _distance += _distanceSpeed * 0.5f;

                                if (_distance > 1)
                                {
                                    _distance = 1f;
                                    _isStartCameraCheck = true;
                                }
                            }
                        }
                        // On the outward leg x = _distance * _CameraLimit_X with y 0 and z -10;
                        // for example, limit 6 and _distance 0.5 give x 3.
                        m_MainCamera.position = Vector3.Lerp(new Vector3(0, 0, -10), new Vector3(_CameraLimit_X, 0f, -10),
                            _distance);

                        // The exact comparison holds because _distance is set to exactly 1 on
                        // arrival; this gives a 1 s pause at the limit before the return leg.
                        if (_distance == 1f)
                        {
                            yield return new WaitForSeconds(1f);
                        }
                    }
                }
                else
                {
                    // The return leg runs the same Lerp back to x 0, then raises m_isStart, which
                    // lets Touch_MainLoop go past its early check.
                    if (_distance > 0)
                    {
                        if (m_MainCamera.position.x <= 0f)
                        {
                            m_MainCamera.position = new Vector3(0f, m_MainCamera.position.y, m_MainCamera.position.z);
                            _distance = 0;
                        }

                        if (_distance > 0)
                        {
                            _distance -= _distanceSpeed * 0.5f;

                            if (_distance < 0)
                            {
                                _distance = 0;
                            }
                        }
                        m_MainCamera.position = Vector3.Lerp(new Vector3(0, 0, -10), new Vector3(_CameraLimit_X, 0f, -10),
                            _distance);
                    }
                    else
                    {
                        m_Common.m_isStart = true;
                        break;
                    }
                }
            }
        }
    }


    //---------------------------
    public void Set_CameraMove(Vector3 _targetPos)
    {
        // Any pan in progress is stopped and the flag cleared, so a new call restarts from the
        // current camera position.
        m_Common.m_isCameraMove = false;
        StopCoroutine("TargetCameraLoop");

        m_TmpCameraPos = m_MainCamera.position;
        m_TargetPos = _targetPos;

        // Direction comes from the current camera x against the target, and the goal is clamped to
        // the limit going right or to 0 going left. With limit 6 and camera 2, a target at 9 gives
        // goal x 6, and a target at 1 gives a left pan to x 1.
        if (m_TmpCameraPos.x < _targetPos.x)
        {
            m_isTargetLeft = false;

            if (_targetPos.x >= _CameraLimit_X)
                m_Target_LimitPos = new Vector3(_CameraLimit_X, m_MainCamera.position.y, m_MainCamera.position.z);
            else m_Target_LimitPos = _targetPos;
        }
        else
        {
            m_isTargetLeft = true;

            if (_targetPos.x <= 0f)
                m_Target_LimitPos = new Vector3(0, m_MainCamera.position.y, m_MainCamera.position.z);
            else m_Target_LimitPos = _targetPos;
        }
        StartCoroutine("TargetCameraLoop");
    }
    /// <summary>
    /// The pan runs from the stored start x to the goal x at 0.06 per step, about 17 steps, or ends
    /// at once if the camera is already at the edge in that direction. It then shows the selection
    /// UI over the unclamped target.
    /// </summary>
    IEnumerator TargetCameraLoop()
    {
        m_Common.m_isCameraMove = true;

        float _move_distance = 0;
        float _move_distanceSpeed = 0.03f;

        bool _isMove_CameraCheck = false;

        while (true)
        {
            yield return new WaitForSeconds(0.01f);

            if (_move_distance < 1f)
            {
                if (!m_isTargetLeft)
                {
                    if (m_MainCamera.position.x >= _CameraLimit_X)
                    {
                        m_MainCamera.position = new Vector3(_CameraLimit_X, m_TmpCameraPos.y, m_TmpCameraPos.z);
                        _move_distance = 1f;
                        _isMove_CameraCheck = true;
                    }
                }
                else
                {
                    if (m_MainCamera.position.x <= 0f)
                    {
                        m_MainCamera.position = new Vector3(0, m_TmpCameraPos.y, m_TmpCameraPos.z);
                        _move_distance = 1f;
                        _isMove_CameraCheck = true;
                    }
                }
                if (!_isMove_CameraCheck)
                {
                    _move_distance += _move_distanceSpeed * 2;

                    if (_move_distance > 1)
                    {
                        _move_distance = 1f;
                        _isMove_CameraCheck = true;
                    }
                }

                // Every step writes y 0 and z -10, replacing the snap above; for example, start 2,
                // goal 6 and factor 0.5 give x 4.
                m_MainCamera.position = Vector3.Lerp(new Vector3(m_TmpCameraPos.x, 0, -10), new Vector3(m_Target_LimitPos.x, 0, -10),
                    _move_distance);

                if (_move_distance == 1)
                {
                    m_SelectUI.gameObject.SetActive(true);

                    // A selection UI parked at local (-10000, -10000) counts as hidden, so the
                    // _isShow trigger fires only when coming from there.
                    if (m_SelectUI.localPosition.x == -10000)
                    {
                        if (m_SelectUI.localPosition.y == -10000)
                        {
                            m_SelectUI.gameObject.GetComponent<Animator>().SetTrigger("_isShow");
                        }
                    }

                    // The target's world point goes through Camera.main to screen pixels and back
                    // through the UI camera, so the UI sits over the target; this is skipped when
                    // there is no UI camera.
                    Vector2 _screenPosition = Camera.main.WorldToScreenPoint(m_TargetPos);

                    if (m_UICamera != null)
                    {
                        m_SelectUI.position = m_UICamera.ScreenToWorldPoint(
                            new Vector2(_screenPosition.x, _screenPosition.y));
                    }
					// The flag is cleared before leaving, so code that polls m_isCameraMove sees
					// the pan end.
					m_Common.m_isCameraMove = false;
                    break;
                }
            }
        }
    }

    //-------------------------------
	IEnumerator Touch_MainLoop ()
	{
		while( true )
		{
			yield return new WaitForSeconds (0.01f);

            // At x <= 0 only the right arrow shows, at x >= limit only the left, otherwise both;
            // each SetActive is guarded so it runs only on a change.
            if ( _CameraLimit_X > 0 )
            {
                if (m_MainCamera.position.x <= 0)
                {
                    if (m_CameraMoveLeft.activeSelf)
                        m_CameraMoveLeft.SetActive(false);
                    if (!m_CameraMoveRight.activeSelf)
                        m_CameraMoveRight.SetActive(true);
                }
                else if (m_MainCamera.position.x >= _CameraLimit_X)
                {
                    if (!m_CameraMoveLeft.activeSelf)
                        m_CameraMoveLeft.SetActive(true);
                    if (m_CameraMoveRight.activeSelf)
                        m_CameraMoveRight.SetActive(false);
                }
                else
                {
                    if (!m_CameraMoveLeft.activeSelf)
                        m_CameraMoveLeft.SetActive(true);
                    if (!m_CameraMoveRight.activeSelf)
                        m_CameraMoveRight.SetActive(true);
                }
            }

            // Nothing below runs until the start flag is set, or when m_Common is missing.
            if (m_Common == null || !m_Common.m_isStart) { }
            else if( m_Common.m_isPlay == true )
			{
				// Once the user has taken the camera with the arrows during play, MoveCamera
				// scrolls it instead of following the marble.
				if( m_Common.m_isPlay_CameraMove == false )
				{
					// First phase of play: the camera pans from the stored camera position to the
					// player's start x at 0.03 per step, about 34 steps. Game_Play_Marble is
					// called once, as _distance reaches 1.
					if( _distance < 1f )
					{
						// The pan is skipped, with the camera snapped to 0, when both the marble
						// and the camera are at or left of 0, or when there is no scroll range.
						if( ( m_PlayerMarble.position.x <= 0f && m_MainCamera.position.x <= 0f ) || _CameraLimit_X == 0 )
						{
							m_MainCamera.position = new Vector3( 0f, m_MainCamera.position.y, m_MainCamera.position.z );
							_distance = 1f;


							InGame_Manager.Shared.Game_Play_Marble();
						}
						else
						{
							_distance += _distanceSpeed;

							if( _distance > 1 ) 
							{
								_distance = 1f;
								InGame_Manager.Shared.Game_Play_Marble();
							}

							// Both branches give the same point, since Lerp(a, b, t) equals
							// Lerp(b, a, 1 - t); for example, from 4 to 1 at 0.25 gives x 3.25.
							if( m_PlayerMarblePos.x >= m_Common.m_MainCamera_CurPos.x )
							{
								m_MainCamera.position = Vector3.Lerp( new Vector3( m_Common.m_MainCamera_CurPos.x, 0, -10 ), new Vector3( m_PlayerMarblePos.x, 0f, -10 ), _distance );
							}
							else
							{
								m_MainCamera.position = Vector3.Lerp( new Vector3( m_PlayerMarblePos.x, 0, -10 ), new Vector3( m_Common.m_MainCamera_CurPos.x, 0f, -10 ), 1f - _distance );
							}
						}
					}
					else
					{
						// After the pan, the camera follows the live marble x, clamped to 0 and
						// the limit; with limit 6, a marble at 7.5 gives 6 and one at -1 gives 0.
						if( m_PlayerMarble.position.x >= 0f )
						{
							if (m_PlayerMarble.position.x <= _CameraLimit_X)
							{
								m_MainCamera.position = new Vector3(m_PlayerMarble.position.x, m_MainCamera.position.y, m_MainCamera.position.z);
							}
							else
							{
								m_MainCamera.position = new Vector3 (_CameraLimit_X, m_MainCamera.position.y, m_MainCamera.position.z);
							}
						}
						else if( m_PlayerMarble.position.x < 0f ) 
						{
							m_MainCamera.position = new Vector3( 0f, m_MainCamera.position.y, m_MainCamera.position.z );
						}
					}



				}
				else
				{
					MoveCamera();
				}
			}
			else
			{
				// Outside play the factor is reset, so the next play start pans again, and the
				// camera x is held at or above 0.
				_distance = 0;

				if( m_MainCamera.position.x < 0f ) 
				{
					m_MainCamera.position = new Vector3( 0f, m_MainCamera.position.y, m_MainCamera.position.z );
				}

				// A press is the button held now but not at the previous step.
				if( Input.GetMouseButton( 0 ) && !m_isTouch )
				{
					//Touch Btn Check
					bool _isBtn = false;

					// In stage 1 mission 1, presses during tutorial steps 3 and 5 do not pick a
					// block.
					if( m_Common.m_StageIndex == 1 && m_Common.m_MissionIndex == 1 )
					{
						if( Tuto_Controller.Shared.m_Tuto_Step == 3
							|| Tuto_Controller.Shared.m_Tuto_Step == 5 )
							_isBtn = true;
					}

					if( _isBtn == false )
					{
						// The screen point becomes a world point through Camera.main; only x and y
						// are kept.
						Vector2 _touchStartPoint = Camera.main.ScreenToWorldPoint( Input.mousePosition );

						//Check CameraLimit
						Vector3 _camerPos = Camera.main.transform.position;
						//1 Limit Check
						if( Camera.main.transform.position.x > _CameraLimit_X )
						{
							// The checks below still use _camerPos as read before this clamp.
							Camera.main.transform.position = new Vector3( _CameraLimit_X, _camerPos.y, _camerPos.z );
						}

						//2 Play_Control_Check
						if( ( _CameraLimit_X > 0 && ( ( _camerPos.x > 0 && _touchStartPoint.x >= _camerPos.x - 3.7f ) || _camerPos.x == 0 ) && ( _camerPos.x < _CameraLimit_X && _touchStartPoint.x <= _camerPos.x + 3.7f || _camerPos.x == _CameraLimit_X ) ) 
							|| _CameraLimit_X == 0 )
						{
							// To get here there must be no scroll range, or the touch must be
							// within 3.7 units of the camera x on each side. That bound is dropped
							// at x 0 on the left and at the limit on the right. The touch y must
							// also lie in -1.4 to 1.9. For example, with camera 2 and limit 6, a
							// touch at x 5.8 fails because 5.8 > 5.7.
							if( _touchStartPoint.y >= -1.4f && _touchStartPoint.y <= 1.9f )
							{
								Ray2D _ray = new Ray2D( _touchStartPoint, Vector2.zero );

								// A zero-direction cast picks a collider under the touch point, if
								// any.
								m_Hit = Physics2D.Raycast( _ray.origin, _ray.direction );

								if( m_Hit.collider != null )
								{
									m_DragObject_TF = m_Hit.transform;

									// Only Tag_Object blocks start a drag; they must carry
									// Block_Object, whose index goes to the select interface.
									if( m_DragObject_TF.CompareTag( "Tag_Object" ) )
									{
										// 터치 시작 위치 초기화
										m_TouchBeganPos = Input.mousePosition;
										// 객체와 터치 위치의 간격 초기화
										m_TouchPos = Camera.main.ScreenToWorldPoint( Input.mousePosition );
										m_Offset = m_TouchPos - m_DragObject_TF.position;


										m_SelectUI.gameObject.SetActive(true);

										if( m_SelectUI.localPosition.x == -10000 )
										{
											if( m_SelectUI.localPosition.y == -10000 )
											{
												m_SelectUI.gameObject.GetComponent<Animator>().SetTrigger("_isShow");
											}
										}

										Vector2 _screenPosition = Camera.main.WorldToScreenPoint( m_DragObject_TF.position );

										if( m_UICamera != null )
										{
											m_SelectUI.position = m_UICamera.ScreenToWorldPoint (
												new Vector2 (_screenPosition.x, _screenPosition.y));
										}
										m_Select_Interface.Set_CurIndex( m_DragObject_TF.GetComponent<Block_Object>().Get_Index(), true );
										m_Select_Interface.Set_TouchOn( true );

										m_isDrag = true; // 드래그 상태 On
									}
								}
							}
						}
					}
				}
				else if( Input.GetMouseButton( 0 ) )
				{
					if( m_isDrag == true )  
					{
						// 마우스의 위치 ( 터치 시 )
						m_TouchPos = Camera.main.ScreenToWorldPoint( Input.mousePosition );
						// Subtracting the grab offset moves the block with the finger without
						// jumping its pivot under it; the block's z is kept.
						Vector3 _mouse = m_TouchPos - m_Offset;
						m_DragObject_TF.position = new Vector3( _mouse.x, _mouse.y, m_DragObject_TF.position.z); 

						// The selection UI follows the block on every step of the drag.
						Vector2 _screenPosition = Camera.main.WorldToScreenPoint( m_DragObject_TF.position );

						if (m_UICamera != null)
						{
							m_SelectUI.position = m_UICamera.ScreenToWorldPoint(
								new Vector2(_screenPosition.x, _screenPosition.y));
						}
					}
				}
				else if (m_isTouch)
				{
					// A release is the button held at the previous step but not now.
					// m_DragObject_TF is also set by hits that are not Tag_Object, so it is
					// cleared here either way.
					if (m_DragObject_TF != null)
					{
						var _object_block = m_DragObject_TF.GetComponent<Block_Object>();

						if (_object_block != null)
						{
							// These are tutorial drop zones in local coordinates, used only in
							// stage 1 mission 1. Dropping in x 1.98 to 2.1 and y 0.301 to 0.501
							// advances step 2. Dropping in x -1.299 to -1.163 and y -0.101 to
							// 0.101 advances step 4.
							if ((m_DragObject_TF.localPosition.x >= 1.98f) && (m_DragObject_TF.localPosition.x <= 2.1f) &&
								(m_DragObject_TF.localPosition.y >= 0.301f) && (m_DragObject_TF.localPosition.y <= 0.501f))
							{
								if (m_Common.m_StageIndex == 1 && m_Common.m_MissionIndex == 1 && Tuto_Controller.Shared.m_Tuto_Step == 2)
								{
									Tuto_Controller.Shared.Set_Next_Tuto();
								}
							}
							else if ((m_DragObject_TF.localPosition.x >= -1.299f) && (m_DragObject_TF.localPosition.x <= -1.163f) &&
								(m_DragObject_TF.localPosition.y >= -0.101f) && (m_DragObject_TF.localPosition.y <= 0.101f))
							{
								if (m_Common.m_StageIndex == 1 && m_Common.m_MissionIndex == 1 && Tuto_Controller.Shared.m_Tuto_Step == 4)
								{
									Tuto_Controller.Shared.Set_Next_Tuto();
								}
							}
						}

						// A release more than 10 pixels from the press point counts as a drag and
						// places the selection UI over the block once more.
						if (m_isDrag == true && Vector3.Distance(m_TouchBeganPos, Input.mousePosition) > 10f)
						{
							// 터치를 뗀 위치에 오브젝트 위치 설정
							Vector2 _screenPosition = Camera.main.WorldToScreenPoint(m_DragObject_TF.position);

							if (m_UICamera != null)
							{
								m_SelectUI.position = m_UICamera.ScreenToWorldPoint(
									new Vector2(_screenPosition.x, _screenPosition.y));
							}

						}

						m_DragObject_TF = null;
					}
					// This runs on every release, even when nothing was picked.
					m_Select_Interface.Set_TouchOn(false);
					m_isDrag = false; // 드래그 종료
				}

				//TouchMoveCamera 처리
				MoveCamera();
			}

			// The button state is recorded at the end of every step, including steps before
			// m_isStart is true.
			m_isTouch = Input.GetMouseButton( 0 );
		}
	}
    //-------------------------------------
    void MoveCamera()
    {
        // While the gravity effect flag is on, nothing scrolls; the arrow flags stay set and take
        // effect once it clears.
        if (m_Common.m_isGravityEffect)
            return;

        if (m_isCameraMove_Left_On)
        {
            Vector3 _pos = m_MainCamera.position;

            // Each step moves 0.08 units, clamped to 0 or the limit; the flag is cleared at the
            // edge, so the arrow has to be pressed again.
            if (_pos.x > 0)
            {
                m_MainCamera.position = new Vector3(Mathf.Max(_pos.x - m_CameraMoveSpeed, 0f), _pos.y, _pos.z);
            }
            else
            {
                m_MainCamera.position = new Vector3(0f, _pos.y, _pos.z);
                m_isCameraMove_Left_On = false;
            }
        }
        else if (m_isCameraMove_Right_On)
        {
            Vector3 _pos = m_MainCamera.position;

            // This mirrors the left branch; with limit 6, x 5.95 moves to 6, and the next step
            // clears the flag.
            if (_pos.x < _CameraLimit_X)
            {
                m_MainCamera.position = new Vector3(Mathf.Min(_pos.x + m_CameraMoveSpeed, _CameraLimit_X), _pos.y, _pos.z);
            }
            else
            {
                m_MainCamera.position = new Vector3(_CameraLimit_X, _pos.y, _pos.z);
                m_isCameraMove_Right_On = false;
            }
        }
    }
    //-------------------------
    public void Set_MoveCamera_Left_On()
    {
        // During play, an arrow press hands the camera to the user: Touch_MainLoop calls
        // MoveCamera instead of following the marble, and m_BUtton_CameraPlayer is shown.
        if (m_Common.m_isPlay)
        {
            m_Common.m_isPlay_CameraMove = true;
            m_BUtton_CameraPlayer.SetActive(true);
        }

        // The click sound plays only when the flag was off, so repeated calls while it is already
        // on are silent.
        if (!m_isCameraMove_Left_On)
        {
            SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_Button);
            m_isCameraMove_Left_On = true;
        }

        // An open select panel is hidden when scrolling starts.
        if (m_Select_Interface.m_PanelObject.activeSelf)
        {
            m_Select_Interface.Hide_Interface();
        }
    }
    /// <summary>
    /// This sets the flag alone, without the play hand-over, sound or panel hiding done by
    /// Set_MoveCamera_Left_On.
    /// </summary>
    public void Set_Touch_MoveCamera_Left_On()
    {
        m_isCameraMove_Left_On = true;
    }
    /// <summary>
    /// Clearing stops scrolling at the next step; MoveCamera also clears the flag at the edge.
    /// </summary>
    public void Set_MoveCamera_Left_Off()
    {
        m_isCameraMove_Left_On = false;
    }
    //-------------------------
    public void Set_MoveCamera_Right_On()
    {
        // Same steps as Set_MoveCamera_Left_On, for the right arrow.
        if (m_Common.m_isPlay)
        {
            m_Common.m_isPlay_CameraMove = true;
            m_BUtton_CameraPlayer.SetActive(true);
        }
        if (!m_isCameraMove_Right_On)
        {
            SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_Button);
            m_isCameraMove_Right_On = true;
        }

        if (m_Select_Interface.m_PanelObject.activeSelf)
        {
            m_Select_Interface.Hide_Interface();
        }
    }
    /// <summary>
    /// This sets the flag alone, without the hand-over, sound or panel hiding done by
    /// Set_MoveCamera_Right_On.
    /// </summary>
    public void Set_Touch_MoveCamera_Right_On()
    {
        m_isCameraMove_Right_On = true;
    }
    public void Set_MoveCamera_Right_Off()
    {
        m_isCameraMove_Right_On = false;
    }
}

/*
 * Moves the player marble and reacts to what it touches: triggers collect stars, report deaths,
 * pick sounds and toggle the jump sprite, and the goal trigger starts a shrink into the goal.
 * Awake caches components, resets the shared play and clear flags, records the start position and
 * starts the shadow-following loop. Teleport and the goal switch the collider and physics off and
 * move the marble by hand. Game_ContinuePos and the end of TeleportLoop switch them back on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Model_Marble : MonoBehaviour {
	
    private Transform m_Transform;
	/// <summary>
	/// Assigned in the Inspector; the loops skip the shadow when it is null, but Game_ContinuePos
	/// needs it set.
	/// </summary>
	public Transform m_Shadow_Transform;
	
	/// <summary>
	/// Local position of the goal trigger that was hit; ClearLoop eases the marble's local position
	/// toward it.
	/// </summary>
	Vector3 m_GoalPos = Vector3.zero;
	Vector3 m_Teleport_StartPos = Vector3.zero;
	Vector3 m_Teleport_EndPos = Vector3.zero;
	/// <summary>
	/// Each step removes this fraction of the remaining gap, so a gap of 1.0 becomes 0.93, then
	/// about 0.865, and never quite closes. TeleportLoop also uses it as its shrink step.
	/// </summary>
	float m_Goal_Move_Speed = 0.07f;
	/// <summary>
	/// ClearLoop's per-step shrink; from a scale of 0.9 it takes about 45 steps to fall below zero.
	/// </summary>
	float m_Goal_Scale_Speed = 0.02f;

	Vector3 m_StartPos = Vector3.zero;

	public float m_Camera_Limit_X = 0.0f;

	bool m_isJump = false;

    public Sprite m_Marble_1;
    public Sprite m_Marble_2;

    SpriteRenderer m_SpriteRenderer;

    Transform m_Teleport_EndTF;

	Rigidbody2D m_Rigidbody2D;

    COMMON.Common m_Common;

    void OnDestroy()
    {
        StopAllCoroutines();

        m_Transform = null;

        m_Marble_1 = null;
        m_Marble_2 = null;

        m_SpriteRenderer = null;
        m_Shadow_Transform = null;
        m_Teleport_EndTF = null;

        m_Rigidbody2D = null;

        m_Common = null;
	}

	// Use this for initialization
	void Awake () {
		m_Transform = transform;
		m_SpriteRenderer = GetComponent< SpriteRenderer >();

        m_Common = COMMON.Common.Shared;

		// These flags sit on the shared object, so creating the marble resets play and clear state
		// for every reader.
		m_Common.m_isPlay = false;
		m_Common.m_isPlay_CameraMove = false;

		m_StartPos = transform.position;

		m_Common.m_isClear = false;

		m_Rigidbody2D = GetComponent< Rigidbody2D >();

		StartCoroutine("MainLoop");
	}

	public void Game_ContinuePos()
	{
		// Ends a teleport in progress so it cannot keep moving or rescaling the marble after this
		// reset.
		StopCoroutine("TeleportLoop");

		transform.position = m_StartPos;
		transform.localScale = new Vector3( 0.9f, 0.9f, 0.9f );

		m_Shadow_Transform.localScale = transform.localScale;

		GetComponent< CircleCollider2D >().enabled = true;
		m_Rigidbody2D.simulated = true;

		m_isJump = false;

		m_SpriteRenderer.sprite = m_Marble_1;

		if( 0 < transform.childCount )
		{
			SoundManager.GetInstance().Play_SE( COMMON.eSE.eSE_Circle );
		}
	}

	void OnTriggerEnter2D( Collider2D _target )
	{
		// Tags are checked before names: goal, star and die come first. Any other trigger clears
		// the jump sprite and, during play, picks a sound from the collider's object name.
		if( _target.CompareTag( "Tag_Goal" ) )
		{
            SoundManager.GetInstance().Play_SE( COMMON.eSE.eSE_Teleport_In );

            m_Common.m_isClear = true;
			GetComponent< CircleCollider2D >().enabled = false;

			// Physics stops so ClearLoop alone moves the marble from here on.
			m_Rigidbody2D.bodyType = RigidbodyType2D.Kinematic;
			m_Rigidbody2D.simulated = false;

			m_GoalPos = _target.transform.localPosition;

			m_Common.m_isUseMagnetic = false;

			if( 0 < transform.childCount )
			{
				Destroy( transform.GetChild( 0 ).gameObject );
			}

			StartCoroutine("ClearLoop");
		}
		else if( _target.CompareTag( "Tag_Star" ) )
		{
			UI_InGame_CandyList.Shared.Get_Candy();

			_target.GetComponent< Object_Star >().Get_Candy();
		}
		else if( _target.CompareTag( "Tag_Die" ) )
		{
			InGame_Manager.Shared.Game_Continue();
		}
		else
		{
			Set_Jump( false );

			if( COMMON.Common.Shared.m_isPlay )
			{
				if( _target.name.Equals( "Normal" ) ||
					_target.name.Equals( "TriggerCollider" ) || 
					_target.name.Equals( "Pipe" ) || 
					_target.name.Equals( "Button" ))
				{
					SoundManager.GetInstance().Play_SE( COMMON.eSE.eSE_InGame_Collision );
				}
				else if( _target.name.Equals( "SpeedArea" ) )
				{
					SoundManager.GetInstance().Play_SE( COMMON.eSE.eSE_SpeedArea );
				}
				else if( _target.name.Equals( "Circle" ) )
				{
					SoundManager.GetInstance().Play_SE( COMMON.eSE.eSE_ChangeScene_In );
				}
			}
		}
	}

	void OnCollisionEnter2D( Collision2D _target )
	{
		// The sound depends only on the other object's name and plays only during play; other
		// names stay silent.
		string _targetName = _target.gameObject.name;

		if( COMMON.Common.Shared.m_isPlay )
		{
            if ( _targetName.Equals( "EdgeCollider" ) ||
				_targetName.Equals( "Pipe" ) ||
				_targetName.Equals( "Collider" ) ||
				_targetName.Equals( "L_Curve" ))
			{
				SoundManager.GetInstance().Play_SE( COMMON.eSE.eSE_InGame_Collision );
			}
		}
	}

	public void Set_Jump( bool _isJump )
	{
		// A call matching the current state does nothing; true shows m_Marble_2, false shows
		// m_Marble_1.
		if( m_isJump != _isJump )
		{
			if( _isJump )
			{
				m_isJump = true;
				m_SpriteRenderer.sprite = m_Marble_2;
			}
			else
			{
				m_isJump = false;
				m_SpriteRenderer.sprite = m_Marble_1;
			}
		}
	}

	/// <summary>
	/// Runs for the marble's whole life, keeping the shadow 0.02 left and below and 0.04 further
	/// along z.
	/// </summary>
	IEnumerator MainLoop()
	{
		while( true )
		{
			yield return new WaitForSeconds( 0.01f );

			if( m_Shadow_Transform == null )
				continue;

			Vector3 _pos = m_Transform.localPosition;
			m_Shadow_Transform.localPosition = new Vector3( _pos.x - 0.02f, _pos.y - 0.02f, _pos.z + 0.04f );
		}
	}

	IEnumerator ClearLoop()
	{
		while( true )
		{
			yield return new WaitForSeconds( 0.01f );

			// The eased move never lands exactly, so the loop ends on scale rather than on
			// position.
			Vector3 _MovePos = m_Transform.localPosition - m_GoalPos;
			m_Transform.localPosition -= _MovePos * m_Goal_Move_Speed;
			m_Transform.localScale -= Vector3.one * m_Goal_Scale_Speed;

			if( m_Shadow_Transform != null )
			{
				Vector3 _pos = m_Transform.localPosition;
				m_Shadow_Transform.localPosition = new Vector3( _pos.x - 0.02f, _pos.y - 0.04f, _pos.z + 0.04f );

				m_Shadow_Transform.localScale = m_Transform.localScale;
			}

			if( m_Transform.localScale.x < 0 )
			{
				m_Transform.localScale = Vector3.zero;

	            UI_Result_Controller.Shared.Set_Candy( UI_InGame_CandyList.Shared.Get_ResultCandy() );
				break;
			}
		}
	}

	public void Teleport( Vector3 _TargetStartPos, Transform _TargetEndTF )
	{
		m_Teleport_StartPos = _TargetStartPos;
		m_Teleport_EndPos = _TargetEndTF.position;

		m_Teleport_EndTF = _TargetEndTF;

		StartCoroutine("TeleportLoop");

	}

	/// <summary>
	/// Three phases run in order: shrink toward the entry point, glide to the exit, then grow back
	/// to 0.9. Collider and physics stay off until the last phase is done.
	/// </summary>
	IEnumerator TeleportLoop()
	{
		GetComponent< CircleCollider2D >().enabled = false;

		m_Rigidbody2D.bodyType = RigidbodyType2D.Kinematic;
		m_Rigidbody2D.simulated = false;

		SoundManager.GetInstance().Play_SE( COMMON.eSE.eSE_Teleport_In );

		while (true) 
		{
			yield return new WaitForSeconds( 0.01f );

			Vector3 _MovePos = m_Transform.localPosition - m_Teleport_StartPos;
			// Only x and y move and shrink, so depth and z scale are kept; scale drops 0.07 per
			// step here.
			m_Transform.localPosition -= new Vector3( _MovePos.x * m_Goal_Move_Speed, _MovePos.y * m_Goal_Move_Speed, 0 );
			m_Transform.localScale -= new Vector3( Vector3.one.x * m_Goal_Move_Speed, Vector3.one.y * m_Goal_Move_Speed, 0 );

			if( m_Shadow_Transform != null )
			{
				Vector3 _pos = m_Transform.localPosition;
				m_Shadow_Transform.localPosition = new Vector3( _pos.x - 0.02f, _pos.y - 0.04f, _pos.z + 0.04f );

				m_Shadow_Transform.localScale = m_Transform.localScale;
			}

			if( m_Transform.localScale.x < 0 )
			{
				m_Transform.localScale = new Vector3( 0, 0, 1 );
				break;
			}
		}

		Vector3 _ModelPos = m_Transform.position;
		float _distance = 0f;
		// Adds 0.03 per step, so the glide takes about 34 steps: 33 steps give 0.99, and the next
		// is clamped to 1.
		float _distanceSpeed = 0.03f;

		while (true) 
		{
			yield return new WaitForSeconds( 0.01f ); 

			_distance = _distance + _distanceSpeed;

			if( 1.0f < _distance )
			{
				_distance = 1.0f;
			}

			m_Transform.position = Vector3.Lerp( _ModelPos, m_Teleport_EndPos, _distance ); 
			m_Transform.position = new Vector3( m_Transform.position.x, m_Transform.position.y, _ModelPos.z ) ;

			if( _distance >= 1.0f )
				break;
		}

		m_Transform.position = m_Teleport_EndPos; 
		m_Transform.position = new Vector3( m_Transform.position.x, m_Transform.position.y, _ModelPos.z ) ;

		// The exit object must carry a Static_Object_Teleport; it is told before the marble grows
		// back.
		m_Teleport_EndTF.GetComponent< Static_Object_Teleport >().Set_Close_TeleportLoop();

		SoundManager.GetInstance().Play_SE( COMMON.eSE.eSE_Teleport_Out );

		while( true )
		{
			yield return new WaitForSeconds( 0.01f );
				                             
			// Grows 0.05 per step (0.02 × 2.5), so from zero it reaches 0.9 in about 18 steps.
			m_Transform.localScale += new Vector3( Vector3.one.x * (m_Goal_Scale_Speed * 2.5f), Vector3.one.y * (m_Goal_Scale_Speed * 2.5f), 0 );

			if( m_Shadow_Transform != null )
			{
				Vector3 _pos = m_Transform.localPosition;
				m_Shadow_Transform.localPosition = new Vector3( _pos.x - 0.02f, _pos.y - 0.04f, _pos.z + 0.04f );

				m_Shadow_Transform.localScale = m_Transform.localScale;
			}

			if( 0.9f <= m_Transform.localScale.x )
			{
				m_Transform.localScale = new Vector3( 0.9f, 0.9f, 1 );
				break;
			}
		}

		GetComponent< CircleCollider2D >().enabled = true;

		m_Rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
		m_Rigidbody2D.simulated = true;
	}

	/// <summary>
	/// true freezes the marble in place; false gives it back to physics, unless a teleport or the
	/// goal has turned its collider off and moves it by hand.
	/// </summary>
	public void GravityStop( bool _isOn )
	{
		if( _isOn )
		{
			m_Rigidbody2D.bodyType = RigidbodyType2D.Kinematic;
		    m_Rigidbody2D.simulated = false;
		}
		else if( GetComponent< CircleCollider2D >().enabled )
		{
			m_Rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
		    m_Rigidbody2D.simulated = true;
		}
	}
}

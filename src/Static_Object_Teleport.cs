/*
 * When the player or a marble enters one of this object's circle triggers, the object is handed
 * this position and the paired target, and the triggers on both this object and the target are
 * switched off. The shrink animation then starts, which ends by hiding the parent. Reset undoes
 * this: it stops the shrink, shows the parent again, turns the triggers back on and restores scale
 * 0.8. Start must run before any trigger or Reset, since it caches the transform and the collider
 * list.
 */
using UnityEngine;
using System.Collections;

public class Static_Object_Teleport : MonoBehaviour
{
	public Transform m_Shadow_Transform;

	//-----------------------------
	private Transform m_Transform;
	private float m_Scale_Speed = 0.1f;

	public Transform m_Target_Teleport;
	private bool m_isTeleport = false;
	private void OnDestroy()
	{
		this.StopAllCoroutines();

		m_Shadow_Transform = null;
		m_Target_Teleport = null;
		_ColliderList = null;
		m_Transform = null;
	}
	

	//-----------------------------
	CircleCollider2D[] _ColliderList = null;
	//-----------------------------
	void Start()
	{
		m_Transform = transform;

		// All CircleCollider2D components on this object are gathered so Set_Collider toggles them
		// together; with none, Set_Collider does nothing.
		_ColliderList = GetComponents<CircleCollider2D>();
	}
	private void OnTriggerEnter2D( Collider2D _target )
	{
		if( m_isTeleport == false )
		{	
			if( _target.CompareTag( "Player" ) )
			{
				var _model_marble = _target.GetComponent<Model_Marble>();

				_model_marble.Teleport( this.transform.position, m_Target_Teleport);

				Set_Collider( false );
				Set_Close_TeleportLoop();


				// The target must carry a Static_Object_Teleport; its triggers stay off until its
				// own Reset runs.
				var _target_teleport = m_Target_Teleport.GetComponent<Static_Object_Teleport>();

				_target_teleport.Set_Collider( false );
			}
			else if( _target.CompareTag( "Tag_Marble" ) )
			{
				var _static_marble = _target.GetComponent<Static_Object_Marble>();

				_static_marble.Teleport( this.transform.position, m_Target_Teleport );

				Set_Collider( false );
				Set_Close_TeleportLoop();


				var _target_teleport = m_Target_Teleport.GetComponent<Static_Object_Teleport>();

				_target_teleport.Set_Collider( false );
			}
		}
	}
	public void Set_Close_TeleportLoop()
	{
		StartCoroutine ("TeleportLoop");
	}
	public void Set_Collider( bool _isEnable )
	{
		for (int i = 0; i < _ColliderList.Length; i++) 
		{
			_ColliderList[i].enabled = _isEnable;	
		}
	}
	IEnumerator TeleportLoop()
	{
		// Half a second passes before the shrinking begins.
		yield return new WaitForSeconds (0.5f);

		while (true) 
		{
			yield return new WaitForSeconds (0.01f);

			// Each step removes 0.03 from every axis, so from Reset's 0.8 the x scale goes below
			// zero on the 27th step (0.8 - 27 * 0.03 = -0.01).
			m_Transform.localScale -= Vector3.one * 0.03f;

			if( m_Shadow_Transform != null )
			{
				var _pos = m_Transform.localPosition;

				// The shadow keeps a fixed offset of (-0.02, -0.04, +0.04) from this object's
				// local position and copies its scale.
				m_Shadow_Transform.localPosition = new Vector3 (_pos.x-0.02f, _pos.y-0.04f, _pos.z+0.04f);
				m_Shadow_Transform.localScale = m_Transform.localScale;
			}

			if (m_Transform.localScale.x < 0f) 
			{
				m_Transform.localScale = Vector3.zero;
				if( m_Shadow_Transform != null )
					m_Shadow_Transform.localScale =  m_Transform.localScale;

				// The parent holding this object is hidden; only Reset shows it again.
				m_Transform.parent.gameObject.SetActive (false);
				break;
			}
		}
	}
	public void Reset()
	{
		// Stopping by name matches the by-name start in Set_Close_TeleportLoop; Unity stops a
		// string-started coroutine only through the string form.
		StopCoroutine ("TeleportLoop");

		m_Transform.parent.gameObject.SetActive (true);

		Set_Collider( true );

		m_Transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
		if( m_Shadow_Transform != null )
			m_Shadow_Transform.localScale = m_Transform.localScale;
	}


	//----------------------------
	public void On()
	{ }
}

/*
 * A collectable candy star that can be pulled toward the player-tagged object and flipped through
 * 180 degrees. Start finds the player, stores the local start position and caches the particle
 * systems on the effect object and its first child. Get_Candy stops both loops, places the effect
 * at the star offset 0.01 along z and hides the star. Reset stops the loops, restores angle and
 * position, hides the effect and shows the star. GravityRotation picks the particle rotation for
 * the turn direction and restarts GravityLoop.
 */
using UnityEngine;
using System.Collections;

public class Object_Star : MonoBehaviour {

	public GameObject m_Effect;

	Transform m_PlayerMarble;

	Vector3 m_StartPos = Vector3.zero;

	bool m_isGravityRotation = false;

	/// <summary>
	/// Current flip angle, 0 or 180 at rest; GravityLoop reads it to pick the turn direction.
	/// </summary>
	float m_GravityAngle = 0.0f;

	ParticleSystem m_GetEffect_1;
	ParticleSystem m_GetEffect_2;

    void OnDestroy()
    {
        StopAllCoroutines();

        m_Effect = null;
        m_PlayerMarble = null;

        m_GetEffect_1 = null;
        m_GetEffect_2 = null;
    }

	void Start()
	{
		m_PlayerMarble = GameObject.FindGameObjectWithTag( "Player" ).transform;

		m_StartPos = transform.localPosition;

		m_GetEffect_1 = m_Effect.GetComponent< ParticleSystem >();
		m_GetEffect_2 = m_Effect.transform.GetChild( 0 ).GetComponent< ParticleSystem >();
    }

    public void Get_Candy()
	{
		SoundManager.GetInstance().Play_SE( COMMON.eSE.eSE_InGame_GetCandy );

		StopCoroutine("GravityLoop");
		StopCoroutine("MagneticLoop");

		m_Effect.SetActive( true );
		m_Effect.transform.position = gameObject.transform.position;
		m_Effect.transform.position += new Vector3( 0, 0, 0.01f );

		gameObject.SetActive( false );
        }

	public void Reset()
	{
        StopCoroutine("GravityLoop");
        StopCoroutine("MagneticLoop");

		transform.localEulerAngles = new Vector3( 0, 0, 0 );
		m_GravityAngle = 0;
		transform.localPosition = m_StartPos;

		m_Effect.SetActive( false );

        	gameObject.SetActive( true );
	}

    public void Set_Magnetic()
	{
        StartCoroutine("MagneticLoop");
    }

    IEnumerator MagneticLoop()
	{
        while( true )
		{
            yield return new WaitForSeconds( 0.01f );

            // Pulls only within 1.4 units, covering 8% of the gap each step: from 1.0 away, the
            // star moves 0.08.
            if( Vector3.Distance( m_PlayerMarble.position, transform.position ) < 1.4f )
			{
                transform.position += ( m_PlayerMarble.position - transform.position ) * 0.08f;
            }
        }
	}

	public void GravityRotation()
	{
		// At 0 the star is about to turn to 180, so the particles get a start rotation multiplier
		// of π; otherwise they get 0.
		if( 0 == m_GravityAngle )
		{
			ParticleSystem.MainModule _MainModule = m_GetEffect_1.main;
			_MainModule.startRotationMultiplier = 1 * Mathf.PI;

			ParticleSystem.MainModule _MainModule_2 = m_GetEffect_2.main;
			_MainModule_2.startRotationMultiplier = 1 * Mathf.PI;
		}
		else
		{
			ParticleSystem.MainModule _MainModule = m_GetEffect_1.main;
			_MainModule.startRotationMultiplier = 0;

			ParticleSystem.MainModule _MainModule_2 = m_GetEffect_2.main;
			_MainModule_2.startRotationMultiplier = 0;
		}

		// A turn still under way gives way to the new one, which turns back from the current angle.
		StopCoroutine("GravityLoop");
		StartCoroutine("GravityLoop");
	}

	IEnumerator GravityLoop()
	{
		if( m_GravityAngle == 0 )
		{
			// Fifty steps of 3.6 reach 180; the clamp absorbs rounding.
			while( true )
			{
				yield return new WaitForSeconds( 0.01f );

				m_GravityAngle += 3.6f;

				if( 180 <= m_GravityAngle )
				{
					m_GravityAngle = 180;
				}
					
				transform.localEulerAngles = new Vector3( 0, 0, m_GravityAngle );

				if( 180 <= m_GravityAngle )
					break;
			}
		}
		else
		{
			while( true )
			{
				yield return new WaitForSeconds( 0.01f );

				m_GravityAngle -= 3.6f;

				if( m_GravityAngle <= 0 )
				{
					m_GravityAngle = 0;
				}
                
				transform.localEulerAngles = new Vector3( 0, 0, m_GravityAngle );

				if( m_GravityAngle <= 0 )
                    break;
            }
		}
    }
}

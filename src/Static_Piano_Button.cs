/*
 * When the player or a marble enters the trigger, tints the sprite with m_Color, turns on the
 * particle object and plays the sound effect chosen by the GameObject's name. Nothing here
 * restores the colour or hides the particle again.
 */
using UnityEngine;

public class Static_Piano_Button : MonoBehaviour 
{
	public Color m_Color;
	public GameObject m_Particle;
	private SpriteRenderer m_SpriteRenderer;
	private void OnDestroy()
	{
		m_Particle = null;
		m_SpriteRenderer = null;
	}


	void Start () 
	{
		// The renderer is cached in Start and used on every trigger.
		m_SpriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	private void OnTriggerEnter2D( Collider2D _target )
	{
		if( _target.CompareTag( "Player" ) || _target.CompareTag( "Tag_Marble" ) )
		{
			m_SpriteRenderer.color = m_Color;
			m_Particle.SetActive( true );

			// Only the names Piano_1 to Piano_8 match; any other name still gets the colour and
			// particle but no sound.
			if( name.Equals( "Piano_1" ) )
				SoundManager.GetInstance().Play_SE (COMMON.eSE.eSE_Piano_1);
			else if( name.Equals( "Piano_2" ) )
				SoundManager.GetInstance().Play_SE (COMMON.eSE.eSE_Piano_2);
			else if( name.Equals( "Piano_3" ) )
				SoundManager.GetInstance().Play_SE (COMMON.eSE.eSE_Piano_3);
			else if( name.Equals( "Piano_4" ) )
				SoundManager.GetInstance().Play_SE (COMMON.eSE.eSE_Piano_4);
			else if( name.Equals( "Piano_5" ) )
				SoundManager.GetInstance().Play_SE (COMMON.eSE.eSE_Piano_5);
			else if( name.Equals( "Piano_6" ) )
				SoundManager.GetInstance().Play_SE (COMMON.eSE.eSE_Piano_6);
			else if( name.Equals( "Piano_7" ) )
				SoundManager.GetInstance().Play_SE (COMMON.eSE.eSE_Piano_7);
			else if( name.Equals( "Piano_8" ) )
				SoundManager.GetInstance().Play_SE (COMMON.eSE.eSE_Piano_8);
		}
	}
}

/*
 * Runs a scripted, step-by-step tutorial overlay for stage 1, missions 1, 2, 3 and 6, using the
 * stage and mission indices in the shared COMMON.Common object. Each call to Set_Next_Tuto raises
 * m_Tuto_Step by one. It then moves the clipping mask panel, the hand, its label and the two
 * anchors to frame the next target, and restarts the TutoHandLoop coroutine. The coroutine either
 * animates the hand (a two-sprite blink on tap steps, a touch-and-drag sweep on steps 2 and 4) or
 * waits and calls Set_Next_Tuto itself in missions 3 and 6. The last step of every mission
 * deactivates the whole GameObject. Awake must run before any Set_Next_Tuto call, because it
 * publishes the instance through Shared and caches the managers.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System.Text;

public class Tuto_Controller : MonoBehaviour {

	public Transform			m_Hand					= null;
	
	private UI2DSprite			m_HandSprite			= null;
	public UILabel				m_HandText				= null;
	public UIPanel				m_TutoMaskPanel			= null;

	public List<Sprite>			m_MaskSpriteList		= new List<Sprite>();
	public List<Sprite>			m_HandSpriteList		= new List<Sprite>();
	public List<GameObject>		m_Hint_BlockList		= new List<GameObject>();

	/// <summary>
	/// Current tutorial step, 0 until the first Set_Next_Tuto call. TutoHandLoop reads it to pick
	/// the tap or drag animation, and UI_Button_Hint reads it to allow the mission-2 free hint only
	/// at step 1.
	/// </summary>
	public int					m_Tuto_Step				= 0;

        /// <summary>
        /// Lerp fraction of the drag sweep. It is reset to 0 before each sweep and raised by 0.04
        /// per iteration, so the 25 iterations use 0, 0.04 … 0.96 and the hand stops just short of
        /// the target point.
        /// </summary>
        public float				m_LeapCount				= 0.0f;
		
	public Transform			m_HandAnchor			= null;
	/// <summary>
	/// Hand anchor height saved on mission 1 step 2, so that steps 3 and 5 can put the anchor back
	/// at x 0, that y, z 0.
	/// </summary>
	private float				m_HandAnchorY			= 0.0f;

	public Transform			m_BlackCircleAnchor		= null;
	private float				m_BlackCircleAnchorY	= 0.0f;

	public GameObject			m_TutoTalkBox			= null;

	/// <summary>
	/// Starts at 1, so the first blink shows m_HandSpriteList[1] and later ones alternate 0, 1, 0…
	/// </summary>
	private int					m_HandSpriteIndex		= 1;

	private COMMON.Common					m_Common				= null;
	private LanguageManager		m_LanguageManager		= null;

	private static Tuto_Controller		m_Instance				= null;

	/// <summary>
	/// get Tuto_Controller instance
	/// </summary>
	public static Tuto_Controller Shared
	{
		// Holds the instance whose Awake ran last; it becomes null in OnDestroy.
		get { return m_Instance; }
	}

	/// <summary>
	/// release resource
	/// </summary>
	void OnDestroy()
	{
		//stop all coroutine
		StopAllCoroutines();

		m_MaskSpriteList.Clear();
		m_MaskSpriteList		= null;
		m_HandSpriteList.Clear();
		m_HandSpriteList		= null;
		m_Hint_BlockList.Clear();
		m_Hint_BlockList		= null;
		m_Hand					= null;
		m_HandSprite			= null;
		m_HandText				= null;
		m_TutoMaskPanel			= null;
		// After this, Shared returns null, so callers such as UI_Button_Hint must not reach it
		// once the tutorial object is destroyed.
		m_Instance				= null;
		m_HandAnchor			= null;
		m_BlackCircleAnchor		= null;
		m_Common				= null;
		m_LanguageManager		= null;
	}

	/// <summary>
	/// start method
	/// </summary>
	void Awake()
	{
		m_Instance				= this;
	    // Both references are cached here; Set_Next_Tuto and TutoHandLoop dereference them without
	    // null checks.
	    m_Common				= COMMON.Common.Shared;
		m_LanguageManager		= LanguageManager.GetInstance();
	}

	/// <summary>
	/// start method
	/// </summary>
	void Start()
	{
		// m_HandSprite is assigned only here, so the hand Transform must carry a UI2DSprite before
		// TutoHandLoop swaps sprites.
		m_HandSprite			= m_Hand.GetComponent<UI2DSprite>();
		Setting_Language_HandText();
	}

	/// <summary>
	/// tutorial hand handler
	/// </summary>
	/// <returns>The IEnumerator function</returns>
	IEnumerator TutoHandLoop()
	{
		// Tap steps: 1, 3 and 5.
		if(m_Tuto_Step == 1 || m_Tuto_Step == 3 || m_Tuto_Step == 5)
		{
			// Mission 6 shows no hand. After 3.5 s the tutorial advances to step 2, which stops
			// the coroutine and hides the tutorial.
			if(m_Common.m_MissionIndex == 6)
			{
				yield return new WaitForSeconds(3.5f);
				Set_Next_Tuto();
			}
			else
			{
				// This loop never ends on its own; it stops only through StopCoroutine in
				// Set_Next_Tuto or when the GameObject is deactivated.
				while(true)
				{
					yield return new WaitForSeconds(0.5f);
					m_HandSprite.sprite2D = m_HandSpriteList[m_HandSpriteIndex];
					m_HandSpriteIndex++;
					// The index wraps at 1, so with the start value 1 the sprites shown are
					// list[1], list[0], list[1]…; the list needs at least two entries.
					if(m_HandSpriteIndex > 1) m_HandSpriteIndex = 0;
				}
			}
		}
		else if(m_Tuto_Step == 2 || m_Tuto_Step == 4)
		{
			// Drag steps exist only in stage 1. Missions 1 and 2 loop the sweep animation, while
			// mission 3 simply auto-advances.
			if(m_Common.m_StageIndex == 1)
			{
				if(m_Common.m_MissionIndex == 1 || m_Common.m_MissionIndex == 2)
				{
					while(true)
					{
						m_HandSprite.sprite2D = m_HandSpriteList[0];
						// Each cycle snaps the hand back to the drag start point and shows
						// list[0], then list[1], before sweeping.
						m_Hand.localPosition = new Vector3(94.0f, -6.0f, 0.0f);
						m_LeapCount = 0;
						yield return new WaitForSeconds(0.3f);
						m_HandSprite.sprite2D = m_HandSpriteList[1];
						yield return new WaitForSeconds(0.3f);

						// Each WaitForSeconds(0.01) lasts at least one frame, so the sweep's real
						// length follows the frame rate.
						for(int i = 0; i<25; i++)
						{
							yield return new WaitForSeconds(0.01f);
							// Step 2 sweeps toward (519, 72) and step 4 toward (-209, -11), both
							// from (94, -6).
							if(m_Tuto_Step == 2) m_Hand.localPosition = Vector3.Lerp(new Vector3(94.0f, -6.0f, 0.0f), new Vector3(519.0f, 72.0f, 0.0f), m_LeapCount);	
							else if(m_Tuto_Step == 4) m_Hand.localPosition = Vector3.Lerp(new Vector3(94.0f, -6.0f, 0.0f), new Vector3(-209.0f, -11.0f, 0.0f), m_LeapCount);	
							m_LeapCount += 0.04f;
						}	
						yield return new WaitForSeconds(0.3f);
						m_HandSprite.sprite2D = m_HandSpriteList[0];
						yield return new WaitForSeconds(1.0f);	
					}
				}
				else if(m_Common.m_MissionIndex == 3)
				{
					// Mission 3 step 2 has no hand animation. After 1.5 s it moves to step 3,
					// which ends the tutorial.
					yield return new WaitForSeconds(1.5f);
					Set_Next_Tuto();
				}
			}
		}
	}

	/// <summary>
	/// setting language label
	/// </summary>
	void Setting_Language_HandText()
	{
		// Only Korean and English resize the label and set its effect distance; any other language
		// keeps the authored values.
		if(m_LanguageManager.GetLanguage() == SystemLanguage.Korean)
		{
			m_HandText.width 			= 900;
			m_HandText.height			= 15;
			m_HandText.effectDistance	= new Vector2(0.3f, 0.3f);
		}
		else if(m_LanguageManager.GetLanguage() == SystemLanguage.English)
		{
			m_HandText.width 			= 900;
			m_HandText.height			= 8;
			m_HandText.effectDistance	= new Vector2(0.7f, 0.7f);
		}
	}

	/// <summary>
	/// set next tutorial
	/// </summary>
	public void Set_Next_Tuto()
	{
		// The increment comes before the branches, so the first call after start lands on step 1.
		m_Tuto_Step++;

		if(m_Common.m_StageIndex == 1)
		{
			if(m_Common.m_MissionIndex == 1)
			{
				if(m_Tuto_Step == 1)
				{
					m_TutoMaskPanel.clipTexture = m_MaskSpriteList[0].texture;
					m_TutoMaskPanel.clipOffset = new Vector2(80, -433);
					m_TutoMaskPanel.SetRect(0, 0, 300, 300);
					m_HandText.text = m_LanguageManager.GetWord("#Touch");
					m_Hand.localPosition = new Vector3(145, -455, 0.0f);
					// The coroutine is stopped by name before restarting it, so only one
					// TutoHandLoop (which may loop forever) runs at a time.
					StopCoroutine("TutoHandLoop");
					StartCoroutine("TutoHandLoop");
				}
				else if(m_Tuto_Step == 2)
				{
					// Both anchors' heights are saved before zeroing them; steps 3 and 5 restore
					// these values, so step 2 must run before them.
					m_HandAnchorY = m_HandAnchor.localPosition.y;
					m_HandAnchor.localPosition = Vector3.zero;

					m_BlackCircleAnchorY = m_BlackCircleAnchor.localPosition.y;
					m_BlackCircleAnchor.localPosition = Vector3.zero;


					m_TutoMaskPanel.clipTexture = m_MaskSpriteList[1].texture;
					m_TutoMaskPanel.clipOffset = new Vector2(256, 69);
					m_TutoMaskPanel.SetRect(0, 0, 900, 900);
					StringBuilder sb = new StringBuilder();
					sb.Append(m_LanguageManager.GetWord("#Touch"));
					sb.Append(" & ");
					sb.Append(m_LanguageManager.GetWord("#Drag"));
					m_HandText.text = sb.ToString();
					m_Hand.localPosition = new Vector3(94, -6, 0.0f);
					StopCoroutine("TutoHandLoop");
					StartCoroutine("TutoHandLoop");

					// The hint block is instantiated with no parent, so its localPosition is a
					// world position. It is placed at z 600 and tilted 15° about z.
					GameObject _HintBlock = Instantiate(m_Hint_BlockList[0]) as GameObject;
					_HintBlock.transform.localPosition = new Vector3(2.001f, 0.401f, 600.0f);
					_HintBlock.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 15.0f);
				}
				else if(m_Tuto_Step == 3)
				{
					// Only the saved y is restored; x and z are forced to 0.
					m_HandAnchor.localPosition = new Vector3(0.0f, m_HandAnchorY, 0.0f);

					m_BlackCircleAnchor.localPosition = new Vector3(0.0f, m_BlackCircleAnchorY, 0.0f);
	
					m_TutoMaskPanel.clipTexture = m_MaskSpriteList[0].texture;
					m_TutoMaskPanel.clipOffset = new Vector2(-203, -433);
					m_TutoMaskPanel.SetRect(0, 0, 300, 300);
					m_HandText.text = m_LanguageManager.GetWord("#Touch");
					m_Hand.localPosition = new Vector3(-138, -455, 0.0f);
					StopCoroutine("TutoHandLoop");
					StartCoroutine("TutoHandLoop");
				}
				else if(m_Tuto_Step == 4)
				{
					// The anchors are zeroed again without re-saving, so step 5 restores the
					// heights captured at step 2.
					m_HandAnchor.localPosition = Vector3.zero;

					m_BlackCircleAnchor.localPosition = Vector3.zero;

					m_TutoMaskPanel.clipTexture = m_MaskSpriteList[1].texture;
					m_TutoMaskPanel.clipOffset = new Vector2(-132.0f, -9.7f);
					m_TutoMaskPanel.SetRect(0, 0, 900, 900);
					StringBuilder sb = new StringBuilder();
					sb.Append(m_LanguageManager.GetWord("#Touch"));
					sb.Append(" & ");
					sb.Append(m_LanguageManager.GetWord("#Drag"));
					m_HandText.text = sb.ToString();
					m_Hand.localPosition = new Vector3(94, -6, 0.0f);
					StopCoroutine("TutoHandLoop");
					StartCoroutine("TutoHandLoop");

					GameObject _HintBlock = Instantiate(m_Hint_BlockList[0]) as GameObject;
					_HintBlock.transform.localPosition = new Vector3(-1.199f, 0.001f, 600.0f);
					_HintBlock.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 15.0f);
				}
				else if(m_Tuto_Step == 5)
				{
					m_HandAnchor.localPosition = new Vector3(0.0f, m_HandAnchorY, 0.0f);

					m_BlackCircleAnchor.localPosition = new Vector3(0.0f, m_BlackCircleAnchorY, 0.0f);

					m_TutoMaskPanel.clipTexture = m_MaskSpriteList[0].texture;
					m_TutoMaskPanel.clipOffset = new Vector2(780, -433);
					m_TutoMaskPanel.SetRect(0, 0, 400, 400);
					m_HandText.text = m_LanguageManager.GetWord("#Touch");
					m_Hand.localPosition = new Vector3(843, -436, 0.0f);
					StopCoroutine("TutoHandLoop");
					StartCoroutine("TutoHandLoop");
				}
				else if(m_Tuto_Step == 6)
				{
					// Step 6 ends mission 1's tutorial; deactivation also stops any running
					// coroutine.
					gameObject.SetActive(false);
				}
			}
			else if(m_Common.m_MissionIndex == 2)
			{
				if(m_Tuto_Step == 1)
				{
					UIAnchor _Anchor = m_HandAnchor.GetComponent<UIAnchor>();
					_Anchor.enabled = true;
					// With runOnlyOnce false the UIAnchor keeps re-anchoring, pinning the anchor
					// 550 px below the top side.
					_Anchor.runOnlyOnce = false;
					_Anchor.side = UIAnchor.Side.Top;
					_Anchor.pixelOffset = new Vector2(0.0f, -550.0f);
					m_HandAnchor.localPosition = Vector3.zero;

					_Anchor = m_BlackCircleAnchor.GetComponent<UIAnchor>();
					_Anchor.enabled = true;
					_Anchor.runOnlyOnce = false;
					_Anchor.side = UIAnchor.Side.Top;
					_Anchor.pixelOffset = new Vector2(0.0f, -550.0f);
					m_BlackCircleAnchor.localPosition = Vector3.zero;

					m_TutoMaskPanel.clipTexture = m_MaskSpriteList[0].texture;
					m_TutoMaskPanel.clipOffset = new Vector2(-906, 486);
					m_TutoMaskPanel.SetRect(0, 0, 300, 300);
					m_HandText.text = m_LanguageManager.GetWord("#Touch");
					m_Hand.localPosition = new Vector3(-855.0f, 427.0f, 0.0f);
					StopCoroutine("TutoHandLoop");
					StartCoroutine("TutoHandLoop");
				}
				else if(m_Tuto_Step == 2)
				{
					// Mission 2 ends at step 2, which UI_Button_Hint triggers right after showing
					// its free hint.
					gameObject.SetActive(false);
				}
			}
			else if(m_Common.m_MissionIndex == 3)
			{ 
				if(m_Tuto_Step == 1)
				{
					UIAnchor _Anchor = m_HandAnchor.GetComponent<UIAnchor>();
					_Anchor.enabled = true;
					_Anchor.runOnlyOnce = false;
					_Anchor.side = UIAnchor.Side.Top;
					_Anchor.pixelOffset = new Vector2(0.0f, -550.0f);
					m_HandAnchor.localPosition = Vector3.zero;

					_Anchor = m_BlackCircleAnchor.GetComponent<UIAnchor>();
					_Anchor.enabled = true;
					_Anchor.runOnlyOnce = false;
					_Anchor.side = UIAnchor.Side.Top;
					_Anchor.pixelOffset = new Vector2(0.0f, -550.0f);
					m_BlackCircleAnchor.localPosition = Vector3.zero;
				
					m_TutoMaskPanel.clipTexture = m_MaskSpriteList[0].texture;
					m_TutoMaskPanel.clipOffset = new Vector2(-808.0f, 486.0f);
					m_TutoMaskPanel.SetRect(0, 0, 300, 300);
					m_HandText.text = m_LanguageManager.GetWord("#Touch");
					m_Hand.localPosition = new Vector3(-742, 427, 0.0f);
					StopCoroutine("TutoHandLoop");
					StartCoroutine("TutoHandLoop");
				}
				else if(m_Tuto_Step == 2)
				{
					UIAnchor _Anchor = m_BlackCircleAnchor.GetComponent<UIAnchor>();
					_Anchor.enabled = true;
					_Anchor.runOnlyOnce = false;
					_Anchor.side = UIAnchor.Side.Center;
					_Anchor.pixelOffset = new Vector2(0.0f, 0.0f);

					m_TutoMaskPanel.clipTexture = m_MaskSpriteList[0].texture;
					m_TutoMaskPanel.clipOffset = new Vector2(114f, 446f);
					m_TutoMaskPanel.SetRect(0, 0, 500, 500);
					// The hand is hidden, and the restarted coroutine enters the step-2 branch,
					// waits 1.5 s and advances to step 3.
					m_Hand.gameObject.SetActive(false);
					StopCoroutine("TutoHandLoop");
					StartCoroutine("TutoHandLoop");
				}
				else if(m_Tuto_Step == 3)
				{
					// The coroutine is stopped explicitly before the object is deactivated.
					StopCoroutine("TutoHandLoop");
					gameObject.SetActive(false);
				}
			}
			else if(m_Common.m_MissionIndex == 6)
			{
				if(m_Tuto_Step == 1)
				{
					UIAnchor _Anchor = m_BlackCircleAnchor.GetComponent<UIAnchor>();
					_Anchor.enabled = true;
					_Anchor.runOnlyOnce = false;
					_Anchor.side = UIAnchor.Side.Top;
					_Anchor.pixelOffset = new Vector2(0.0f, -550.0f);
					m_BlackCircleAnchor.localPosition = Vector3.zero;

					// Mission 6 uses m_MaskSpriteList[3], so the list needs at least four entries,
					// and it uses a 2000×300 strip instead of a square.
					m_TutoMaskPanel.clipTexture = m_MaskSpriteList[3].texture;
					m_TutoMaskPanel.clipOffset = new Vector2(0.0f, 433.0f);
					m_TutoMaskPanel.SetRect(0, 0, 2000, 300);
					m_Hand.gameObject.SetActive(false);
					m_TutoTalkBox.SetActive(true);
					StopCoroutine("TutoHandLoop");
					StartCoroutine("TutoHandLoop");
				}
				else if(m_Tuto_Step == 2)
				{
					StopCoroutine("TutoHandLoop");
					gameObject.SetActive(false);
				}
			}
		}
	}
}

/*
 * Base popup. Show_Popup plays a sound, activates the parent, fires the show trigger and pushes
 * onto AndroidButton_Manager. Hide_Popup pops that state at most once per hide cycle, guarded by
 * _isAni. Pop_Hide_Popup fires the hide trigger and sets m_isPopupAni. Hide_Popup_End deactivates
 * the parent and clears both flags.
 */
using UnityEngine;

public class UI_Popup_Base : MonoBehaviour 
{
	public Animator m_PopupAni;

	bool _isAni;

	// OnDestroy
	void OnDestroy() {
		m_PopupAni = null;
	}
	
	public void Show_Popup()
	{
		SoundManager.GetInstance ().Play_SE (COMMON.eSE.eSE_ChangeScene_Out);

		transform.parent.gameObject.SetActive (true);
		m_PopupAni.SetTrigger ("_isShow");

		AndroidButton_Manager.GetInstance ().PushState (gameObject);
	}

	public void Hide_Popup()
	{
		if (name.Equals ("Popup_InAppBuyLoding_Object")) 
		{
			if (!_isAni) {
				_isAni = true;
				AndroidButton_Manager.GetInstance ().PopState ();
			}
		} 
		else 
		{
			// Other popups skip the pop while an object named Popup_InAppBuyLoding exists.
			if (GameObject.Find("Popup_InAppBuyLoding") == null && !_isAni) {
				_isAni = true;
				AndroidButton_Manager.GetInstance ().PopState ();
			}
		}
	}

	public void Pop_Hide_Popup()
	{
		SoundManager.GetInstance ().Play_SE (COMMON.eSE.eSE_Button);

		COMMON.Common.Shared.m_isPopupAni = true;

		m_PopupAni.SetTrigger ("_isHide");
	}

	public void Hide_Popup_End()
	{
		COMMON.Common.Shared.m_isPopupAni = false;

		transform.parent.gameObject.SetActive (false);

		_isAni = false;
	}
}

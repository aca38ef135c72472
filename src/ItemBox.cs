/*
 * Fires the Animator trigger _isOn half a second after Start; OnDestroy cancels a pending call.
 */
using UnityEngine;

public class ItemBox : MonoBehaviour {

	Animator m_Animator;

	void OnDestroy() {
		CancelInvoke ();
		m_Animator = null;
	}

	void Start () {
		m_Animator = GetComponent<Animator>();
		Invoke ("ShowBox", 0.5f);
	}

	void ShowBox() {
		m_Animator.SetTrigger ("_isOn");
	}

}

/*
 * Sets up the hint shop panel: if the saved HintCount is "infinite", it swaps the buy buttons for
 * the infinite icon. It fills the title and body from LanguageManager and sets effect offsets for
 * Korean or English; other languages keep their defaults.
 */
using UnityEngine;

public class UI_Shop_Hint : MonoBehaviour {

	public UILabel m_Title;
	public UILabel m_Text;

	public GameObject m_Buttons;
	public GameObject m_IconInfinite;

	private LanguageManager m_LanguageManager;
	private DataManager m_DataManager;
	
	void OnDestroy(){
		m_Title = null;
		m_Text = null;
		
		m_Buttons = null;
		m_IconInfinite = null;
		m_LanguageManager = null;
		m_DataManager = null;
	}

	// Use this for initialization
	void Start () {
		m_DataManager = DataManager.Shard;
		string _hint_count = m_DataManager.Load_Data("HintCount");
		if(_hint_count != null){
			if(_hint_count.Equals("infinite")){
				m_Buttons.SetActive(false);
				m_IconInfinite.SetActive(true);
			}
		}

		m_LanguageManager = LanguageManager.GetInstance();

		m_Title.text = m_LanguageManager.GetWord("#Title_Hint");
		m_Text.text = m_LanguageManager.GetWord("#Text_Hint");

		if(m_LanguageManager.GetLanguage() == SystemLanguage.Korean){
			m_Title.effectDistance = new Vector2(-1f,1);
			m_Text.effectDistance = new Vector2(-7f,7);
		}else if(m_LanguageManager.GetLanguage() == SystemLanguage.English){
			m_Title.effectDistance = new Vector2(-2f,2);
			m_Text.effectDistance = new Vector2(-2f,2);
		}
	}
	
	/// <summary>
	/// Does the same swap as Start right after an infinite purchase, without reading the saved
	/// count again.
	/// </summary>
	public void Buy_Infinite(){
		m_Buttons.SetActive(false);
		m_IconInfinite.SetActive(true);
	}
}

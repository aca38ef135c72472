using UnityEngine;

/// <summary>
/// Magnet shop page. When magnets are unlimited, the buy buttons are replaced by the infinite icon,
/// both on start and when unlimited magnets are bought through Buy_Infinite.
/// </summary>
public class UI_Shop_Magnetic : MonoBehaviour {

	public GameObject m_Buttons;
	public GameObject m_IconInfinite;

	private DataManager m_DataManager;

	void OnDestroy(){
		m_Buttons = null;
		m_IconInfinite = null;
		m_DataManager = null;
	}

	// Use this for initialization
	void Start () {
		m_DataManager = DataManager.Shard;
		string _magnetic_count = m_DataManager.Load_Data("MagneticCount");
		if(_magnetic_count != null){
			if(_magnetic_count.Equals("infinite")){
				m_Buttons.SetActive(false);
				m_IconInfinite.SetActive(true);
			}
		}
	}

	public void Buy_Infinite(){
		m_Buttons.SetActive(false);
		m_IconInfinite.SetActive(true);
	}
}

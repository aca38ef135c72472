/*
 * Hides this button at start when any NoAds value is saved, or when HintCount or MagneticCount is
 * saved as "infinite"; otherwise it stays as placed.
 */
using UnityEngine;

public class UI_Button_NoAds : UI_Button_Base 
{
	// Use this for initialization
	void Start () 
	{
		string _string = DataManager.Shard.Load_Data ("NoAds");
		if (_string != null) {
			gameObject.SetActive (false);
		} else {
			_string = DataManager.Shard.Load_Data ("HintCount");
			if (_string != null) {
				if(_string.Equals("infinite"))
				{
					gameObject.SetActive(false);
					return;
				}
			}
			
			_string = DataManager.Shard.Load_Data ("MagneticCount");
			if (_string != null) {
				if(_string.Equals("infinite"))
				{
					gameObject.SetActive(false);
					return;
				}
			}
		}
	}
}

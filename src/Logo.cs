/*
 * Caps the frame rate at 60, then loads the title scene after two seconds.
 */
using UnityEngine;

public class Logo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
		Invoke( "NextScene", 2.0f );
	}

	void NextScene()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene( "Scene_Title" );
	}
}

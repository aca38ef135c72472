/*
 * Button whose click loads the scene named Scene_Title.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Button_Back : UI_Button_Base {

    private void OnClick()
    {
        //change scene
        SceneManager.LoadScene("Scene_Title");
    }
}

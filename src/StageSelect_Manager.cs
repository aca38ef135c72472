/*
 * Registers the stage-select scene with AndroidButton_Manager at start and offers button handlers
 * that change to the title or mission select scene.
 */
using UnityEngine;

public class StageSelect_Manager : MonoBehaviour
{
    private void Start()
    {
        AndroidButton_Manager.GetInstance().SetSceneState(COMMON.eSceneType.eStageSelect);
    }

    public void Back()
    {
        UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eTitle);
    }

    public void Play()
    {
        UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eMissionSelect);
    }
}

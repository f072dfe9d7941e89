/*
 * When enabled, selects car 0, moves TutorialLevel from 0 to 1 if it is still 0, and loads
 * MainMenu.
 */
using UnityEngine;
using Highway_Racer.Scripts;
using UnityEngine.SceneManagement;

public class finalTutorial : MonoBehaviour {

    void OnEnable()
    {
        PlayerPrefsX.SetInt("SelectedPlayerCarIndex", 0);
        if(PlayerPrefsX.GetInt("TutorialLevel") == 0)
            PlayerPrefsX.SetInt("TutorialLevel", 1);
        SceneManager.LoadScene("MainMenu");
    }

}

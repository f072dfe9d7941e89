/*
 * Calls Paused on the HR_GamePlayHandler instance whenever Escape is pressed, which on Android is
 * also the back button.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            HR_GamePlayHandler.Instance.Paused();
        }
    }
}

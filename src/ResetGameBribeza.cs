/*
 * Wipes every saved PlayerPrefsX value, then reloads the loading scene from scratch.
 */
using Highway_Racer.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetGameBribeza : MonoBehaviour
{
    public void reset()
    {
        PlayerPrefsX.DeleteAll();
        SceneManager.LoadScene("RalmevanLoad");
    }
}

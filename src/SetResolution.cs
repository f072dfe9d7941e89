/*
 * Goes fullscreen at 720 pixels tall, with the width floored from the main camera's aspect (16:9
 * gives 1280).
 */
using UnityEngine;

public class SetResolution : MonoBehaviour
{
    private void Start()
    {
        Screen.SetResolution(Mathf.FloorToInt(Camera.main.aspect * 720), 720, true);
    }
}

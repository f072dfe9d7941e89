// Stand-in for the highway racing framework (HR_*): the options menu's camera switch, the car
// camera's mode counter, the player's run totals, the menu's current car and the pause toggle.
using UnityEngine;

public class HR_OptionsHandler : MonoBehaviour
{
    /// <summary>Switches the car camera in the scene (if any) to its other mode.</summary>
    public void ChangeCamera()
    {
        HR_CarCamera carCamera = Object.FindObjectOfType<HR_CarCamera>();
        if (carCamera != null)
            carCamera.ChangeCamera();
    }
}

public class HR_CarCamera : MonoBehaviour
{
    /// <summary>Current camera mode: 0 or 1.</summary>
    public int cameraSwitchCount;

    /// <summary>Goes to the other mode: 0 -> 1 -> 0.</summary>
    public void ChangeCamera()
    {
        cameraSwitchCount = cameraSwitchCount == 0 ? 1 : 0;
    }
}

/// <summary>Run totals; the racing framework fills them during a run, here the host sets them.</summary>
public class HR_PlayerHandler : MonoBehaviour
{
    public float distance;
    public float highSpeedTotal;
    public int nearMisses;
}

public class HR_MainMenuHandler : MonoBehaviour
{
    public GameObject currentCar;
}

public class HR_GamePlayHandler
{
    private static HR_GamePlayHandler _instance;

    /// <summary>Created on first access.</summary>
    public static HR_GamePlayHandler Instance
    {
        get
        {
            if (_instance == null)
                _instance = new HR_GamePlayHandler();
            return _instance;
        }
    }

    /// <summary>Pauses (Time.timeScale 0), or resumes (Time.timeScale 1) when already paused.</summary>
    public void Paused()
    {
        Time.timeScale = Time.timeScale == 0f ? 1f : 0f;
    }
}

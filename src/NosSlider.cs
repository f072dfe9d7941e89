/*
 * Drives the NOS fill bar and the speed needle each frame from the RCC_CarControllerV3 on the same
 * object. It finds both indicators by name when enabled and skips any that are missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class NosSlider : MonoBehaviour
{
    public GameObject NosSystem;
    public GameObject SpeedSystem;
    void OnEnable()
    {
        NosSystem = GameObject.Find("NosIndicator");
        SpeedSystem = GameObject.Find("SpeedIndicator");

    }
    void Update()
    {
        if (NosSystem)
            NosSystem.GetComponent<Image>().fillAmount=(GetComponent<RCC_CarControllerV3>().NoS - ((100 - GetComponent<RCC_CarControllerV3>().NoS)/19)) / 100;
        if (SpeedSystem)
        {
            Vector3 speed = SpeedSystem.transform.rotation.eulerAngles;
            // A speed of 0 puts the needle at 45°, 60 at 0° and 120 at -45°: each unit of speed
            // turns it 0.75° clockwise.
            speed.z = (GetComponent<RCC_CarControllerV3>().speed *(-0.75f))+45;
                SpeedSystem.transform.rotation = Quaternion.Euler(speed);
        }
    }

}

// Stand-in for the car physics package (RCC): only the car controller's input/readout fields and
// the UI button's pressed flag that the scripts read and write. Nothing drives the car here.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float gasInput;
    public float steerInput;
    public float brakeInput;
    public float NoS;
    public float speed;
}

public class RCC_UIController : MonoBehaviour
{
    public bool pressing;
}

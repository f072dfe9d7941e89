/*
 * Shows a smoothed frame rate. Each frame moves deltaTime 10% toward the latest frame time and
 * displays its reciprocal rounded up. The object survives scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour {
    public Text fpsText;
    public float deltaTime;


    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void SetReso1()
    {
        Screen.SetResolution(1280, 720, true);
    }

    public void SetReso2()
    {
        Screen.SetResolution(1920, 1080, true);
    }



    void Update()
    {
        


        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        float fps = 1.0f / deltaTime;      
        fpsText.text = Mathf.Ceil(fps).ToString("F2");
    }
}

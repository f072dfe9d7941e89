/*
 * Counts down from TimerCounter seconds each time the object is enabled, showing the time left,
 * and deactivates itself once under 0.4 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerCountDown : MonoBehaviour
{
    public Text TimeLeftText;
    private float TimeLeft;
    public float TimerCounter;
    private void OnEnable()
    {
        TimeLeft = TimerCounter;
    }

    // Update is called once per frame
    void Update()
    {
        TimeLeft -= Time.deltaTime;
        // N0 rounds rather than floors, so 2.6 s left shows 3.
        TimeLeftText.text = TimeLeft.ToString("N0");
        if (TimeLeft < 0.4f)
        {
            gameObject.SetActive(false);
        }
    }
}

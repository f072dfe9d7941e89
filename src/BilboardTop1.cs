/*
 * Fills a billboard with stored top-player names for the current and previous week, and destroys
 * it after TurnOffTime seconds when TurnOff is set. MoveTimer counts _timeSpan down one second per
 * call, writes it to TimeCounter, and cancels its own repeating Invoke once every component
 * reaches zero.
 */
using Highway_Racer.Scripts;
using System;
using UnityEngine;
using UnityEngine.UI;

public class BilboardTop1 : MonoBehaviour
{
    [Header("Current Week Winners")]
    public Text Current1;
    public Text Current2;
    public Text Current3;

    [Header("Last Week Winners")]
    public Text Last1;
    public Text Last2;
    public Text Last3;

    [Header("Time Counter")]
    public Text TimeCounter;

    [Header("Off Offer")]
    public bool TurnOff;
    public float TurnOffTime;

    private TimeSpan _timeSpan;

    // Use this for initialization
    void Start()
    {
        Last1.text = PlayerPrefsX.GetString("TopPlayerLast1");
        Last2.text = PlayerPrefsX.GetString("TopPlayerLast2");
        Last3.text = PlayerPrefsX.GetString("TopPlayerLast3");

        Current1.text = PlayerPrefsX.GetString("TopPlayerCurrent1");
        Current2.text = PlayerPrefsX.GetString("TopPlayerCurrent2");
        Current3.text = PlayerPrefsX.GetString("TopPlayerCurrent3");

        Check();

        if (TurnOff == true)
        {
            Invoke("TurnOffBillBoard", TurnOffTime);
        }
    }

    private void TurnOffBillBoard()
    {
        // Destroys the whole GameObject, so the billboard's children go with it.
        Destroy(gameObject);
    }

    void Check()
    {
    }

    void MoveTimer()
    {
        _timeSpan = _timeSpan.Add(new TimeSpan(0, 0, -1));

        // When all four components reach zero, the repeating Invoke of MoveTimer is cancelled;
        // e.g. 0 days 0:00:01 ticks to zero, shows "0 , 0 : 0 : 0" and stops.
        if (_timeSpan.Days == 0 && _timeSpan.Hours == 0 && _timeSpan.Minutes == 0 && _timeSpan.Seconds == 0)
        {
            TimeCounter.text = _timeSpan.Days + " , " + _timeSpan.Hours + " : " + _timeSpan.Minutes + " : " + _timeSpan.Seconds;
            CancelInvoke("MoveTimer");
        }
        else
        {
            // No zero padding: 1 day 2 h 3 min 4 s shows as "1 , 2 : 3 : 4".
            TimeCounter.text = _timeSpan.Days + " , " + _timeSpan.Hours + " : " + _timeSpan.Minutes + " : " + _timeSpan.Seconds;
        }
    }
}

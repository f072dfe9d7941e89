/*
 * Sends each of three reward clicks to the ProfileDrivingRate component on the DrivingRatePanel
 * object, then hides this button until it is enabled again.
 */
using UnityEngine;

public class RewardButton : MonoBehaviour
{
    public GameObject DrivingRate;

    private void OnEnable()
    {
        // The lookup runs 0.2 s after enabling, and GameObject.Find only returns active objects. A
        // Reward click before then uses whatever DrivingRate already held.
        Invoke(nameof(Finding),0.2f);
    }

    private void Finding()
    {
        DrivingRate = GameObject.Find("DrivingRatePanel");
    }

    public void Reward04(){
        DrivingRate.GetComponent<ProfileDrivingRate>().RewardBtn04();
        gameObject.SetActive(false);
    }
    public void Reward05(){
        DrivingRate.GetComponent<ProfileDrivingRate>().RewardBtn05();
        gameObject.SetActive(false);
    }
    public void Reward06(){
        DrivingRate.GetComponent<ProfileDrivingRate>().RewardBtn06();
        gameObject.SetActive(false);
    }
}

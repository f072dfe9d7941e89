/*
 * Locks a night-scene entry until the stored XP reaches RateXps[UnlockRate] from
 * ProfileDrivingRate, showing the matching title and XP figure. The check runs on each enable, so
 * a lock can lift the next time the panel opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class NightSceneManager : MonoBehaviour
{
    public GameObject DrivingRate;
    public GameObject LockPanel;
    public GameObject ButtonBtn;
    public int UnlockRate;
    public Text Unlocktitle;
    public Text UnlockXp;

    void OnEnable()
    {
        LockPanel.SetActive(true);
        Unlocktitle.text = DrivingRate.GetComponent<ProfileDrivingRate>().RateTitles[UnlockRate];
        // "N0" formats with group separators and no decimals, so 15000 becomes "15,000" under an
        // English culture.
        UnlockXp.text = DrivingRate.GetComponent<ProfileDrivingRate>().RateXps[UnlockRate].ToString("N0");

        // ButtonBtn is optional; when it is unassigned, only the lock panel changes.
        if (ButtonBtn)
            ButtonBtn.GetComponent<Button>().enabled = false;
        
        // The comparison is >=, so XP exactly equal to the threshold unlocks.
        if (Highway_Racer.Scripts.PlayerPrefsX.GetInt("XP") >= DrivingRate.GetComponent<ProfileDrivingRate>().RateXps[UnlockRate])
        {
            LockPanel.SetActive(false);
            if (ButtonBtn)
                ButtonBtn.GetComponent<Button>().enabled = true;

        }
    }
    
}

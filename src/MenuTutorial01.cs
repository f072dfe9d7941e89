/*
 * Steps the main-menu tutorial through the Level overlays. Start waits 0.2 s, then A0Start either
 * begins with the daily reward steps, when DailyCanvas is active, or jumps straight to
 * A2CloseReward. Each later step shows ParisaTuts[n] and Level[n] and hides the previous overlay,
 * up to A9GoRace, which loads the "HighwaySunny" scene. Level needs at least 9 entries and
 * ParisaTuts at least 8.
 */
using UnityEngine;
using Highway_Racer.Scripts;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class MenuTutorial01 : MonoBehaviour
{
    [Header("UI Objects")] public GameObject[] Level;
    public GameObject HelpArrow;
    public GameObject BackGround;
    public GameObject DailyCanvas;

    [Header("Parisa")] public string[] ParisaTuts;
    public GameObject ParisaTalk;

    public GameObject ParisaBackText;
    public Text text;
    // Start is called before the first frame update

    void Start()
    {
        // A0Start reads DailyCanvas 0.2 s after Start, so it sees the daily canvas state at that
        // moment rather than at Start.
        Invoke("A0Start", .2f);
    }

    #region

    void A0Start()
    {
        if (DailyCanvas.activeInHierarchy)
        {
            ParisaTalk.SetActive(true);
            text.text = ParisaTuts[0];
            BackGround.SetActive(false);
            Level[0].SetActive(true);
        }
        else
        {
            // When no daily reward is showing, the claim step is skipped.
            A2CloseReward();
        }
    }

    public void A1ClaimReward()
    {
        text.text = ParisaTuts[1];
        Level[0].SetActive(false);
        Level[1].SetActive(true);
    }

    public void A2CloseReward()
    {
        Level[1].SetActive(false);
        ParisaTalk.SetActive(false);
        BackGround.SetActive(true);
        // The background shows for 3 seconds before the car selection step.
        Invoke("SelectCar", 3);
    }

    public void SelectCar()
    {
        ParisaTalk.SetActive(true);
        text.text = ParisaTuts[2];
        Level[2].SetActive(true);
    }

    public void A3UpgradeCar()
    {
        text.text = ParisaTuts[3];
        // Moves ParisaBackText 250 units down relative to its current position, so calling this
        // twice moves it 500.
        ParisaBackText.transform.position=new Vector2(ParisaBackText.transform.position.x, ParisaBackText.transform.position.y-250);
        
        Level[3].SetActive(true);
        Level[2].SetActive(false);
    }

    public void A4UpgradeEngine()
    {
        text.text = ParisaTuts[4];
        Level[4].SetActive(true);
        Level[3].SetActive(false);
    }
    public void A5UpgradeHandle()
    {
        text.text = ParisaTuts[5];
        Level[5].SetActive(true);
        Level[4].SetActive(false);
    }
    public void A6UpgradeBrake()
    {
        text.text = ParisaTuts[6];
        Level[6].SetActive(true);
        Level[5].SetActive(false);
    }
    public void A7NosOn()
    {
        text.text = ParisaTuts[7];
        Level[7].SetActive(true);
        Level[6].SetActive(false);
    }

    /// <summary>
    /// Hides the guide but leaves Level[8] visible. A9GoRace then leaves the menu.
    /// </summary>
    public void A8GoRace()
    {
        ParisaTalk.SetActive(false);
        Level[8].SetActive(true);
        Level[7].SetActive(false);
    }
    public void A9GoRace()
    {
        SceneManager.LoadScene("HighwaySunny");
    }

    #endregion
}

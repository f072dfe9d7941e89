/*
 * Runs the tutorial step for the chance wheel, only when "TutorialLevel" is 2. For any other
 * value, Start just hides the guide panels. A1SpinBtn hides the guide so the wheel can be spun.
 * A2CloseReward shows the second line and blocks the wheel button for 4 seconds.
 * A3ParisaLeaderBoard then re-enables it and hands off to A4ParisaOff, which sets "TutorialLevel"
 * to 3.
 */
using UnityEngine;
using Highway_Racer.Scripts;
using UnityEngine.UI;

public class MenuTutorial02_03 : MonoBehaviour
{
    #region

    [Header("UI Objects")] public GameObject[] Level;
    public GameObject ParisaBackText1;
    public GameObject ParisaBackText2;
    public GameObject ParisaTalk;
    public GameObject ButtonWheel;
    public GameObject WheelYellowArrow;
    public Text text1;
    public Text text2;
    public Text text3;

    [Header("Parisa")] public string[] ParisaTuts;

    #endregion

    #region

    void Start()
    {
        ParisaTalk.SetActive(false);
        ParisaBackText2.SetActive(false);
        // Level[6] is hidden on every start, whatever the tutorial level.
        Level[6].SetActive(false);
        if (PlayerPrefsX.GetInt("TutorialLevel") == 2)
        {
            // Opens the wheel through the ChanceRewardSystem on Level[2] before the first guide
            // line appears.
            Level[2].GetComponent<ChanceRewardSystem>().OpenWheel();
            Level[0].SetActive(true);
            ParisaTalk.SetActive(true);
            WheelYellowArrow.SetActive(false);
            text1.text = ParisaTuts[0];
        }
    }

    public void A1SpinBtn()
    {
        Level[0].SetActive(false);
        ParisaTalk.SetActive(false);
        WheelYellowArrow.SetActive(true);
    }


    public void A2CloseReward()
    {
        Level[1].SetActive(true);
        ParisaBackText2.SetActive(true);
        ParisaBackText1.SetActive(false);
        ParisaTalk.SetActive(true);
        text2.text = ParisaTuts[1];
        // The wheel button stays disabled for the 4-second message and is re-enabled in
        // A3ParisaLeaderBoard.
        ButtonWheel.GetComponent<Button>().enabled = false;
        Invoke("A3ParisaLeaderBoard", 4);
    }

    public void A3ParisaLeaderBoard()
    {
        ButtonWheel.GetComponent<Button>().enabled = true;
        Level[1].SetActive(false);
        Level[0].SetActive(false);
        Level[7].SetActive(false);
        ParisaBackText2.SetActive(false);
        A4ParisaOff();
    }
    public void A4ParisaOff()
    {
        Level[5].SetActive(false);
        Level[6].SetActive(false);
        ParisaTalk.SetActive(false);
        // Writing 3 means the check for 2 in Start no longer matches, so this step never repeats.
        PlayerPrefsX.SetInt("TutorialLevel", 3);
    }

    #endregion
}

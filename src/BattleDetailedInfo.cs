/*
 * Fills a battle detail view with fixed placeholder names, scores, tries, a pot amount and two car
 * icons each time the object is enabled, and shows the opponent profile panel when its button
 * method is called.
 */
using UnityEngine;
using UnityEngine.UI;
using Highway_Racer.Scripts;

public class BattleDetailedInfo : MonoBehaviour
{
    public GameObject OpponentProfilePanel;

    [Header("Texts")]
    public Text YourName;
    public Text OpponentName;
    public Text YourScore;
    public Text OpponentScore;
    public Text YourTries;
    public Text OpponentTries;
    public Text PotDiamond;

    [Header("Car Icon")]
    public Sprite[] CarIcon;
    public Image YourCar;
    public Image OpponentCar;
    void OnEnable()
    {
        YourName.text = "PlayerOne";
        OpponentName.text = "PlayerTwo";
        YourScore.text = "123";
        OpponentScore.text = "456";
        YourTries.text = "15";
        OpponentTries.text = "8";
        PotDiamond.text = "6500";
        var yourCarIcon = 0;
        var opponentCarIcon = 12;
        // CarIcon needs at least 13 sprites, because index 12 is read for the opponent and a
        // shorter array throws IndexOutOfRangeException on enable.
        YourCar.sprite = CarIcon[yourCarIcon];
        OpponentCar.sprite = CarIcon[opponentCarIcon];
    }
    public void OpenOppProfileBtn()
    {
        OpponentProfilePanel.SetActive(true);
    }
}

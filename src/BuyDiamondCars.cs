/*
 * Each frame, decides which purchase controls to show for the car selected in the main menu, keyed
 * on the instantiated object's name. It also sets price labels and whether buttons respond. The
 * button handlers read the currentCar that Update last stored and adjust PlayerPrefsX counters.
 * Diamond purchases subtract a price from "Diamond" and add one to "Currency", while premium
 * claims only add one to "Currency". Affordability is enforced in Update, which disables a
 * button's Button component when the checks fail, not in the handlers.
 */
using Highway_Racer.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class BuyDiamondCars : MonoBehaviour
{

    /// <summary>
    /// When true, Update leaves currentCar alone, so the object assigned in the inspector is used
    /// instead of the menu's selection.
    /// </summary>
    public bool testMode;

    public GameObject currentCar;

    public GameObject HR_MainMenu;

    public GameObject BuyButtonCurrency;
    public Text CurrencyText;

    public GameObject BuyButtonDiamond;
    public GameObject LockButtonDailyReward;
    public GameObject BuyButtonDailyReward;
    public GameObject BuyPremiumCar;
    public GameObject GetPremiumCar;
    public GameObject ErrorMyket;
    public GameObject Bobardo;

    [Header("LockCars")]
    public GameObject DrivingRatePanel;
    public GameObject LockCar;
    public Text UnLockRate;
    public Text UnLockXp;

    public Text PremiumCarPrice;

    public int Car01Price;
    public int Car03Price;
    public int Car04Price; // Divo

    public int PremiumCar01Price;
    public int PremiumCar02Price;
    public int PremiumCar03Price;

    public GameObject PremiumCar04Divo;

    public GameObject OptionPanelBtn;
    public GameObject OptionPanelRunner; // BMW And Pluemouth
    public GameObject OptionPanelDivo;

    public Text CarPriceText;

    public Text CarDailyRewardPriceText;
    public string CarArwardText;

    // Update is called once per frame
    void Update()
    {
        // Instantiated prefabs carry the "(Clone)" suffix, which is why every name test below
        // includes it.
        if (!testMode)
            currentCar = HR_MainMenu.GetComponent<HR_MainMenuHandler>().currentCar.gameObject;

        // Controls are configured only while BuyButtonCurrency is active in the hierarchy;
        // otherwise the final else switches them all off every frame.
        if (BuyButtonCurrency.activeInHierarchy)
        {
            // Diamond-priced car: the daily-reward, lock, premium and option controls are hidden,
            // leaving BuyButtonDiamond.
            if (currentCar.gameObject.name == "Megan(Clone)")
            {
                BuyButtonDiamond.SetActive(true);
                LockButtonDailyReward.SetActive(false);

                LockCar.SetActive(false);
                LockButtonDailyReward.SetActive(false);
                BuyButtonDailyReward.SetActive(false);
                BuyPremiumCar.SetActive(false);
                GetPremiumCar.SetActive(false);
                OptionPanelBtn.SetActive(false);

                // N0 gives group separators and no decimals, e.g. 12000 shows as 12,000 under an
                // English culture.
                CarPriceText.text = Car01Price.ToString("N0");
                // Needs a stored Currency of at least 1 and enough Diamond. With Car01Price 500
                // and Diamond 499, the button stays visible but its Button component is disabled,
                // so clicks do nothing.
                if (PlayerPrefsX.GetInt("Currency") >= 1 && PlayerPrefsX.GetInt("Diamond") >= Car01Price)
                {
                    BuyButtonDiamond.GetComponent<Button>().enabled = true;
                }
                else
                {
                    BuyButtonDiamond.GetComponent<Button>().enabled = false;
                }
            }
            else if (currentCar.gameObject.name == "Thunder(Clone)")
            {
                // Daily-reward car: the diamond, lock and premium controls are hidden, and the
                // test below chooses between the lock and claim buttons.
                LockButtonDailyReward.SetActive(true);
                BuyButtonDiamond.SetActive(false);
                LockCar.SetActive(false);
                BuyPremiumCar.SetActive(false);
                GetPremiumCar.SetActive(false);
                OptionPanelBtn.SetActive(false);

                CarDailyRewardPriceText.text = CarArwardText;
                // Claimable only when Currency is at least 1 and CarAward is exactly 1; otherwise
                // the lock button shows.
                if (PlayerPrefsX.GetInt("Currency") >= 1 && PlayerPrefsX.GetInt("CarAward") == 1)
                {
                    LockButtonDailyReward.SetActive(false);
                    BuyButtonDailyReward.SetActive(true);
                }
                else
                {
                    LockButtonDailyReward.SetActive(true);
                    BuyButtonDailyReward.SetActive(false);
                }
            }
            else if (currentCar.gameObject.name == "Lagoon(Clone)")
            {
                BuyButtonDiamond.SetActive(true);
                LockButtonDailyReward.SetActive(false);
                BuyButtonDailyReward.SetActive(false);

                LockCar.SetActive(false);
                BuyPremiumCar.SetActive(false);
                GetPremiumCar.SetActive(false);
                OptionPanelBtn.SetActive(false);

                CarPriceText.text = Car03Price.ToString("N0");
                if (PlayerPrefsX.GetInt("Currency") >= 1 && PlayerPrefsX.GetInt("Diamond") >= Car03Price)
                {
                    BuyButtonDiamond.GetComponent<Button>().enabled = true;
                }
                else
                {
                    BuyButtonDiamond.GetComponent<Button>().enabled = false;
                }
            }
            else if (currentCar.gameObject.name == "PlymouthRoadRunner(Clone)")
            {
                BuyButtonDiamond.SetActive(false);
                LockButtonDailyReward.SetActive(false);
                BuyButtonDailyReward.SetActive(false);

                LockCar.SetActive(false);
                BuyPremiumCar.SetActive(false);
                if (PlayerPrefsX.GetInt("PremiumCar01") == 1)
                {
                    OptionPanelBtn.SetActive(false);
                    OptionPanelRunner.SetActive(false);
                    GetPremiumCar.SetActive(true);

                }
                else
                {
                    OptionPanelBtn.SetActive(true);
                    GetPremiumCar.SetActive(false);

                }

                // After the premium state is set, this branch also sets up the diamond purchase at
                // Car01Price with the same Currency and Diamond test as the first car.
                PremiumCarPrice.text = PremiumCar01Price.ToString("N0");
                BuyButtonDiamond.SetActive(true);
                LockButtonDailyReward.SetActive(false);
                BuyButtonDailyReward.SetActive(false);

                LockCar.SetActive(false);
                BuyPremiumCar.SetActive(false);
                OptionPanelBtn.SetActive(false);

                CarPriceText.text = Car01Price.ToString("N0");
                if (PlayerPrefsX.GetInt("Currency") >= 1 && PlayerPrefsX.GetInt("Diamond") >= Car01Price)
                {
                    BuyButtonDiamond.GetComponent<Button>().enabled = true;
                }
                else
                {
                    BuyButtonDiamond.GetComponent<Button>().enabled = false;
                }
            }
            else if (currentCar.gameObject.name == "Lamborghini(Clone)")
            {
                BuyButtonDiamond.SetActive(false);
                LockButtonDailyReward.SetActive(false);
                BuyButtonDailyReward.SetActive(false);
                LockCar.SetActive(false);
                OptionPanelBtn.SetActive(false);
                // PremiumCar03 equal to 1 marks the car as owned, so the get button replaces the
                // buy button.
                if (PlayerPrefsX.GetInt("PremiumCar03") == 1)
                {
                    BuyPremiumCar.SetActive(false);
                    GetPremiumCar.SetActive(true);

                }
                else
                {
                    BuyPremiumCar.SetActive(true);
                    GetPremiumCar.SetActive(false);
                }

                PremiumCarPrice.text = PremiumCar03Price.ToString("N0");
            }
            else if (currentCar.gameObject.name == "Divo(Clone)")
            {
                BuyButtonDiamond.SetActive(true);
                LockButtonDailyReward.SetActive(false);
                BuyButtonDailyReward.SetActive(false);

                LockCar.SetActive(false);
                BuyPremiumCar.SetActive(false);
                GetPremiumCar.SetActive(false);
                OptionPanelBtn.SetActive(false);

                CarPriceText.text = Car04Price.ToString("N0");
                if (PlayerPrefsX.GetInt("Currency") >= 1 && PlayerPrefsX.GetInt("Diamond") >= Car04Price)
                {
                    BuyButtonDiamond.GetComponent<Button>().enabled = true;
                }
                else
                {
                    BuyButtonDiamond.GetComponent<Button>().enabled = false;
                }
            }
            else if (CurrencyText.text == "70,000")
            {
                BuyButtonDiamond.SetActive(false);
                LockButtonDailyReward.SetActive(false);
                BuyButtonDailyReward.SetActive(false);
                BuyPremiumCar.SetActive(false);
                GetPremiumCar.SetActive(false);
                OptionPanelBtn.SetActive(false);

                // Compares stored XP with the threshold at index 3 of ProfileDrivingRate.RateXps.
                // Below it, the lock shows that entry's title and XP value.
                if (PlayerPrefsX.GetInt("XP") >= DrivingRatePanel.GetComponent<ProfileDrivingRate>().RateXps[3])
                {
                    LockCar.SetActive(false);
                }
                else
                {
                    LockCar.SetActive(true);
                    UnLockRate.text = DrivingRatePanel.GetComponent<ProfileDrivingRate>().RateTitles[3];
                    UnLockXp.text = DrivingRatePanel.GetComponent<ProfileDrivingRate>().RateXps[3].ToString("N0");
                }
            }
            else if (CurrencyText.text == "250,000")
            {
                BuyButtonDiamond.SetActive(false);
                LockButtonDailyReward.SetActive(false);
                BuyButtonDailyReward.SetActive(false);
                BuyPremiumCar.SetActive(false);
                GetPremiumCar.SetActive(false);
                OptionPanelBtn.SetActive(false);

                // Same unlock rule, using the threshold and title at index 12.
                if (PlayerPrefsX.GetInt("XP") >= DrivingRatePanel.GetComponent<ProfileDrivingRate>().RateXps[12])
                {
                    LockCar.SetActive(false);
                }
                else
                {
                    LockCar.SetActive(true);
                    UnLockRate.text = DrivingRatePanel.GetComponent<ProfileDrivingRate>().RateTitles[12];
                    UnLockXp.text = DrivingRatePanel.GetComponent<ProfileDrivingRate>().RateXps[12].ToString("N0");
                }
            }

            else
            {
                // Any other car gets no purchase controls.
                LockCar.SetActive(false);
                BuyButtonDiamond.SetActive(false);
                LockButtonDailyReward.SetActive(false);
                BuyButtonDailyReward.SetActive(false);
                BuyPremiumCar.SetActive(false);
                GetPremiumCar.SetActive(false);
                OptionPanelBtn.SetActive(false);
            }
        }
        else
        {
            LockCar.SetActive(false);
            BuyButtonDiamond.SetActive(false);
            LockButtonDailyReward.SetActive(false);
            BuyButtonDailyReward.SetActive(false);
            BuyPremiumCar.SetActive(false);
            GetPremiumCar.SetActive(false);
            OptionPanelBtn.SetActive(false);
        }
    }

    public void BuyDiamondCar()
    {
        // Balances are not checked here; for the diamond cars, the button only responds when
        // Update found Currency at least 1 and enough Diamond. The separate if tests can match at
        // most one name, since the object has one name.
        if (currentCar.gameObject.name == "Megan(Clone)")
        {
            // Example: Diamond 1200 and Car01Price 500 leave Diamond at 700, and Currency rises by
            // 1.
            PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") - Car01Price);
            PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 1);
        }

        // The daily-reward car costs nothing; only Currency is incremented.
        if (currentCar.gameObject.name == "Thunder(Clone)")
        {
            PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 1);
        }

        if (currentCar.gameObject.name == "Lagoon(Clone)")
        {
            PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") - Car03Price);
            PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 1);
        }

        if (currentCar.gameObject.name == "Divo(Clone)")
        {
            PlayerPrefsX.SetInt("Diamond", PlayerPrefsX.GetInt("Diamond") - Car04Price);
            PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 1);
            // Closes the Divo option panel once the purchase is recorded.
            OptionPanelDivo.SetActive(false);

        }
    }

    /// <summary>
    /// Each listed premium car name adds one to Currency without touching Diamond.
    /// </summary>
    public void GetPremiumCarBtn()
    {
        if (currentCar.gameObject.name == "PlymouthRoadRunner(Clone)")
        {
            PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 1);
        }
        if (currentCar.gameObject.name == "AstonMartin(Clone)")
        {
            PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 1);
        }
        if (currentCar.gameObject.name == "Lamborghini(Clone)")
        {
            PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 1);
        }


        if (currentCar.gameObject.name == "Divo(Clone)")
        {
            PlayerPrefsX.SetInt("Currency", PlayerPrefsX.GetInt("Currency") + 1);
        }
    }

    /// <summary>
    /// Opens the option panel that matches the current car. For Divo, the purchase button inside it
    /// is enabled by the same Currency and Car04Price test that Update uses for the diamond button.
    /// </summary>
    public void PremiumCarOptionPanelBtn()
    {
        if (currentCar.gameObject.name == "PlymouthRoadRunner(Clone)")
        {
            OptionPanelRunner.SetActive(true);

        }


        if (currentCar.gameObject.name == "Divo(Clone)")
        {
            OptionPanelDivo.SetActive(true);

            if (PlayerPrefsX.GetInt("Currency") >= 1 && PlayerPrefsX.GetInt("Diamond") >= Car04Price)
            {
                PremiumCar04Divo.GetComponent<Button>().enabled = true;
            }
            else
            {
                PremiumCar04Divo.GetComponent<Button>().enabled = false;
            }
        }
    }

    public void CloseOptionPanel()
    {
        // Both panels are hidden whichever one is open, so one close button serves either.
        OptionPanelRunner.SetActive(false);
        OptionPanelDivo.SetActive(false);
    }

    public void BuyPremiumCarBtn()
    {
    }




}

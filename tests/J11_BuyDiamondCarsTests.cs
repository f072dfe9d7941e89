/*
 * Tests BuyDiamondCars, which shows or hides buy, lock and option controls on each update based on
 * the name of the main menu's current car. Controls stores diamond and currency balances and adds
 * a HR_MainMenuHandler whose current car is a new GameObject with the given name. It also sets the
 * three diamond prices to 100, 200 and 300. Each check follows a 0.02 s step so the update has
 * seen the latest prefs or car name. Buyable treats a buy button as usable only when it is active
 * and its Button is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J11_BuyDiamondCarsTests : Scene
{
    private static BuyDiamondCars Controls(string car, int diamond, int currency = 1)
    {
        PlayerPrefs.SetInt("Diamond", diamond);
        PlayerPrefs.SetInt("Currency", currency);
        return Make<BuyDiamondCars>(b =>
        {
            b.HR_MainMenu.AddComponent<HR_MainMenuHandler>().currentCar = new GameObject(car);
            b.BuyButtonDiamond.AddComponent<Button>();
            b.PremiumCar04Divo.AddComponent<Button>();
            (b.Car01Price, b.Car03Price, b.Car04Price) = (100, 200, 300);
        });
    }

    private static bool Buyable(BuyDiamondCars b) => b.BuyButtonDiamond.activeSelf && b.BuyButtonDiamond.GetComponent<Button>().enabled;

    [Fact]
    public void J11_DiamondCar_ShownWhileAffordable_PurchaseDeducts()
    {
        BuyDiamondCars b = Controls("Megan(Clone)", 150);
        EngineLoop.Step(0.02f);
        Assert.True(Buyable(b));
        Assert.Equal("100", b.CarPriceText.text);
        b.BuyDiamondCar();
        EngineLoop.Step(0.02f);
        // Buying for 100 diamonds leaves 50 and raises Currency by one, from 1 to 2.
        Assert.Equal((50, 2), (Pref("Diamond"), Pref("Currency")));
        Assert.False(Buyable(b));
    }

    [Theory]
    [InlineData("Megan(Clone)", 100, 1, true)]
    [InlineData("Megan(Clone)", 99, 1, false)]
    [InlineData("Megan(Clone)", 100, 0, false)]
    [InlineData("Lagoon(Clone)", 199, 1, false)]
    [InlineData("Lagoon(Clone)", 200, 1, true)]
    [InlineData("Divo(Clone)", 299, 1, false)]
    [InlineData("Divo(Clone)", 300, 1, true)]
    [InlineData("PlymouthRoadRunner(Clone)", 99, 1, false)]
    [InlineData("PlymouthRoadRunner(Clone)", 100, 1, true)]
    public void DiamondButton_EnabledOnlyWithEnoughDiamonds(string car, int diamond, int currency, bool buyable)
    {
        BuyDiamondCars b = Controls(car, diamond, currency);
        EngineLoop.Step(0.02f);
        Assert.Equal(buyable, Buyable(b));
    }

    [Theory]
    [InlineData("70,000", 3)]
    [InlineData("250,000", 12)]
    public void ExperienceLock_ByDrivingRateTable(string price, int step)
    {
        BuyDiamondCars b = Controls("Other(Clone)", 0);
        b.CurrencyText.text = price;
        // The rate panel is inactive, yet its component values are still expected to be read.
        b.DrivingRatePanel.SetActive(false);
        ProfileDrivingRate rate = b.DrivingRatePanel.AddComponent<ProfileDrivingRate>();
        rate.RateXps = new int[13];
        rate.RateTitles = new string[13];
        rate.RateXps[step] = 5000;
        rate.RateTitles[step] = "Pro";
        PlayerPrefs.SetInt("XP", 4999);
        EngineLoop.Step(0.02f);
        Assert.Equal((true, "Pro", "5,000"), (b.LockCar.activeSelf, b.UnLockRate.text, b.UnLockXp.text));
        PlayerPrefs.SetInt("XP", 5000);
        EngineLoop.Step(0.02f);
        // At exactly 5000 XP the lock disappears, and for this car no diamond button shows.
        Assert.False(b.LockCar.activeSelf || b.BuyButtonDiamond.activeSelf);
    }

    [Fact]
    public void DailyRewardCar_UnlocksWithCarAward_AndCostsNoDiamonds()
    {
        BuyDiamondCars b = Controls("Thunder(Clone)", 500);
        EngineLoop.Step(0.02f);
        // This car stays locked until CarAward is 1, and then its daily-reward buy button shows.
        // Buying costs no diamonds but still raises Currency from 1 to 2.
        Assert.Equal((true, false), (b.LockButtonDailyReward.activeSelf, b.BuyButtonDailyReward.activeSelf));
        PlayerPrefs.SetInt("CarAward", 1);
        EngineLoop.Step(0.02f);
        Assert.Equal((false, true), (b.LockButtonDailyReward.activeSelf, b.BuyButtonDailyReward.activeSelf));
        b.BuyDiamondCar();
        Assert.Equal((500, 2), (Pref("Diamond"), Pref("Currency")));
    }

    [Fact]
    public void PremiumCars_BuyOrGetByFlag_DivoOptionChecksBalance()
    {
        BuyDiamondCars b = Controls("Lamborghini(Clone)", 299);
        EngineLoop.Step(0.02f);
        // With the premium flag at 0 the buy option shows. Once PremiumCar03 is 1, the get option
        // replaces it.
        Assert.Equal((true, false), (b.BuyPremiumCar.activeSelf, b.GetPremiumCar.activeSelf));
        PlayerPrefs.SetInt("PremiumCar03", 1);
        EngineLoop.Step(0.02f);
        Assert.Equal((false, true), (b.BuyPremiumCar.activeSelf, b.GetPremiumCar.activeSelf));
        b.HR_MainMenu.GetComponent<HR_MainMenuHandler>().currentCar.name = "Megan(Clone)";
        EngineLoop.Step(0.02f);
        // After the name change the next step shows that car's diamond button. It is then expected
        // only while BuyButtonCurrency is active.
        Assert.Equal((false, true), (b.GetPremiumCar.activeSelf, b.BuyButtonDiamond.activeSelf));
        b.BuyButtonCurrency.SetActive(false);
        EngineLoop.Step(0.02f);
        Assert.False(b.BuyButtonDiamond.activeSelf);
        b.HR_MainMenu.GetComponent<HR_MainMenuHandler>().currentCar.name = "Divo(Clone)";
        b.PremiumCarOptionPanelBtn();
        // With 299 diamonds, one short of the 300 Car04Price, the option panel's car button is
        // expected disabled.
        Assert.Equal((true, false), (b.OptionPanelDivo.activeSelf, b.PremiumCar04Divo.GetComponent<Button>().enabled));
        b.CloseOptionPanel();
        Assert.False(b.OptionPanelDivo.activeSelf);
    }
}

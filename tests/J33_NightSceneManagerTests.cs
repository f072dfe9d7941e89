/*
 * Tests for NightSceneManager. The XP pref is compared with the ProfileDrivingRate entry chosen by
 * UnlockRate. Below that entry's XP the lock panel shows and the button is disabled; at or above
 * it they open. The check runs again each time the object is enabled.
 */
using Highway_Racer.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J33_NightSceneManagerTests : Scene
{
    private static NightSceneManager Night(int xp, bool withButton = true)
    {
        // The XP value must be stored before Make enables the manager, which reads it.
        PlayerPrefsX.SetInt("XP", xp);
        GameObject rates = new GameObject("DrivingRate");
        // The rate object stays inactive, so only its title and XP arrays are used.
        rates.SetActive(false);
        ProfileDrivingRate rate = rates.AddComponent<ProfileDrivingRate>();
        rate.RateTitles = new[] { "Rookie", "Driver", "Pro" };
        rate.RateXps = new[] { 0, 1000, 3000 };
        return Make<NightSceneManager>(n =>
        {
            n.DrivingRate = rates;
            // Index 1 selects "Driver", which needs 1000 XP.
            n.UnlockRate = 1;
            n.ButtonBtn = withButton ? new GameObject("Go").AddComponent<Button>().gameObject : null;
        });
    }

    [Fact]
    public void J33_NightMode_LockedBelowStep_ShowsTitleAndXp()
    {
        NightSceneManager night = Night(999);
        Assert.True(night.LockPanel.activeSelf);
        Assert.False(night.ButtonBtn.GetComponent<Button>().enabled);
        // The XP text uses a comma thousands separator, as the invariant culture set by Scene
        // does.
        Assert.Equal(("Driver", "1,000"), (night.Unlocktitle.text, night.UnlockXp.text));
    }

    [Fact]
    public void J33_OpensAtStep_AndLocksAgainOnEnableWhenXpFalls()
    {
        NightSceneManager night = Night(1000);
        Assert.False(night.LockPanel.activeSelf);
        Assert.True(night.ButtonBtn.GetComponent<Button>().enabled);
        PlayerPrefsX.SetInt("XP", 0);
        // Disabling and re-enabling the object re-runs the check with XP now 0.
        night.gameObject.SetActive(false);
        night.gameObject.SetActive(true);
        Assert.True(night.LockPanel.activeSelf);
        Assert.False(night.ButtonBtn.GetComponent<Button>().enabled);
    }

    [Fact]
    public void J33_WithoutButton_StillLocksAndOpens()
    {
        // A null button must not stop the lock panel from locking at 999 XP or opening at 3000.
        Assert.True(Night(999, false).LockPanel.activeSelf);
        Assert.False(Night(3000, false).LockPanel.activeSelf);
    }
}

/*
 * Checks a distance skill card against TotalDistance, with Max 5000 and a 50-diamond reward. Below
 * the goal it shows progress. At the goal it enables the claim, and after a claim it stays
 * finished when reopened.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J17_ProfileSkillPanelTests : Scene
{
    private static ProfileSkillPanel Skill(float distance)
    {
        PlayerPrefs.SetFloat("TotalDistance", distance);
        return Make<ProfileSkillPanel>(s =>
        {
            s.Distance = true;
            s.Max = 5000;
            s.rewardNumber = 50;
            s.info = new[] { "a", "b", "c", "d", "e" };
            s.RewardBtn.AddComponent<Image>();
            s.RewardBtn.AddComponent<Button>();
        });
    }

    [Fact]
    public void J17_GoalReached_ClaimPaysOnce_AndStaysClaimed()
    {
        ProfileSkillPanel s = Skill(5000f);
        Assert.Equal(("c", true, true), (s.InfoText.text, s.TikReward.activeSelf, s.RewardBtn.GetComponent<Button>().enabled));
        s.ClaimReward();
        // The claim pays 50 diamonds, records Skill25000 as 1, hides the button and shows the
        // finished tick.
        Assert.Equal((50, 1, false, true), (Pref("Diamond"), Pref("Skill25000"), s.RewardBtn.activeSelf, s.TikFinished.activeSelf));
        s.gameObject.SetActive(false);
        s.gameObject.SetActive(true);
        Assert.Equal((false, false, true, true), (s.RewardBtn.activeSelf, s.TikReward.activeSelf, s.TikFinished.activeSelf, s.BackGroundFinished.activeSelf));
    }

    [Fact]
    public void J17_BelowGoal_ShowsProgress_ButtonDisabled()
    {
        // 4999.4 is shown as 4999, one short of the goal, so the button stays disabled.
        ProfileSkillPanel s = Skill(4999.4f);
        Assert.Equal(("4999", true, false, false), (s.CurrentNumber.text, s.Slash.activeSelf, s.TikReward.activeSelf, s.RewardBtn.GetComponent<Button>().enabled));
        Assert.Equal((true, false), (s.BackGroundDefault.activeSelf, s.BackGroundRewarded.activeSelf));
    }

    [Fact]
    public void J17_ClaimOfAnotherSkillOrGoal_DoesNotFinishThisOne()
    {
        // Claims stored under other skill keys must not mark this card finished.
        PlayerPrefs.SetInt("Skill05000", 1);
        PlayerPrefs.SetInt("Skill21000", 1);
        ProfileSkillPanel s = Skill(6000f);
        Assert.Equal((true, false, true), (s.RewardBtn.activeSelf, s.TikFinished.activeSelf, s.BackGroundRewarded.activeSelf));
    }
}

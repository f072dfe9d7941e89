/*
 * Checks a stat row that adds sunny and night plays together. It lights one star for each level
 * reached and shows the next level as the slider goal.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J19_StatManagerSingleTests : Scene
{
    private static StatManagerSingle Stat(int sunny, int night)
    {
        PlayerPrefs.SetInt("TotalSunnyPlayed", sunny);
        PlayerPrefs.SetInt("TotalNightPlayed", night);
        return Make<StatManagerSingle>(s =>
        {
            s.TotalPlayed = s.TotalPlayedNight = true;
            s.Info = "played";
            s.StarOn = Color.black;
            // Levels 10, 50, 100 and 2000 belong to the four stars.
            s.StarLevels = new float[] { 10, 50, 100, 2000 };
            foreach (GameObject g in s.Star) g.AddComponent<Image>();
            s.StatSlider.AddComponent<Slider>();
            s.StatSlider.SetActive(false);
        });
    }

    private static int Lit(StatManagerSingle s) => s.Star.Count(g => g.GetComponent<Image>().color == Color.black);

    [Fact]
    public void J19_TotalPlayed_LightsStars_ShowsNextGoal()
    {
        // 20 + 30 = 50 plays reaches 10 and 50, so two stars light and the next goal is 100. The
        // slider, inactive before, is shown with 50 of 100.
        StatManagerSingle s = Stat(20, 30);
        Slider slider = s.StatSlider.GetComponent<Slider>();
        Assert.Equal(("played", "50", 2, "100"), (s.InfoText.text, s.CurrentStatText.text, Lit(s), s.NextStarLevel.text));
        Assert.Equal((100f, 50f, true), (slider.maxValue, slider.value, s.StatSlider.activeSelf));
    }

    /// <summary>
    /// With 9 plays no star lights. With 2000 plays all four light and the goal stays at the last
    /// level.
    /// </summary>
    [Theory]
    [InlineData(9, 0, "10", 10f)]
    [InlineData(2000, 4, "2,000", 2000f)]
    public void J19_StarsAgainstLevels_NoneOrAll(int played, int lit, string next, float max)
    {
        StatManagerSingle s = Stat(played, 0);
        Assert.Equal((lit, next, max), (Lit(s), s.NextStarLevel.text, s.StatSlider.GetComponent<Slider>().maxValue));
    }
}

/*
 * Tests for the race HUD scripts: NosSlider, TimerCountDown, FPSCounter and SetResolution. They
 * run fixed 0.03 s frames and check the NOS fill, needle angle, countdown text and hiding, FPS
 * text, screen resolution and survival across a scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class J36_RaceHudTests : Scene
{
    [Fact]
    public void J36_Hud_NosFillAndNeedleFollowCar_CountdownHides_FpsShown_ResolutionSet()
    {
        // These HUD objects are created before the scripts start.
        Image nos = new GameObject("NosIndicator").AddComponent<Image>();
        GameObject needle = new GameObject("SpeedIndicator");
        RCC_CarControllerV3 car = null;
        Make<NosSlider>(s => { car = s.gameObject.AddComponent<RCC_CarControllerV3>(); car.NoS = 62f; car.speed = 100f; });
        TimerCountDown timer = Make<TimerCountDown>(t => t.TimerCounter = 3f);
        FPSCounter fps = Make<FPSCounter>();
        GameObject cam = new GameObject("Cam") { tag = "MainCamera" };
        cam.AddComponent<Camera>().aspect = 4f / 3f;
        Make<SetResolution>();
        EngineLoop.Step(0.03f);
        // NOS 62 gives a fill of 0.6 to four decimals, so the fill is not simply NOS divided by
        // 100.
        Assert.Equal(0.6f, nos.fillAmount, 4);
        // The needle angles at speeds 0, 60 and 100 (45, 0 and 330 degrees) fit 45 minus 0.75
        // degrees per unit of speed.
        Assert.Equal(330f, needle.transform.eulerAngles.z, 2);
        // A 4:3 camera gives a resolution of 960 by 720.
        Assert.Equal((960, 720), (Screen.width, Screen.height));
        // After 34 frames of 0.03 s, about 1.02 s of a 3 s timer has passed, and the timer shows
        // "2".
        Frames(33);
        Assert.Equal("2", timer.TimeLeftText.text);
        // After 101 frames, about 3.03 s, the countdown object has hidden itself.
        Frames(67);
        Assert.False(timer.gameObject.activeSelf);
        Assert.Equal("34.00", fps.fpsText.text);
        fps.SetReso2();
        Assert.Equal((1920, 1080), (Screen.width, Screen.height));
        fps.SetReso1();
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
    }

    private static void Frames(int n)
    {
        for (int i = 0; i < n; i++) EngineLoop.Step(0.03f);
    }

    [Fact]
    public void J36_Needle_FollowsCarEachFrame_WithoutNosIndicator()
    {
        GameObject needle = new GameObject("SpeedIndicator");
        RCC_CarControllerV3 car = null;
        // No NOS image exists, so the needle must update without one.
        Make<NosSlider>(s => car = s.gameObject.AddComponent<RCC_CarControllerV3>());
        EngineLoop.Step();
        Assert.Equal(45f, needle.transform.eulerAngles.z, 2);
        car.speed = 60f;
        EngineLoop.Step();
        Assert.Equal(0f, needle.transform.eulerAngles.z, 2);
    }

    [Fact]
    public void J36_Countdown_HidesBelow04s_AndRestartsOnEnable()
    {
        TimerCountDown timer = Make<TimerCountDown>(t => t.TimerCounter = 1f);
        // With a 1 s timer, the object is still shown at 0.58 s and hidden by 0.62 s, when less
        // than 0.4 s is left.
        EngineLoop.Run(0.58f);
        Assert.True(timer.gameObject.activeSelf);
        EngineLoop.Run(0.04f);
        Assert.False(timer.gameObject.activeSelf);
        // Re-enabling the object restarts the count from 1.
        timer.gameObject.SetActive(true);
        EngineLoop.Step();
        Assert.True(timer.gameObject.activeSelf);
        Assert.Equal("1", timer.TimeLeftText.text);
    }

    [Fact]
    public void J36_FpsCounter_SurvivesSceneLoad()
    {
        FPSCounter fps = Make<FPSCounter>();
        EngineLoop.Step();
        SceneManager.LoadScene("HighwaySunny");
        EngineLoop.Step();
        Assert.Equal("HighwaySunny", SceneManager.GetActiveScene().name);
        Assert.True(fps.gameObject);
    }
}

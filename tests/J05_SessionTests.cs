/*
 * Checks that SessionController stores a session at launch under "CurrentSession". On
 * Application.Quit it must append that session, with an end time, to the JSON list under
 * "Sessions". Times are bounded by TimeController.CurrentTimeMillis readings taken before and
 * after, so no fixed clock is needed.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using Utils;
using Xunit;
using Session = Utils.SessionController.Session;

public class J05_SessionTests : Scene
{
    private static List<Session> Sessions() => JsonConvert.DeserializeObject<List<Session>>(PlayerPrefs.GetString("Sessions"));

    [Fact]
    public void J05_LaunchStoresSession_QuitAddsItToSessions()
    {
        long before = TimeController.CurrentTimeMillis();
        new GameObject("PlayerPrefsObj").AddComponent<PlayerPrefsController>();
        new GameObject("SessionsObj").AddComponent<SessionController>();
        Make<InitialLoad>(l => { l.Tip = new[] { "a" }; l.LoadTime = 1f; });
        EngineLoop.Run(2f);
        Session current = JsonConvert.DeserializeObject<Session>(PlayerPrefs.GetString("CurrentSession"));
        // A running session has StartGame 1 on the first launch and keeps EndTime 0 until quit.
        Assert.Equal((1, 0L), (current.StartGame, current.EndTime));
        Assert.InRange(current.StartTime, before, TimeController.CurrentTimeMillis());
        Application.Quit();
        Session saved = Assert.Single(Sessions());
        Assert.Equal((1, current.StartTime), (saved.StartGame, saved.StartTime));
        Assert.InRange(saved.EndTime, current.StartTime, TimeController.CurrentTimeMillis());
    }

    [Fact]
    public void Quit_AppendsToStoredSessions_WithCurrentLaunchCount()
    {
        // The session stored from an earlier launch must survive unchanged. The new session is
        // appended after it and carries the launch count 4 read from StartGame.
        PlayerPrefs.SetString("Sessions", "[{\"StartGame\":3,\"StartTime\":10,\"EndTime\":20}]");
        PlayerPrefs.SetInt("StartGame", 4);
        new GameObject("SessionsObj").AddComponent<SessionController>().StartController();
        Application.Quit();
        Assert.Equal(new[] { 3, 4 }, Sessions().ConvertAll(s => s.StartGame));
        Assert.Equal(20L, Sessions()[0].EndTime);
    }

    [Fact]
    public void QuitBeforeStart_AddsNothing()
    {
        new GameObject("SessionsObj").AddComponent<SessionController>();
        // StartController was never called here, so quitting writes neither key and both read back
        // as empty strings.
        Application.Quit();
        Assert.Equal(("", ""), (PlayerPrefs.GetString("Sessions"), PlayerPrefs.GetString("CurrentSession")));
    }
}

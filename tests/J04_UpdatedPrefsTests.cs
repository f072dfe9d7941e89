/*
 * Checks that preference writes made through PlayerPrefsX are gathered into a JSON record under
 * "updated_prefs", mapping each key to its value and PrefType. Record reads that string back with
 * Json.NET, which returns whole numbers as long; that is why expected values are written as 500L
 * or 1L. Controller creates the PlayerPrefsController and steps once before any write, so its
 * start-up has already run.
 */
using System;
using System.Collections.Generic;
using Highway_Racer.Scripts;
using Network.Model;
using Newtonsoft.Json;
using UnityEngine;
using Utils;
using Xunit;

public class J04_UpdatedPrefsTests : Scene
{
    private static Dictionary<string, Tuple<object, PrefType>> Record() =>
        JsonConvert.DeserializeObject<Dictionary<string, Tuple<object, PrefType>>>(PlayerPrefs.GetString("updated_prefs"));

    private static void Controller()
    {
        new GameObject("PlayerPrefsObj").AddComponent<PlayerPrefsController>();
        EngineLoop.Step();
    }

    [Fact]
    public void J04_LoadingScreenChanges_LandInRecord()
    {
        new GameObject("PlayerPrefsObj").AddComponent<PlayerPrefsController>();
        new GameObject("SessionsObj").AddComponent<SessionController>();
        Make<InitialLoad>(l => { l.Tip = new[] { "a" }; l.FirstCurrency = 500; l.LoadTime = 5f; });
        // Running 1.1 s lets the record be written. It must then hold the loading screen's
        // currency, a per-car key and the launch count.
        EngineLoop.Run(1.1f);
        Dictionary<string, Tuple<object, PrefType>> record = Record();
        Assert.Equal(Tuple.Create((object)500L, PrefType.Integer), record["Currency"]);
        Assert.Equal(Tuple.Create((object)1L, PrefType.Integer), record["Divo(Clone)NOS"]);
        Assert.Equal(1L, record["StartGame"].Item1);
    }

    [Fact]
    public void ExcludedKeys_NeverRecorded_OtherStringsTyped()
    {
        Controller();
        PlayerPrefsX.SetString("Sessions", "[]");
        PlayerPrefsX.SetInt("SelectedPlayerCarIndex", 3);
        PlayerPrefsX.SetInt("RepeatCounter", 2);
        PlayerPrefsX.SetString("user_title", "Ali");
        EngineLoop.Run(3f);
        // Sessions, SelectedPlayerCarIndex and RepeatCounter are written but must not appear in
        // the record. Only user_title does, typed as String.
        Assert.Equal(new[] { "user_title" }, Record().Keys);
        Assert.Equal(Tuple.Create((object)"Ali", PrefType.String), Record()["user_title"]);
    }

    [Fact]
    public void LaterValueWins_InOneTick_AcrossTicks_AndAfterTheTenSecondCheck()
    {
        Controller();
        PlayerPrefsX.SetInt("Currency", 1);
        PlayerPrefsX.SetInt("Currency", 2);
        // A bool is recorded as the integer 1 with PrefType.Integer, as the final assertion
        // checks.
        PlayerPrefsX.SetBool("Music", true);
        EngineLoop.Run(1.1f);
        Assert.Equal(2L, Record()["Currency"].Item1);
        // Eleven seconds passes the ten-second check named in the test, and a later write must
        // still replace the recorded value.
        EngineLoop.Run(11f);
        PlayerPrefsX.SetInt("Currency", 3);
        EngineLoop.Run(1.1f);
        Assert.Equal(3L, Record()["Currency"].Item1);
        Assert.Equal(Tuple.Create((object)1L, PrefType.Integer), Record()["Music"]);
    }
}

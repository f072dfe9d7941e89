// The host's part for the loading scene "RalmevanLoad": builds the objects the scene holds, steps the
// engine stand-in's loop until InitialLoad has switched scene, quits (preferences saved) and prints
// what came of it. A second run continues from the saved preferences.
using System;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utils;

public static class Program
{
    /// <summary>
    /// Makes a new GameObject with the given name and returns the single T it adds; the object
    /// itself is reached later through the component's gameObject.
    /// </summary>
    private static T Part<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    public static void Main()
    {
        // Set first, because the frame loop below stops as soon as the active scene has another
        // name.
        SceneManager.SetActiveScene("RalmevanLoad");
        new GameObject("PlayerPrefsObj").AddComponent<PlayerPrefsController>();
        // Both objects are active when the scripts are added, so their Awake runs at once;
        // SessionController's Awake keeps its object through a scene load.
        new GameObject("SessionsObj").AddComponent<SessionController>();

        GameObject loader = new GameObject("InitialLoad");
        // Kept inactive while the fields are filled, so InitialLoad gets Awake and OnEnable only
        // at SetActive(true) below, with every reference already in place.
        loader.SetActive(false);
        InitialLoad load = loader.AddComponent<InitialLoad>();
        load.Tip = new[] { "Overtake close to traffic for near-miss bonuses.", "Use NOS on straight lanes.", "Police block the road ahead: change lanes early." };
        load.TipText = Part<Text>("TipText");
        load._progressBar = Part<Slider>("ProgressBar");
        load.LoginPanel = new GameObject("LoginPanel");
        load.InternetCheck = new GameObject("InternetCheck");
        load.RecoverPanel = new GameObject("RecoverPanel");
        load.ForgotPassPanel = new GameObject("ForgotPassPanel");
        load.EmailField = Part<InputField>("EmailField");
        load.PasswordField = Part<InputField>("PasswordField");
        load.ForgotPassEmailField = Part<InputField>("ForgotPassEmailField");
        load.TotalResponseText = Part<Text>("TotalResponseText");
        load.RecoveryResponseText = Part<Text>("RecoveryResponseText");
        load.ForgotPassResponseText = Part<Text>("ForgotPassResponseText");
        load.FirstCurrency = 5000;
        load.FirstDiamond = 50;
        load.LoadTime = 3f;
        load.ErrorWaitTime = 3;
        loader.SetActive(true);

        string tip = null;
        float progress = 0f;
        // At most 1000 frames of 0.02 s each, which is 20 s of game time at time scale 1.
        for (int frame = 0; frame < 1000 && SceneManager.GetActiveScene().name == "RalmevanLoad"; frame++)
        {
            EngineLoop.Step(0.02f);
            // The bool test fails once InitialLoad's object is destroyed, as loading another scene
            // does to objects not kept, so tip and progress keep the last values read while it
            // lived.
            if (load) { tip = load.TipText.text; progress = load._progressBar.value; }
        }
        // Another 100 frames of 0.02 s after the switch, so work scheduled in the new scene gets
        // to run before quitting.
        EngineLoop.Run(2f);
        Application.Quit();

        Console.WriteLine("Tip shown: " + tip);
        Console.WriteLine("Progress bar reached: " + progress);
        Console.WriteLine("Active scene: " + SceneManager.GetActiveScene().name);
        foreach (string key in new[] { "StartGame", "Currency", "Diamond", "XP", "SelectedPlayerCarIndex" })
            Console.WriteLine(key + ": " + PlayerPrefs.GetInt(key));
        Console.WriteLine("CurrentSession: " + PlayerPrefs.GetString("CurrentSession"));
        Console.WriteLine("Sessions: " + PlayerPrefs.GetString("Sessions"));
        Console.WriteLine("updated_prefs: " + PlayerPrefs.GetString("updated_prefs"));
        Console.WriteLine("Analytics events: " + string.Join(", ", GameAnalytics.Events));
        Console.WriteLine("Preferences saved to " + PlayerPrefs.FilePath);
    }
}

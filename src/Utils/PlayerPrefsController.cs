/*
 * A MonoBehaviour that survives scene loads collects changed preference entries in a queue and,
 * once a second, merges them into a JSON dictionary stored under "updated_prefs". PushPlayerPref
 * feeds the queue after filtering out keys in Excluded. The StartCounting coroutine, started in
 * Start, alternates between merge ticks and a send step: after ten merge ticks it reads the stored
 * dictionary, logs whether it holds entries and resets the counter. On Android,
 * PostAllPlayerPrefsToServer lists every stored key through a Java reader and reads each value
 * again by its declared type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Examples.CarExample.Scripts;
using Highway_Racer.Scripts;
using Network.Model;
using Newtonsoft.Json;
using UnityEngine;

namespace Utils
{
    public class PlayerPrefsController : MonoBehaviour
    {
        /// <summary>
        /// Each change is paired with its PrefType so the type survives JSON round trips; the queue
        /// is drained only on merge ticks, never on the send step.
        /// </summary>
        private Queue<KeyValuePair<string, Tuple<object, PrefType>>> _queue =
            new Queue<KeyValuePair<string, Tuple<object, PrefType>>>();
        
        /// <summary>
        /// Keys that PushPlayerPref drops, so they never reach the queue or the stored dictionary;
        /// the list includes "updated_prefs" itself.
        /// </summary>
        private static readonly List<string> Excluded = new List<string>
        {
            "updated_prefs",
            "Sessions",
            "CurrentSession",
            "mySores",
            "token",
            "do_login",
            "SelectedModeIndex",
            "SelectedPlayerCarIndex",
            "RepeatCounter",
            "HomeVisitCounter",
            "scoresQueue",
            "TopPlayerCurrent1",
            "TopPlayerCurrent2",
            "TopPlayerCurrent3"
        };

        /// <summary>
        /// Polled once a second by the wait loop in the send step, and set back to false once that
        /// step ends.
        /// </summary>
        private bool _dataSent;
        /// <summary>
        /// Counts merge ticks; at 10 the send step runs, so with one-second waits a send comes
        /// about every ten seconds.
        /// </summary>
        private int _timerCounter;

        void Start()
        {
            // Keeps this object, and the coroutine running on it, alive across scene loads.
            DontDestroyOnLoad(this.gameObject);
            StartCoroutine(StartCounting());
            PlayerPrefsX.RegisterPlayerPrefsController(gameObject);
        }

        public void PostAllPlayerPrefsToServer(Action callback)
        {
            if (Application.platform != RuntimePlatform.Android) return;

            AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer")
                .GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject applicationContext = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
            string allPrefStrings = new AndroidJavaClass("kasper.android.playerprefs.Reader")
                .CallStatic<string>("readAllPlayerPrefs", applicationContext);
            Dictionary<string, Tuple<object, PrefType>> playerPrefs = new Dictionary<string, Tuple<object, PrefType>>();

            // Each line is expected to read "key type ..." with space-separated words.
            string[] prefLines = allPrefStrings.Split(new string[] { Environment.NewLine },
                StringSplitOptions.None);
            foreach (string prefLine in prefLines)
            {
                // A line with fewer than two words, such as a trailing empty line, throws on
                // words[1], and a repeated key makes Add throw; either line is skipped.
                try
                {
                    string[] words = prefLine.Split(' ');
                    string key = words[0];
                    string type = words[1];
                    string sValue = "";
                    PrefType prefType = PrefType.None;
                    // An unrecognised type still adds the key, with an empty value and
                    // PrefType.None.
                    switch (type)
                    {
                        case "integer":
                            sValue = PlayerPrefsX.GetInt(key).ToString();
                            prefType = PrefType.Integer;
                            break;
                        case "string":
                            sValue = PlayerPrefsX.GetString(key);
                            prefType = PrefType.String;
                            break;
                        case "float":
                            // Invariant culture keeps the decimal point fixed, for example "1.5"
                            // and never "1,5".
                            sValue = PlayerPrefsX.GetFloat(key).ToString(NumberFormatInfo.InvariantInfo);
                            prefType = PrefType.Float;
                            break;
                    }

                    playerPrefs.Add(key, new Tuple<object, PrefType>(sValue, prefType));
                }
                catch (Exception e)
                {
                }
            }
        }

        public void GetAllPlayerPrefsFromServer(Action callback)
        {
        }

        public void PushPlayerPref(KeyValuePair<string, Tuple<object, PrefType>> pref)
        {
            // Contains makes an exact, case-sensitive match against the excluded keys.
            if (Excluded.Contains(pref.Key)) return;
            _queue.Enqueue(pref);
        }

        private IEnumerator StartCounting()
        {
            string sprefs;
            while (true)
            {
                if (_timerCounter >= 10)
                {
                    sprefs = PlayerPrefsX.GetString("updated_prefs");
                    // An empty stored string becomes the JSON for an empty dictionary, so
                    // deserialization returns an empty dictionary to count.
                    if (sprefs == "")
                    {
                        sprefs = JsonConvert.SerializeObject(new Dictionary<string, Tuple<object, PrefType>>());
                    }

                    Dictionary<string, Tuple<object, PrefType>> d =
                        JsonConvert.DeserializeObject<Dictionary<string, Tuple<object, PrefType>>>(sprefs);
                    if (d.Count > 0)
                    {
                        Debug.Log("Sending saved playerprefs data to server");
                        _dataSent = true;
                    }
                    else
                    {
                        _dataSent = true;
                        Debug.Log("No saved data found to send to server");
                    }

                    // The counter is reset before the wait, so the next ten merge ticks start
                    // counting only after this send step finishes.
                    _timerCounter = 0;
                    while (!_dataSent)
                    {
                        Debug.Log("timer's waiting for server response");
                        yield return new WaitForSeconds(1f);
                    }

                    Debug.Log("timer received server response");
                    _dataSent = false;
                }
                else
                {
                    string updatedPrefs = PlayerPrefsX.GetString("updated_prefs");
                    if (updatedPrefs == "")
                    {
                        updatedPrefs = JsonConvert.SerializeObject(new Dictionary<string, Tuple<object, PrefType>>());
                    }

                    Dictionary<string, Tuple<object, PrefType>> d =
                        JsonConvert.DeserializeObject<Dictionary<string, Tuple<object, PrefType>>>(updatedPrefs);
                    while (_queue.Count > 0)
                    {
                        KeyValuePair<string, Tuple<object, PrefType>> pref = _queue.Dequeue();
                        Debug.Log("saving new data to player prefs : " + pref.Key);
                        // The indexer overwrites repeated keys, so a queue holding (speed, 1) then
                        // (speed, 2) leaves speed = 2.
                        d[pref.Key] = pref.Value;
                    }

                    // The dictionary is written back on every merge tick, even when the queue was
                    // empty.
                    updatedPrefs = JsonConvert.SerializeObject(d);
                    PlayerPrefsX.SetString("updated_prefs", updatedPrefs);

                    _timerCounter++;
                    yield return new WaitForSeconds(1f);
                }
            }
        }

        void OnApplicationQuit()
        {
            // The same read and empty-string fallback as the send step in StartCounting.
            string sprefs = PlayerPrefsX.GetString("updated_prefs");
            if (sprefs == "")
            {
                sprefs = JsonConvert.SerializeObject(new Dictionary<string, Tuple<object, PrefType>>());
            }

            Dictionary<string, Tuple<object, PrefType>> d =
                JsonConvert.DeserializeObject<Dictionary<string, Tuple<object, PrefType>>>(sprefs);
            if (d.Count > 0)
            {
                Debug.Log("Sending saved playerprefs data to server");
            }
            else
            {
                _dataSent = true;
                Debug.Log("No saved data found to send to server");
            }
        }
    }
}

using System;
using System.Collections.Generic;
using Network.Model;
using UnityEngine;
using Utils;

namespace Highway_Racer.Scripts
{
    /// <summary>
    /// Reads and writes PlayerPrefs. Once a PlayerPrefsController has registered, every Set also
    /// hands the change to it, which is what feeds its "updated_prefs" record.
    /// </summary>
    public static class PlayerPrefsX
    {
        /// <summary>
        /// The object holding the PlayerPrefsController; null until it registers in its Start.
        /// </summary>
        private static GameObject _playerPrefsController;

        public static void RegisterPlayerPrefsController(GameObject controller)
        {
            _playerPrefsController = controller;
        }

        /// <summary>
        /// A missing key reads as 0.
        /// </summary>
        public static int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PushToController(key, value, PrefType.Integer);
        }

        /// <summary>
        /// A missing key reads as 0.
        /// </summary>
        public static float GetFloat(string key)
        {
            return PlayerPrefs.GetFloat(key);
        }

        /// <summary>
        /// A missing key reads as "", which callers such as LeaderBoard test for.
        /// </summary>
        public static string GetString(string key)
        {
            return PlayerPrefs.GetString(key);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PushToController(key, value, PrefType.String);
        }

        /// <summary>
        /// Stored as an int, 1 for true and 0 for false, and handed on as PrefType.Integer.
        /// </summary>
        public static void SetBool(string key, bool value)
        {
            SetInt(key, value ? 1 : 0);
        }

        /// <summary>
        /// Clears every key. Nothing is handed to the controller.
        /// </summary>
        public static void DeleteAll()
        {
            PlayerPrefs.DeleteAll();
        }

        /// <summary>
        /// Does nothing until a controller has registered, or if its object no longer has a
        /// PlayerPrefsController.
        /// </summary>
        private static void PushToController(string key, object value, PrefType prefType)
        {
            if (_playerPrefsController == null) return;

            PlayerPrefsController controller = _playerPrefsController.GetComponent<PlayerPrefsController>();
            if (controller == null) return;

            controller.PushPlayerPref(new KeyValuePair<string, Tuple<object, PrefType>>(key,
                new Tuple<object, PrefType>(value, prefType)));
        }
    }
}

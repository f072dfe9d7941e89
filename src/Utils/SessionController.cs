using System;
using System.Collections.Generic;
using Highway_Racer.Scripts;
using Newtonsoft.Json;
using UnityEngine;

namespace Utils
{
    /// <summary>
    /// Records play sessions. StartController saves the running session under "CurrentSession";
    /// on quit its end time is added and it is appended to the "Sessions" list. Both keys are
    /// ones PlayerPrefsController leaves out of its record.
    /// </summary>
    public class SessionController : MonoBehaviour
    {
        [Serializable]
        public class Session
        {
            /// <summary>
            /// The launch count ("StartGame") when the session started.
            /// </summary>
            public int StartGame;

            /// <summary>
            /// Milliseconds since the Unix epoch, from TimeController.CurrentTimeMillis.
            /// </summary>
            public long StartTime;

            /// <summary>
            /// 0 until the application quits.
            /// </summary>
            public long EndTime;
        }

        /// <summary>
        /// Null until StartController runs, so a quit before that appends nothing.
        /// </summary>
        private Session _currentSession;

        void Awake()
        {
            // Kept across scene loads so OnApplicationQuit still runs on this object.
            DontDestroyOnLoad(this.gameObject);
        }

        /// <summary>
        /// Called by InitialLoad after it raises "StartGame", so the session sees the current
        /// launch count.
        /// </summary>
        public void StartController()
        {
            _currentSession = new Session();
            _currentSession.StartGame = PlayerPrefsX.GetInt("StartGame");
            _currentSession.StartTime = TimeController.CurrentTimeMillis();
            PlayerPrefsX.SetString("CurrentSession", JsonConvert.SerializeObject(_currentSession));
        }

        void OnApplicationQuit()
        {
            if (_currentSession == null) return;

            _currentSession.EndTime = TimeController.CurrentTimeMillis();
            PlayerPrefsX.SetString("CurrentSession", JsonConvert.SerializeObject(_currentSession));

            // A missing key reads as empty, which deserializes to null and starts a new list.
            List<Session> sessions = JsonConvert.DeserializeObject<List<Session>>(PlayerPrefsX.GetString("Sessions"))
                ?? new List<Session>();

            sessions.Add(_currentSession);
            PlayerPrefsX.SetString("Sessions", JsonConvert.SerializeObject(sessions));
        }
    }
}

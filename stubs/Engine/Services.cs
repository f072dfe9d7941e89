// Stand-in for the game engine's platform services (UnityEngine): PlayerPrefs, Application,
// SystemInfo, Screen, Camera and the Android bridge, as they behave off a phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store store;

        // The saved file: $PLAYERPREFS_PATH, else playerprefs.json in the working directory.
        public static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.GetFullPath("playerprefs.json");

        private static Store Values => store ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();

        public static void SetInt(string key, int value) { DeleteKey(key); Values.ints[key] = value; }
        public static void SetFloat(string key, float value) { DeleteKey(key); Values.floats[key] = value; }
        public static void SetString(string key, string value) { DeleteKey(key); Values.strings[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) => Values.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static bool HasKey(string key) => Values.ints.ContainsKey(key) || Values.floats.ContainsKey(key) || Values.strings.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            Values.ints.Remove(key);
            Values.floats.Remove(key);
            Values.strings.Remove(key);
        }

        public static void DeleteAll() => store = new Store();
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        internal static void Clear() => store = new Store();
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer in this stub, unlike Unity, which reports the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string lastUrl { get; internal set; }

        /// <summary>
        /// Never ReachableViaCarrierDataNetwork in this stub, because any available network
        /// interface counts as local area network, whereas Unity tells mobile data apart from a
        /// local network.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkInterface.GetIsNetworkAvailable()
            ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        public static void OpenURL(string url)
        {
            lastUrl = url;
            Debug.Log("OpenURL: " + url);
        }

        // Sends OnApplicationQuit to every script, saves the preferences and ends the loop.
        public static void Quit()
        {
            foreach (MonoBehaviour b in GameObject.all.ToList().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
                b.Call("OnApplicationQuit");
            PlayerPrefs.Save();
            EngineLoop.Quitting = true;
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel => Environment.MachineName;

        public static string deviceUniqueIdentifier => File.Exists("/etc/machine-id")
            ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        /// <summary>
        /// The fullscreen argument is ignored in this stub, unlike Unity, which also switches the
        /// window mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Computed once when the camera is made, so a later SetResolution leaves it unchanged,
        /// whereas Unity's aspect follows the screen size until it is set by hand.
        /// </summary>
        public float aspect = (float)Screen.width / Screen.height;

        // The camera of the object tagged "MainCamera", else a default one.
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>() ?? new Camera();
    }

    // Off a phone there is no Java VM: constructing a Java object throws, as it does in the engine.
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new Exception("AndroidJavaObject " + className + ": no Java VM on this platform");
        }

        public T Call<T>(string methodName, params object[] args) => default;
        public void Call(string methodName, params object[] args) { }
        public T GetStatic<T>(string fieldName) => default;
        public T CallStatic<T>(string methodName, params object[] args) => default;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

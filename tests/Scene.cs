using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a reset engine, empty PlayerPrefs, no analytics events, unpaid stores and a
// fixed random seed, and builds the objects a scene would hold.
public abstract class Scene
{
    protected Scene()
    {
        EngineLoop.Reset();
        GameAnalyticsSDK.GameAnalytics.Reset();
        BazaarInAppBilling.StoreHandler.Reset();
        MyketPlugin.MyketIAB.Reset();
        UnityEngine.Random.InitState(1);
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }

    // Adds the script to a new object, gives its unset public references fresh objects as a scene
    // would, lets the test set fields, then activates it (Awake, OnEnable; Start on the next frame).
    protected static T Make<T>(Action<T> setup = null, string name = null) where T : MonoBehaviour, new()
    {
        GameObject go = new GameObject(name ?? typeof(T).Name);
        go.SetActive(false);
        T script = go.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(script) == null))
            f.SetValue(script, Fresh(f.FieldType, f.Name));
        setup?.Invoke(script);
        go.SetActive(true);
        return script;
    }

    private static object Fresh(Type type, string name)
    {
        if (type == typeof(GameObject)) return new GameObject(name);
        if (type.IsArray && Fresh(type.GetElementType(), name) is object first)
        {
            Array a = Array.CreateInstance(type.GetElementType(), 4);
            a.SetValue(first, 0);
            for (int i = 1; i < 4; i++) a.SetValue(Fresh(type.GetElementType(), name + i), i);
            return a;
        }
        if (new[] { typeof(Text), typeof(Image), typeof(Button), typeof(Slider), typeof(InputField) }.Contains(type))
        {
            GameObject go = new GameObject(name);
            return typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
        }
        return null;
    }

    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static string[] Events => GameAnalyticsSDK.GameAnalytics.Events.ToArray();
}

using UnityEngine;

namespace Highway_Racer.Scripts
{
    public static class Identity
    {
        /// <summary>
        /// The device id comes from SystemInfo.deviceUniqueIdentifier. The SDK version is read from
        /// android.os.Build.VERSION on Android and is 0 on every other platform.
        /// </summary>
        public static AndroidInfo GetAndroidInfo()
        {
            AndroidInfo androidInfo = new AndroidInfo();
            androidInfo.Uuid = SystemInfo.deviceUniqueIdentifier;
            androidInfo.SdkVersion = 0;

            if (Application.platform == RuntimePlatform.Android)
            {
                androidInfo.SdkVersion = new AndroidJavaClass("android.os.Build$VERSION")
                    .GetStatic<int>("SDK_INT");
            }

            return androidInfo;
        }
    }
}

/*
 * Describes the device by name, ids, Android SDK level and the app's bundle version code.
 */
namespace Network.Model
{
    public class Device
    {
        public string Name { get; set; }

        public string Uuid { get; set; }

        public string Imei { get; set; }

        public string Mac { get; set; }

        public int SdkVersion { get; set; }

        public int BundleVersion { get; set; }
    }
}

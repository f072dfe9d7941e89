/*
 * Holds the device id and Android SDK level that Identity.GetAndroidInfo fills in.
 */
namespace Highway_Racer.Scripts
{
    public class AndroidInfo
    {
        public string Uuid { get; set; }

        public int SdkVersion { get; set; }
    }
}

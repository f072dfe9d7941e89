namespace GameEnviroment
{
    public static class RalvatoProperties
    {
        /// <summary>
        /// The app's bundle version code, stored under "bundle" and sent as Device.BundleVersion.
        /// </summary>
        public const int _bundleVersionCode = 1;
    }
}

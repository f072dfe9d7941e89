// Stand-in for namespaces the scripts import but use nothing from (the ad SDK and the standard
// assets car package). A namespace only exists once it holds a type, so each gets one placeholder.
namespace GoogleMobileAds
{
    // Placeholder so the namespace exists; not used.
    internal class Placeholder
    {
    }
}

namespace GoogleMobileAds.Api
{
    // Placeholder so the namespace exists; not used.
    internal class Placeholder
    {
    }
}

namespace UnityStandardAssets.Vehicles.Car
{
    // Placeholder so the namespace exists; not used.
    internal class Placeholder
    {
    }
}

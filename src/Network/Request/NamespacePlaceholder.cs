// Stand-in for a namespace the scripts import but use nothing from. A namespace only exists once
// it holds a type, so it gets one placeholder.
namespace Network.Request
{
    // Placeholder so the namespace exists; not used.
    internal class Placeholder
    {
    }
}

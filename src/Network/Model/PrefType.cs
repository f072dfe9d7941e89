/*
 * Marks a preference change's value kind; PlayerPrefsX sends Integer or String.
 */
namespace Network.Model
{
    public enum PrefType
    {
        None,
        Integer,
        String,
        Float
    }
}

// Stand-ins for the accessors of the strings that the code hides from a reader. They decode
// nothing: a hidden string stays as it is, and a numbered one becomes an opaque placeholder, so a
// job that needs the hidden text fails at that point.
namespace CommonRegister
{
    internal static class ObfusStrUtils
    {
        internal static string DecryptForString(string hidden)
        {
            return hidden;
        }
    }

    internal static class ProtectedStrings
    {
        internal static string Get(int id)
        {
            return "UNREADABLE_" + id;
        }
    }
}

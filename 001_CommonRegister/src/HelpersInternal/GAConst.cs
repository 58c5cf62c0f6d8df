/*
 * Declares an empty internal class that has no members.
 */
namespace CommonRegister.HelpersInternal
{
    internal class GAConst
    {
    }
}

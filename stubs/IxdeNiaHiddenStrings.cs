// Stand-in for the accessor of the strings and types that 002_IxdeNia hides from a reader
// (IxdeNia.Helpers.Context.TC_.Common.AidedBase, called only from Helpers/Context/AidedBase.cs).
// It decodes nothing: a string comes back as an opaque placeholder built from its id, and a type
// as null, so a job that needs the hidden text fails at that point.
using System;

namespace IxdeNia.Helpers.Context.TC_.Common
{
    public static class AidedBase
    {
        public static string Method(int id)
        {
            return "UNREADABLE_" + id;
        }

        public static Type TypeOf(int id)
        {
            return null;
        }
    }
}

/*
 * Fills each field of a delegate type with a delegate to a method found by metadata token. Both
 * tokens resolve against the module cached by the static constructor, and BindDelegates must run
 * before a field is invoked.
 */
using System;
using System.Reflection;

namespace DelegateBinding
{
    class ProxyDelegateBinder
    {
        internal delegate void ProxyHandler(object o);
        internal static System.Reflection.Module HostModule;
        static ProxyDelegateBinder()
        {
            HostModule = typeof(ProxyDelegateBinder).Assembly.ManifestModule;

        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void BindDelegates(int typemdt)
        {
            Type tp;
            System.Reflection.FieldInfo fld;
            // The TypeDef table prefix plus the row number: 3 becomes 0x02000003.
            tp = HostModule.ResolveType(0x02000000 + typemdt);
            System.Reflection.MethodInfo mtd;
            System.Reflection.FieldInfo[] flds;
            flds = tp.GetFields();
            for (int i = 0; i < flds.Length; i++)
            {
                fld = flds[i];
                // A field token such as 0x04000005 plus 0x06000000 gives 0x0A000005, the MemberRef
                // row with the same index.
                mtd = (System.Reflection.MethodInfo)HostModule.ResolveMethod(fld.MetadataToken + 0x06000000);
                fld.SetValue(null, Delegate.CreateDelegate(tp, mtd));
            }
        }
    }
}

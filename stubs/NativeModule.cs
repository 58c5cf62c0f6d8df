// Stand-in for the native code that 003_IosManager and 004_SignerManger wrap: the iOS service's
// app manager and install callback, the iTunes user, and the native module's allocation helpers
// (Module1). Not the maker's code; it only holds the unmanaged memory that the wrappers own.
using System;
using System.Runtime.InteropServices;

namespace libts.service.ios
{
    /// <summary>Native app manager (an opaque unmanaged object).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TSAppManager
    {
        public IntPtr Handle;
    }

    /// <summary>Native install callback (an opaque unmanaged object).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DeviceAppInstallCallback
    {
        public IntPtr Target;
    }
}

namespace iTunesAPI
{
    /// <summary>Native iTunes user (an opaque unmanaged object).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct iTunesUser
    {
        public IntPtr Session;
    }
}

/// <summary>The native module's allocation helpers, on the process heap.</summary>
public static unsafe class Module1
{
    /// <summary>Frees an object made on the unmanaged heap (the native operator delete).</summary>
    public static void delete(void* pointer, ulong size)
    {
        Marshal.FreeHGlobal((IntPtr)pointer);
    }

    /// <summary>Makes a new, zeroed iTunes user.</summary>
    public static iTunesAPI.iTunesUser* CreateITunesUser()
    {
        var user = (iTunesAPI.iTunesUser*)Marshal.AllocHGlobal(sizeof(iTunesAPI.iTunesUser));
        *user = default(iTunesAPI.iTunesUser);
        return user;
    }

    /// <summary>Releases an iTunes user made by <see cref="CreateITunesUser"/>.</summary>
    public static void ReleaseITunesUser(void* user)
    {
        Marshal.FreeHGlobal((IntPtr)user);
    }
}

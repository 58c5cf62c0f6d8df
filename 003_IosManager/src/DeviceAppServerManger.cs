/*
 * Holds two native objects as raw pointers, an app manager and an install callback, and hands each
 * to Module1.delete on disposal; a static instance field and a static mutex are shared by all
 * instances.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using libts.service.ios;

namespace IosManager
{
    public class DeviceAppServerManger : IDisposable
    {
        unsafe protected TSAppManager * m_pAppManager;
        protected static DeviceAppServerManger _instance;

        //共享成员
        protected static Mutex _mut = new Mutex();

        unsafe protected DeviceAppInstallCallback * m_appInstallCallback;
        /// <summary>
        /// Each pointer is nulled after deletion, so a repeated call skips it instead of deleting
        /// it twice.
        /// </summary>
        unsafe void ReleaseNativeObjects()
        {
            if (m_appInstallCallback != null)
            {
                Module1.delete(m_appInstallCallback, 8);
                m_appInstallCallback = null;
            }
            if (m_pAppManager != null)
            {
                Module1.delete(m_pAppManager, 8);
                m_pAppManager = null;
            }
        }

        /// <summary>
        /// When disposing is false, nothing is released.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseNativeObjects();
            }
        }
        public void Dispose() {Dispose(true);GC.SuppressFinalize(this); }

    }
}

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
        unsafe void cdo()
        {
            {
                var c1 = m_appInstallCallback;
                if (c1 != null)
                {
                    Module1.delete(c1, 8);
                    // Nulling the field after delete makes a repeated Dispose skip the freed
                    // callback instead of deleting it twice; the manager field below follows the
                    // same rule.
                    m_appInstallCallback = null;
                }
            }
            {
                var c1 = m_pAppManager;
                if (c1 != null)
                {
                    Module1.delete(c1, 8);
                    m_pAppManager = null;
                }
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        { if (disposing) {unsafe{ cdo();}
} }
        public void Dispose() {Dispose(true);GC.SuppressFinalize(this); }

    }
}

/*
 * Checks that the native wrappers release their unmanaged handles on Dispose and that a second
 * Dispose leaves them cleared. Small subclasses expose the protected pointer fields so the tests
 * can read them.
 */
using System.Runtime.InteropServices;
using IosManager;
using libts.service.ios;
using SignerManger;
using Xunit;

namespace Tests
{
    public unsafe class NativeWrapperTests
    {
        private sealed class AppManager : DeviceAppServerManger
        {
            public AppManager()
            {
                // Puts real unmanaged blocks in the protected pointers so the base Dispose has
                // something to release.
                m_pAppManager = (TSAppManager*)Marshal.AllocHGlobal(sizeof(TSAppManager));
                m_appInstallCallback = (DeviceAppInstallCallback*)Marshal.AllocHGlobal(sizeof(DeviceAppInstallCallback));
            }

            public bool Freed => m_pAppManager == null && m_appInstallCallback == null;
        }

        private sealed class Signer : SignerMangerWrapper
        {
            /// <summary>
            /// The test expects the constructor to set this field and Dispose to clear it.
            /// </summary>
            public bool HasUser => m_iTunesUser != null;
        }

        [Fact]
        public void DeviceAppServerMangerFreesCallbackAndManagerOnce()
        {
            var manager = new AppManager();
            manager.Dispose();
            Assert.True(manager.Freed);
            manager.Dispose();
            Assert.True(manager.Freed);
        }

        [Fact]
        public void SignerMangerWrapperReleasesItsUserOnce()
        {
            var signer = new Signer();
            Assert.True(signer.HasUser);
            signer.Dispose();
            Assert.False(signer.HasUser);
            signer.Dispose();
            Assert.False(signer.HasUser);
        }
    }
}

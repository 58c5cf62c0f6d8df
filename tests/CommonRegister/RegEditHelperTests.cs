using System;
using CommonRegister.HelpersInternal;
using Microsoft.Win32;
using Xunit;

namespace Tests.CommonRegister
{
    /// <summary>
    /// The account's device list, kept as encrypted value names under the product's key (Mono keeps
    /// a registry of its own).
    /// </summary>
    public class RegEditHelperTests : IDisposable
    {
        private const string Root = @"Software\CommonRegisterTests";
        private readonly string _path = Root + @"\" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(Root, false);
        }

        [Fact]
        public void DeviceListReadsBackWhatWasAddedLessWhatWasRemoved()
        {
            RegEditHelper.AddRegisteryDevice(_path, "account", "device-1");
            RegEditHelper.AddRegisteryDevice(_path, "account", "device-2");
            RegEditHelper.AddRegisteryDevice(_path, "account", "device-2");
            RegEditHelper.RemoveRegistryDevices(_path, "account", "device-1");

            Assert.Equal(new[] { "device-2" }, RegEditHelper.GetRegistryDevices(_path, "account"));
            Assert.NotEqual(new[] { "device-2" }, RegEditHelper.GetRegistryDevices(_path, "account", false));
        }

        [Fact]
        public void DeviceListIsEmptyWithoutSubkeyOrStoredKey()
        {
            RegEditHelper.AddRegisteryDevice(_path, "account", "device-1");

            Assert.Empty(RegEditHelper.GetRegistryDevices(_path, ""));
            Assert.Empty(RegEditHelper.GetRegistryDevices(_path, "other"));
        }
    }
}

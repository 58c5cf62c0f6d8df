/*
 * Runs RegEditHelper's device list and ToolKitSupport's logon record against real HKLM keys. Each
 * test works in its own GUID-named subkey under one root, and Dispose removes the whole root.
 */
using System;
using CommonRegister.Helpers;
using CommonRegister.HelpersInternal;
using CommonRegister.Models.HttpJsons;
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
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each test instance gets a fresh
        /// key.
        /// </summary>
        private readonly string _path = Root + @"\" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            // The false argument keeps the call from throwing when the root is already gone.
            Registry.LocalMachine.DeleteSubKeyTree(Root, false);
        }

        [Fact]
        public void DeviceListReadsBackWhatWasAddedLessWhatWasRemoved()
        {
            RegEditHelper.AddRegisteryDevice(_path, "account", "device-1");
            RegEditHelper.AddRegisteryDevice(_path, "account", "device-2");
            // Adding device-2 a second time leaves a single entry, as the expected list shows.
            RegEditHelper.AddRegisteryDevice(_path, "account", "device-2");
            RegEditHelper.RemoveRegistryDevices(_path, "account", "device-1");

            Assert.Equal(new[] { "device-2" }, RegEditHelper.GetRegistryDevices(_path, "account"));
            // With the flag false the names come back differently from the plain list; the test
            // only checks that they differ.
            Assert.NotEqual(new[] { "device-2" }, RegEditHelper.GetRegistryDevices(_path, "account", false));
        }

        [Fact]
        public void DeviceListIsEmptyWithoutSubkeyOrStoredKey()
        {
            RegEditHelper.AddRegisteryDevice(_path, "account", "device-1");

            // An empty subkey, or an account under which nothing was stored, yields an empty list
            // rather than null or an exception.
            Assert.Empty(RegEditHelper.GetRegistryDevices(_path, ""));
            Assert.Empty(RegEditHelper.GetRegistryDevices(_path, "other"));
        }

        [Fact]
        public void ToolkitLogonInfoIsStoredEncryptedUnderItsNameAndRemovedOnSignOut()
        {
            ToolKitSupport.WriteLogonInfoToRegedit(new LogonResponseData { uid = "u-1", access_token = "t-1" }, _path);

            Assert.Contains(RegEditHelper.ReginfoKey, Registry.LocalMachine.OpenSubKey(_path).GetValueNames());
            // The stored value is the encrypted JSON of the whole LogonResponseData object.
            Assert.Equal("t-1", ConvertHelper.DecrypteObject<LogonResponseData>(RegEditHelper.GetRegistryData(_path, RegEditHelper.ReginfoKey)).access_token);

            // Passing null removes the record, after which GetRegistryData returns an empty value.
            ToolKitSupport.WriteLogonInfoToRegedit(null, _path);

            Assert.Empty(RegEditHelper.GetRegistryData(_path, RegEditHelper.ReginfoKey));
        }
    }
}

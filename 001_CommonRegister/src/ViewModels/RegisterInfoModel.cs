/*
 * Holds registration details for data binding: email, version, expiry date, device and PC limit
 * and usage texts, and several visibility flags. Each settable property stores its value and then
 * calls RaisePropertyChanged from BindBase with its own name, so bound views re-read it. One flag
 * is read from ResourceDictionaryHelper on every get instead of being stored.
 */
using CommonRegister.Helpers;
using Newtonsoft.Json;
using TS.MvvmLight;

namespace CommonRegister.ViewModels
{
    public class RegisterInfoModel : BindBase
    {
        private string _registerEmail;
        public string RegisterEmail
        {
            get { return _registerEmail; }
            // The notification is raised on every assignment, even when the new value equals the
            // old one.
            set { _registerEmail = value; this.RaisePropertyChanged(nameof(RegisterEmail)); }
        }
        private string _registerVersion;
        public string RegisterVersion
        {
            get { return _registerVersion; }
            set { _registerVersion = value; this.RaisePropertyChanged(nameof(RegisterVersion)); }
        }
        private string _registerExpDate;
        public string RegisterExpDate
        {
            get { return _registerExpDate; }
            set { _registerExpDate = value; base.RaisePropertyChanged(nameof(RegisterExpDate)); }
        }
        /// <summary>
        /// Has no backing field or setter, so nothing here raises a change for it; a bound view
        /// sees a new ResourceDictionaryHelper.IsShowDeviceLimit value only when it re-reads the
        /// property.
        /// </summary>
        public bool IsRegisterDeviceInfoVisible
        {
            get { return ResourceDictionaryHelper.IsShowDeviceLimit; }
        }
        /// <summary>
        /// Starts true, so PC info shows until a caller sets it to false.
        /// </summary>
        private bool _isRegisterPCInfoVisible = true;
        public bool IsRegisterPCInfoVisible
        {
            get { return _isRegisterPCInfoVisible; }
            set { _isRegisterPCInfoVisible = value; this.RaisePropertyChanged(nameof(IsRegisterPCInfoVisible)); }
        }
        /// <summary>
        /// Starts true, so the device unlimited element shows before any limit data has been
        /// assigned.
        /// </summary>
        private bool _isRegisterDeviceUnlimitedVisible = true;
        public bool IsRegisterDeviceUnlimitedVisible
        {
            get { return _isRegisterDeviceUnlimitedVisible; }
            set { _isRegisterDeviceUnlimitedVisible = value; this.RaisePropertyChanged(nameof(IsRegisterDeviceUnlimitedVisible)); }
        }
        /// <summary>
        /// Starts true, like the device flag, so the PC unlimited element shows until a caller sets
        /// it to false.
        /// </summary>
        private bool _isRegisterPCUnlimitedVisible = true;
        public bool IsRegisterPCUnlimitedVisible
        {
            get { return _isRegisterPCUnlimitedVisible; }
            set { _isRegisterPCUnlimitedVisible = value; base.RaisePropertyChanged(nameof(IsRegisterPCUnlimitedVisible)); }
        }
        public RegisterInfoModel()
        {
        }
        /// <summary>
        /// The limit and usage values are stored as given, as strings.
        /// </summary>
        private string _registerDeviceLimitInfo;
        public string RegisterDeviceLimitInfo
        {
            get { return _registerDeviceLimitInfo; }
            set { _registerDeviceLimitInfo = value; this.RaisePropertyChanged(nameof(RegisterDeviceLimitInfo)); }
        }
        private string _registerDeviceUsedInfo;
        public string RegisterDeviceUsedInfo
        {
            get { return _registerDeviceUsedInfo; }
            set { _registerDeviceUsedInfo = value; this.RaisePropertyChanged(nameof(RegisterDeviceUsedInfo)); }
        }
        private string _registerPCLimitInfo;
        public string RegisterPCLimitInfo
        {
            get { return _registerPCLimitInfo; }
            set { _registerPCLimitInfo = value; this.RaisePropertyChanged(nameof(RegisterPCLimitInfo)); }
        }
        private string _registerPCUsedInfo;
        public string RegisterPCUsedInfo
        {
            get { return _registerPCUsedInfo; }
            set { _registerPCUsedInfo = value; this.RaisePropertyChanged(nameof(RegisterPCUsedInfo)); }
        }
    }
}

using System.Configuration;

namespace Server.Properties
{
    /// <summary>
    /// The user's saved settings. Save() keeps them for the next run, so the burn's baud rate and
    /// the driver flags survive a restart.
    /// </summary>
    public sealed partial class Settings : ApplicationSettingsBase
    {
        private static Settings default_instance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return default_instance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("115200")]
        public string update_version_baud_rate
        {
            get { return (string)this["update_version_baud_rate"]; }
            set { this["update_version_baud_rate"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Com0com_driver_install
        {
            get { return (bool)this["Com0com_driver_install"]; }
            set { this["Com0com_driver_install"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Ble_dongle_driver_install
        {
            get { return (bool)this["Ble_dongle_driver_install"]; }
            set { this["Ble_dongle_driver_install"] = value; }
        }

        /// <summary>
        /// The ERP service's robot data address; the serial number is appended to it.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("http://testersmain.synodor.com/RobotData?serial=")]
        public string Priority_url
        {
            get { return (string)this["Priority_url"]; }
            set { this["Priority_url"] = value; }
        }
    }
}

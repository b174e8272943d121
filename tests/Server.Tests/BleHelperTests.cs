/*
 * Checks that the two Manager driver-flag setters persist their values: it flips each saved
 * setting, reads the settings back from storage and compares. The finally block writes the
 * original values back, so the run leaves the machine's settings as it found them.
 */
using Xunit;

namespace Server.Tests
{
    /// <summary>
    /// The BLE helpers: the driver flags are saved settings. The installs themselves need Windows.
    /// </summary>
    public class BleHelperTests
    {
        [Fact]
        public void Driver_flags_are_saved()
        {
            Properties.Settings settings = Properties.Settings.Default;
            bool com0com = settings.Com0com_driver_install, dongle = settings.Ble_dongle_driver_install;
            try
            {
                Manager.Set_Com0com_driver_install_flag(!com0com);
                Manager.Set_ble_dongle_driver_flag(!dongle);
                // Reload reads the stored values back, so the asserts prove the setters saved the
                // flags and did not just change them in memory.
                settings.Reload();

                Assert.Equal(!com0com, settings.Com0com_driver_install);
                Assert.Equal(!dongle, settings.Ble_dongle_driver_install);
            }
            finally
            {
                Manager.Set_Com0com_driver_install_flag(com0com);
                Manager.Set_ble_dongle_driver_flag(dongle);
            }
        }
    }
}

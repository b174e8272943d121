/*
 * Each test feeds hand-built DataTables to a Manager loader for the older table layout, then
 * checks the shared lists from GlobalVariables that the loader fills. Table builds an unnamed
 * table whose columns keep the given order, so each Rows.Add fills the columns by position.
 * Bit_header_table puts the three columns that all BIT tables share in front of the extra ones.
 * Load_one_test_with_a_device must run before the command loader, because commands are expected to
 * attach to a test and its devices that are already in the lists. Two tests hand in rows that do
 * not fit and expect one notification, Network_connection turned off and nothing kept.
 */
using System;
using System.Data;
using System.Linq;
using Server.Events;
using Xunit;
using static Server.GlobalVariables;

namespace Server.Tests
{
    /// <summary>
    /// The loaders of the older table layout, handed DataTables as a caller would.
    /// </summary>
    public class OlderLayoutLoaderTests
    {
        private static DataTable Table(params (string name, Type type)[] columns)
        {
            return Tables.Table("", columns);
        }

        private static DataTable Bit_header_table(params (string name, Type type)[] more_columns)
        {
            // The header columns come first, so every BIT row below starts with product family id,
            // test id and test name.
            return Table(new[] { ("Product Family ID", typeof(int)), ("Test ID", typeof(int)), ("Test Name", typeof(string)) }.Concat(more_columns).ToArray());
        }

        [Fact]
        public void Bit_tables_load_until_the_first_empty_name()
        {
            // Four name/value pairs, but the fourth has only its name column, so a loader that
            // read on past an empty name would fail here.
            DataTable inputs = Bit_header_table(("Software Release ID", typeof(int)), ("Software Test ID", typeof(int)), ("Mainboard ID", typeof(int)), ("API version ID", typeof(int)),
                ("Input Param 1 Name", typeof(string)), ("Input Param 1 Value", typeof(int)), ("Input Param 2 Name", typeof(string)), ("Input Param 2 Value", typeof(int)),
                ("Input Param 3 Name", typeof(string)), ("Input Param 3 Value", typeof(int)), ("Input Param 4 Name", typeof(string)));
            // Traced by position: family 1, test 12, software release 5, software test 6,
            // mainboard 7, API version 8, then Mode=1 and Speed=40. The third name is null, so
            // "Hidden" in the fourth pair is expected to be dropped.
            inputs.Rows.Add(1, 12, "Wheels", 5, 6, 7, 8, "Mode", 1, "Speed", 40, DBNull.Value, DBNull.Value, "Hidden");
            DataTable outputs = Bit_header_table(("Output Param 1 Name", typeof(string)), ("Output Param 2 Name", typeof(string)));
            // The second output name is null, so only "Current" is expected to load.
            outputs.Rows.Add(1, 12, "Wheels", "Current", DBNull.Value);
            DataTable errors = Bit_header_table(("Error Bit Number", typeof(int)), ("Message", typeof(string)));
            errors.Rows.Add(1, 12, "Wheels", 2, "Motor stalled");

            Manager.Insert_bit_input_param_table_to_list(inputs);
            Manager.Insert_bit_output_param_table_to_list(outputs);
            Manager.Insert_bit_error_messages_table_to_list(errors);

            // Assert.Single expects each list to hold exactly what these tables gave, even though
            // the lists are shared with the other tests.
            BitTestInputParam input = Assert.Single(Bit_input_params_table);
            // The product family id is expected as robot_type and the test id as Bit_id.
            Assert.Equal((1, 12, 5, 8), (input.robot_type, input.Bit_id, input.software_release_id, input.api_version_id));
            Assert.Equal(new[] { "Mode", "Speed" }, input.input_params.Select(param => param.param_name));
            Assert.Equal(40, input.input_params[1].param_value);
            Assert.Equal(new[] { "Current" }, Assert.Single(Bit_output_params_table).output_param_names);
            BitTestErrorMessage error = Assert.Single(Bit_error_messages_table);
            Assert.Equal((12, 2, "Motor stalled"), (error.Bit_id, error.error_bit_number, error.message));
        }

        [Fact]
        public void A_wrong_row_notifies_and_marks_the_network_down()
        {
            // The Test ID column holds text, although the value added is 12. The Test Name column
            // is missing. The loader is expected to reject this row.
            DataTable errors = Table(("Product Family ID", typeof(int)), ("Test ID", typeof(string)), ("Error Bit Number", typeof(int)), ("Message", typeof(string)));
            errors.Rows.Add(1, 12, 0, "First");
            using (Published_events published = new Published_events())
            {
                // The flag is set to true first, so the later check shows that the loader turned
                // it off.
                Manager.Network_connection = true;
                Manager.Insert_bit_error_messages_table_to_list(errors);

                Assert.Equal("There is a problem with SQL data.", Assert.Single(published.Of<UserNotificationEvent>()).Message);
                Assert.False(Manager.Network_connection);
                // The rejected row leaves nothing behind in the list.
                Assert.Empty(Bit_error_messages_table);
            }
        }

        /// <summary>
        /// Shared setup for both command tests: test 7 with two devices.
        /// </summary>
        private static void Load_one_test_with_a_device()
        {
            // The configuration text ends in a comma and is expected to load as {1, 3}. The
            // software release id is text and is expected to load as the number 42.
            DataTable tests = Table(("Test ID", typeof(int)), ("Test Name", typeof(string)), ("Robot Type", typeof(int)), ("Robot Configuration", typeof(string)), ("Required Time", typeof(TimeSpan)), ("Software Release ID", typeof(string)));
            tests.Rows.Add(7, "Drive", 2, "1,3,", TimeSpan.FromMinutes(5), "42");
            DataTable devices = Table(("ID", typeof(int)), ("ClientID", typeof(int)), ("TestID", typeof(int)), ("DeviceID", typeof(int)), ("DeviceType", typeof(int)), ("RobotType", typeof(int)), ("DeviceName", typeof(string)), ("DefaultCOM", typeof(string)));
            // The default port is given as "COM 4" and is expected back as "COM4", without the
            // space.
            devices.Rows.Add(1, 1, 7, 3, (int)DeviceType.Ate, (int)RobotType.RC_robot, "Garden", "COM 4");
            // A device without its own id: its row id and client id are no device id.
            devices.Rows.Add(2, 9, 7, DBNull.Value, (int)DeviceType.Robot, (int)RobotType.RC_robot, "Robot", "COM3");
            // Tests load before devices, because the devices join test 7 through their TestID.
            Manager.Insert_tests_type_table_to_list(tests);
            Manager.Insert_test_devices_table_to_list(devices);
        }

        [Fact]
        public void Tests_get_their_devices_and_commands()
        {
            Load_one_test_with_a_device();
            DataTable commands = Table(("Test Id", typeof(int)), ("Command Id", typeof(int)), ("Command Name", typeof(string)), ("Sub Api Message Type", typeof(string)), ("Device Id", typeof(int)));
            // Device id 3 matches the first device, while 9 matches only the second row's
            // ClientID.
            commands.Rows.Add(7, 1, "Open garden", "300", 3);
            commands.Rows.Add(7, 2, "Close garden", "4", 9);

            Manager.Insert_test_commands_table_to_list(commands);

            TestType test = Assert.Single(Tests_type_table);
            Assert.Equal(("Drive", 2, 42, TimeSpan.FromMinutes(5)), (test.Test_name, test.Robot_type, test.Software_release_id, test.Required_time));
            Assert.Equal(new[] { 1, 3 }, test.Robot_configuration);
            // The second device had no DeviceID, so its id is expected to stay at 0.
            Assert.Equal(new[] { 3, 0 }, test.Devices.Select(loaded => loaded.Test_device_id));
            TestDeviceType device = test.Devices[0];
            Assert.Equal((3, DeviceType.Ate, RobotType.RC_robot, "COM4"), (device.Test_device_id, device.Device_type, device.Robot_type, device.Default_com));
            Assert.Equal(new[] { "Open garden", "Close garden" }, test.Test_commands.Select(command => command.Command_name));
            // A text over 255 leaves the byte at 0, and a device id that the test lacks leaves no device.
            Assert.Equal(0, test.Test_commands[0].Sub_api_message_type);
            // Assert.Same expects the command to point at the very device object held in
            // test.Devices, not at an equal copy.
            Assert.Same(device, test.Test_commands[0].Device_type);
            Assert.Null(test.Test_commands[1].Device_type);
        }

        [Fact]
        public void A_command_of_a_test_not_loaded_stops_the_load()
        {
            Load_one_test_with_a_device();
            DataTable commands = Table(("Test Id", typeof(int)), ("Command Id", typeof(int)));
            // The row for test 8, which was never loaded, comes before the row for test 7.
            commands.Rows.Add(8, 1);
            commands.Rows.Add(7, 2);
            using (Published_events published = new Published_events())
            {
                Manager.Network_connection = true;
                Manager.Insert_test_commands_table_to_list(commands);

                Assert.Single(published.Of<UserNotificationEvent>());
                Assert.False(Manager.Network_connection);
                // The row for test 7 follows the failing row and is expected never to be added, so
                // the load stops at the first bad row.
                Assert.Empty(Tests_type_table[0].Test_commands);
            }
        }
    }
}

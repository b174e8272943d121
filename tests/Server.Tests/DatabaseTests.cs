using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Server.API;
using Server.Events;
using StandIns;
using Xunit;
using static Server.GlobalVariables;
using static Server.Tests.Tables;

namespace Server.Tests
{
    /// <summary>
    /// Loading the test tables, reading the reference and software version tables, storing tests
    /// and results, and the history database check, on the SQL Server stand-in.
    /// </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// Kept as a field so each test can add tables, read what was stored, or switch Running off
        /// to make the server refuse.
        /// </summary>
        private readonly SqlServerStandIn Server = new SqlServerStandIn();

        public DatabaseTests()
        {
            SqlAPI.Provider_factory = Server;
            Manager.Database_api = null;
            Manager.Remote_sql_server_connection = false;
            DataTable bit = Table("BIT", ("TestID", typeof(long)), ("RobotType", typeof(int)), ("RobotConfiguration", typeof(string)), ("BITID", typeof(int)), ("TestName", typeof(string)),
                ("SoftwareReleaseID", typeof(int)), ("SoftwareTestID", typeof(int)), ("MainboardID", typeof(int)), ("APIVersionID", typeof(int)));
            // The single BIT row, TestID 100, which the input, output and error rows below refer
            // to; the connect test expects output params to come back under BITID 12, not under
            // the TestID.
            bit.Rows.Add(100L, (int)RobotType.RS_robot, "2,", 12, "Wheels", 5, 1, 3, 4);
            DataTable inputs = Table("BITInputParam", ("TestID", typeof(long)), ("Input Param 1 Name", typeof(string)), ("Input Param 1 Value", typeof(int)), ("Input Param 2 Name", typeof(string)));
            // DBNull in the second name column: the connect test expects exactly one input param,
            // so an empty slot must be dropped.
            inputs.Rows.Add(100L, "Speed", 40, DBNull.Value);
            DataTable outputs = Table("BITOutputParams", ("TestID", typeof(long)), ("Output Param 1 Name", typeof(string)), ("Output Param 2 Name", typeof(string)));
            outputs.Rows.Add(100L, "Current", DBNull.Value);
            DataTable errors = Table("BITErrorMessages", ("TestID", typeof(long)), ("ErrorID", typeof(int)), ("Message", typeof(string)));
            // The connect test expects this row to load with error bit number 2, taken from
            // ErrorID, and a robot type of 1.
            errors.Rows.Add(100L, 2, "Motor stalled");
            DataTable tests = Table("Test", ("TestID", typeof(int)), ("TestName", typeof(string)), ("RobotType", typeof(int)), ("RobotConfiguration", typeof(string)), ("RequiredLoops", typeof(int)), ("RequiredTime", typeof(TimeSpan)));
            // Existing test 7; the built-test test expects the next stored test to get TestID 8,
            // one past it.
            tests.Rows.Add(7, "Drive", 2, "1,", 1, TimeSpan.Zero);
            DataTable devices = Table("TestDevice", ("TestDeviceID", typeof(int)), ("TestID", typeof(int)), ("ConnectionTypeID", typeof(int)), ("DeviceType", typeof(int)), ("RobotType", typeof(int)), ("DeviceName", typeof(string)), ("DefaultCOM", typeof(string)));
            devices.Rows.Add(1, 7, (int)ConnectionType.Serial_port, (int)DeviceType.Robot, 2, "Robot", "COM3");
            DataTable commands = Table("TestCommand", ("TestID", typeof(int)), ("CommandID", typeof(int)), ("TestDeviceID", typeof(int)), ("CommandName", typeof(string)), ("WaitForResult", typeof(bool)));
            // Command 2 is added before command 1, so the connect test's expected "First",
            // "Second" order shows that commands follow CommandID, not row order.
            commands.Rows.Add(7, 2, 1, "Second", false);
            commands.Rows.Add(7, 1, 1, "First", true);
            // Starts empty; storing the built test should add its command params here.
            DataTable command_params = Table("TestCommandParams", ("TestID", typeof(int)), ("CommandID", typeof(int)), ("ParamName", typeof(string)), ("MinExpectedValue", typeof(double)));
            DataTable test_results = Table("TestResults", ("ClientTestResultID", typeof(int)), ("ClientID", typeof(int)), ("TestID", typeof(int)), ("Result", typeof(string)), ("RobotSerialNumber", typeof(string)));
            DataTable command_results = Table("CommandResults", ("ClientTestResultDetailID", typeof(int)), ("ClientTestResultID", typeof(int)), ("TestCommandParamsID", typeof(int)), ("MeasuredResult", typeof(string)));
            command_results.Columns[0].AutoIncrement = true;
            command_results.Columns[0].AutoIncrementSeed = 1;
            // All ten tables are registered under the testing database name.
            foreach (DataTable table in new[] { bit, inputs, outputs, errors, tests, devices, commands, command_params, test_results, command_results })
                Server.Add_table(SQL_SERVER_TESTING, table);
        }

        [Fact]
        public void Connect_loads_the_test_tables()
        {
            Assert.True(Manager.Sql_server_connect());

            // A successful load sets both the remote connection flag and the network flag.
            Assert.True(Manager.Remote_sql_server_connection && Manager.Network_connection);
            BitType bit = Assert.Single(Bit_table);
            // Test_id and Bit_id come from different columns, 100 and 12.
            Assert.Equal((100, RobotType.RS_robot, 12), (bit.Test_id, bit.Robot_type, bit.Bit_id));
            Assert.Equal("Speed", Assert.Single(Assert.Single(Bit_input_params_table).input_params).param_name);
            Assert.Equal(12, Assert.Single(Bit_output_params_table).Bit_id);
            Assert.Equal((1, 2), (Assert.Single(Bit_error_messages_table).robot_type, Bit_error_messages_table[0].error_bit_number));
            TestType test = Assert.Single(Tests_type_table);
            Assert.Equal(ConnectionType.Serial_port, Assert.Single(test.Devices).Connection_type);
            Assert.Equal(new[] { "First", "Second" }, test.Test_commands.Select(command => command.Command_name));
            // Same reference, not equality: a command's Device_type must be the loaded device
            // object whose TestDeviceID matches the command's.
            Assert.Same(test.Devices[0], test.Test_commands[0].Device_type);
        }

        [Fact]
        public void A_row_that_breaks_a_loader_notifies_and_marks_the_network_down()
        {
            // TestID 555 matches no BIT row, so the error-message loader cannot place this row.
            Server.Table(SQL_SERVER_TESTING, "BITErrorMessages").Rows.Add(555L, 1, "No such BIT");
            using (Published_events published = new Published_events())
            {
                Assert.True(Manager.Sql_server_connect());

                // Connect still returns true, but exactly one notification is published and
                // Network_connection is left false.
                Assert.Equal("There is a problem with SQL data.", Assert.Single(published.Of<UserNotificationEvent>()).Message);
                Assert.False(Manager.Network_connection);
            }
        }

        [Fact]
        public void No_server_answering_leaves_the_connection_down()
        {
            Server.Running = false;

            Assert.False(Manager.Sql_server_connect());
            Assert.False(Manager.Remote_sql_server_connection || Manager.Network_connection);
        }

        [Fact]
        public void Reference_table_read_publishes_the_rows_in_its_own_position()
        {
            DataTable stop_reasons = Table("Stop Reasons", ("Stop Reason ID", typeof(int)), ("Robot Type", typeof(int)));
            stop_reasons.Rows.Add(1, 1);
            stop_reasons.Rows.Add(2, 2);
            Server.Add_table(SQL_SERVER_GENERAL, stop_reasons);
            Manager.Sql_server_connect();
            using (Published_events published = new Published_events())
            {
                // Passes the column list and the WHERE text; only the robot type 2 row and only
                // the selected column are expected back.
                Manager.Get_stop_reasons_table("[Stop Reason ID]", " WHERE [Robot Type] = 2");

                LanguageTableEvent tables = Assert.Single(published.Of<LanguageTableEvent>());
                // The event carries only the table that was read, in the Stop_reasons slot; the
                // Translations slot stays null.
                Assert.Null(tables.Translations);
                Assert.Equal(2, (int)Assert.Single(tables.Stop_reasons.Rows.Cast<DataRow>())["Stop Reason ID"]);
                Assert.Single(tables.Stop_reasons.Columns);
            }
        }

        [Fact]
        public void Software_version_table_read_publishes_a_server_setting_event()
        {
            DataTable versions = Table("Software Versions Beta", ("Robot Type", typeof(int)), ("Software Version Path", typeof(string)));
            versions.Rows.Add(1, "rs_5_1.hex");
            Server.Add_table(SQL_SERVER_ROBOTOOLS, versions);
            Manager.Sql_server_connect();
            using (Published_events published = new Published_events())
            {
                // Reads the beta versions table from the Robotools database and publishes it in
                // one ServerSettingEvent.
                Manager.Get_software_version_table();

                Assert.Equal("rs_5_1.hex", Assert.Single(published.Of<ServerSettingEvent>()).Software_versions.Rows[0]["Software Version Path"]);
            }
        }

        /// <summary>
        /// Two commands, each with a Current param (value 5, IDs 11 and 12) and a Voltage param
        /// with no value (IDs 21 and 22). Only command 1 is marked performed, so a stored result
        /// should hold only params 11 and 21.
        /// </summary>
        private static TestType New_test()
        {
            // The configuration list 1, 3 is expected to come back unchanged after a store and a
            // reload.
            TestType test = new TestType { Test_name = "Wheels", Robot_type = 1, Robot_configuration = new List<int> { 1, 3 }, Test_state = TestState.Pass, Robot_serial_number = "RS1" };
            test.Devices.Add(new TestDeviceType { Test_device_id = 4, Device_type = DeviceType.Robot, Connection_type = ConnectionType.Serial_port });
            for (int command_id = 1; command_id <= 2; command_id++)
            {
                TestCommandType command = new TestCommandType { Command_id = command_id, Command_name = "Command " + command_id, Device_id = 4, Command_performed = command_id == 1 };
                command.Test_Results.Add(new TestCommandParamType { Command_id = command_id, Result_name = "Current", TestCommandParamID = 10 + command_id, Result_values = 5 });
                command.Test_Results.Add(new TestCommandParamType { Command_id = command_id, Result_name = "Voltage", TestCommandParamID = 20 + command_id });
                test.Test_commands.Add(command);
            }
            return test;
        }

        [Fact]
        public void Built_test_loads_back_with_its_robot_configuration()
        {
            Manager.Sql_server_connect();

            Manager.Run_build_test_stored_procedure(new List<TestType> { New_test() });
            Manager.Sql_server_connect();

            TestType test = Tests_type_table.Single(loaded => loaded.Test_name == "Wheels");
            // 8 is one past the constructor's TestID 7.
            Assert.Equal(8, test.Test_id);
            Assert.Equal(new[] { 1, 3 }, test.Robot_configuration);
            Assert.Equal(4, Assert.Single(test.Devices).Test_device_id);
            Assert.Equal(new[] { "Command 1", "Command 2" }, test.Test_commands.Select(command => command.Command_name));
            // 2 commands times 2 params gives 4 rows for the new test.
            Assert.Equal(4, Server.Table(SQL_SERVER_TESTING, "TestCommandParams").Select("TestID = 8").Length);
        }

        [Fact]
        public void Test_result_adds_one_row_and_the_results_of_performed_commands()
        {
            Manager.Sql_server_connect();

            Manager.Run_insert_client_test_result_stored_procedure(new List<TestType> { New_test() });

            DataRow result = Assert.Single(Server.Table(SQL_SERVER_TESTING, "TestResults").Rows.Cast<DataRow>());
            // ClientID is expected to be the Robotools project type, and Result is the test
            // state's name.
            Assert.Equal(((int)ProjectType.Robotools, "Pass", "RS1"), ((int)result["ClientID"], (string)result["Result"], (string)result["RobotSerialNumber"]));
            DataTable details = Server.Table(SQL_SERVER_TESTING, "CommandResults");
            // Only performed command 1's params, 11 and 21, are stored; command 2's are skipped.
            Assert.Equal(new object[] { 11, 21 }, details.Rows.Cast<DataRow>().Select(row => row["TestCommandParamsID"]));
            // Current's value 5 is stored as text, and Voltage, which had none, as an empty
            // string.
            Assert.Equal(new object[] { "5", "" }, details.Rows.Cast<DataRow>().Select(row => row["MeasuredResult"]));
            // Both detail rows point at the single result row, numbered 1.
            Assert.All(details.Rows.Cast<DataRow>(), row => Assert.Equal(1, row["ClientTestResultID"]));
        }

        [Fact]
        public void A_store_that_the_server_refuses_notifies_the_user()
        {
            Manager.Sql_server_connect();
            // Connecting first means both stores are really attempted; only then does the server
            // start refusing.
            Server.Running = false;
            using (Published_events published = new Published_events())
            {
                Manager.Run_build_test_stored_procedure(new List<TestType> { New_test() });
                Manager.Run_insert_client_test_result_stored_procedure(new List<TestType> { New_test() });

                // One notification per failed store, in call order.
                Assert.Equal(new[] { "The test was not created.", "The test results were not saved." }, published.Of<UserNotificationEvent>().Select(notification => notification.Message));
            }
        }

        [Fact]
        public void Nothing_is_stored_without_a_remote_connection()
        {
            // Database_api is set, but Remote_sql_server_connection is still false from the
            // constructor, so both stores are expected to do nothing.
            Manager.Database_api = new SqlAPI(new SqlParamType("local", "", "", "", "", SQL_SERVER_TESTING));

            Manager.Run_build_test_stored_procedure(new List<TestType> { New_test() });
            Manager.Run_insert_client_test_result_stored_procedure(new List<TestType> { New_test() });

            // Only the constructor's test row remains, and no result row was added.
            Assert.Single(Server.Table(SQL_SERVER_TESTING, "Test").Rows);
            Assert.Empty(Server.Table(SQL_SERVER_TESTING, "TestResults").Rows);
        }

        [Fact]
        public void History_database_check_needs_a_connection()
        {
            // Without a connection the check fails; after a connect it passes.
            Assert.False(Manager.Check_history_data_connection());

            Manager.Sql_server_connect();

            Assert.True(Manager.Check_history_data_connection());
        }
    }
}

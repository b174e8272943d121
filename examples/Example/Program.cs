/*
 * Runs Manager's jobs one after another against in-process objects and prints each event that
 * Manager publishes. Main first subscribes Print_event. It puts the SqlServerStandIn built by
 * Start_sql_server into SqlAPI.Provider_factory before connecting, points the priority URL at a
 * local PriorityStandIn, and swaps an AteStandIn and a RobotStandIn into the communication devices
 * of the ATE and robot APIs. Each step sets Manager's static state before the call that reads it,
 * so the steps depend on their order, and the BIT id 12 and port COM5 recur across them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Server;
using Server.API;
using StandIns;
using static Server.GlobalVariables;

namespace Example
{
    /// <summary>
    /// Plays the front end's part: prints every event that the back end publishes while it runs
    /// its jobs on the stand-ins.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Formats one field value for Print_event, recursing into collections: a list of 1 and 2
        /// prints as [1, 2], and a list holding "a" prints as ["a"]. The string case must come
        /// before the IEnumerable case, since a string is a sequence of chars and would otherwise
        /// print as a bracketed list of characters.
        /// </summary>
        private static string Describe(object value)
        {
            switch (value)
            {
                case null:
                    return "null";
                case DataTable table:
                    return table.Rows.Count + " rows";
                case ResponseInfoType response_info:
                    // Only the first ten parameter words are shown, and ", ..." is appended even
                    // when there are fewer.
                    return "[" + string.Join(", ", response_info.api_parameters.Take(10).Select(parameter => parameter.parameter)) + ", ...]";
                case string text:
                    return "\"" + text + "\"";
                case IEnumerable items:
                    return "[" + string.Join(", ", items.Cast<object>().Select(Describe)) + "]";
                default:
                    return value.ToString();
            }
        }

        /// <summary>
        /// Prints the type name and then each public field whose value is not null. A
        /// BurningResponseEvent built with true and "done" prints as BurningResponseEvent: Success
        /// = True, Message = "done".
        /// </summary>
        private static void Print_event(object published_event)
        {
            Console.WriteLine(published_event.GetType().Name + ": " + string.Join(", ", published_event.GetType().GetFields()
                .Where(field => field.GetValue(published_event) != null).Select(field => field.Name + " = " + Describe(field.GetValue(published_event)))));
        }

        /// <summary>
        /// Columns and types are matched by index, so types needs at least as many entries as
        /// columns. Each row's values fill the columns by position and must fit their types, with
        /// DBNull.Value for an empty cell.
        /// </summary>
        private static DataTable Table(string name, string[] columns, Type[] types, params object[][] rows)
        {
            DataTable table = new DataTable(name);
            for (int index = 0; index < columns.Length; index++)
                table.Columns.Add(columns[index], types[index]);
            foreach (object[] row in rows)
                table.Rows.Add(row);
            return table;
        }

        private static SqlServerStandIn Start_sql_server()
        {
            SqlServerStandIn server = new SqlServerStandIn();
            // BITID 12 is the BIT test that Main later asks the robot for; RobotStandIn holds a
            // result under the same key.
            server.Add_table(SQL_SERVER_TESTING, Table("BIT", new[] { "TestID", "RobotType", "RobotConfiguration", "BITID", "TestName", "SoftwareReleaseID", "SoftwareTestID", "MainboardID", "APIVersionID" },
                new[] { typeof(long), typeof(int), typeof(string), typeof(int), typeof(string), typeof(int), typeof(int), typeof(int), typeof(int) }, new object[] { 1L, 1, "1,", 12, "Wheels", 5, 1, 3, 4 }));
            server.Add_table(SQL_SERVER_TESTING, Table("BITInputParam", new[] { "TestID", "Input Param 1 Name", "Input Param 1 Value", "Input Param 2 Name", "Input Param 2 Value", "Input Param 3 Name" },
                new[] { typeof(long), typeof(string), typeof(int), typeof(string), typeof(int), typeof(string) }, new object[] { 1L, "Test number", 12, "Speed", 30, DBNull.Value }));
            server.Add_table(SQL_SERVER_TESTING, Table("BITOutputParams", new[] { "TestID", "Output Param 1 Name", "Output Param 2 Name" }, new[] { typeof(long), typeof(string), typeof(string) }, new object[] { 1L, "Current", DBNull.Value }));
            server.Add_table(SQL_SERVER_TESTING, Table("BITErrorMessages", new[] { "TestID", "ErrorID", "Message" }, new[] { typeof(long), typeof(int), typeof(string) }, new object[] { 1L, 0, "Left wheel stalled" }));
            server.Add_table(SQL_SERVER_TESTING, Table("Test", new[] { "TestID", "TestName", "RobotType" }, new[] { typeof(int), typeof(string), typeof(int) }, new object[] { 1, "Drive", 1 }, new object[] { 2, "Charge", 1 }));
            // DefaultCOM COM5 is the port that the RobotStandIn in Main is created on.
            server.Add_table(SQL_SERVER_TESTING, Table("TestDevice", new[] { "TestDeviceID", "TestID", "ConnectionTypeID", "DeviceType", "RobotType", "DeviceName", "DefaultCOM" },
                new[] { typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(string), typeof(string) }, new object[] { 1, 1, 1, 0, 1, "Robot", "COM5" }));
            server.Add_table(SQL_SERVER_TESTING, Table("TestCommand", new[] { "TestID", "CommandID", "CommandName" }, new[] { typeof(int), typeof(int), typeof(string) }, new object[] { 1, 1, "Drive forward" }, new object[] { 2, 1, "Dock" }));
            server.Add_table(SQL_SERVER_ROBOTOOLS, Table("Translations", new[] { "Key", "English" }, new[] { typeof(string), typeof(string) }, new object[] { "Start", "Start" }, new object[] { "Stop", "Stop" }));
            return server;
        }

        /// <summary>
        /// Binding to port 0 lets the system choose a free loopback port, whose number is read back
        /// before the listener stops.
        /// </summary>
        private static int Free_port()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static void Main()
        {
            Manager.Event_published += Print_event;

            Console.WriteLine("== Sql_server_connect() and a reference-table read");
            // The provider must be set before Sql_server_connect. Because C# evaluates the
            // operands of the concatenation left to right, the connect call runs before
            // Tests_type_table is read.
            SqlAPI.Provider_factory = Start_sql_server();
            Console.WriteLine("connected: " + Manager.Sql_server_connect() + ", tests: " + string.Join(", ", Tests_type_table.Select(test => test.Test_name + " (" + test.Test_commands.Count + " command)")));
            Manager.Get_language_table();

            Console.WriteLine("== Check_robot_type_vs_priority");
            string prefix = "http://127.0.0.1:" + Free_port() + "/RobotData/";
            using (PriorityStandIn priority = new PriorityStandIn(prefix))
            {
                // The record for this serial has 18 lines: Field1= through Field17= with empty
                // values, then Platform=RC Robot.
                priority.Records["C1751024068"] = Enumerable.Range(1, 17).Select(line => "Field" + line + "=").Concat(new[] { "Platform=RC Robot" }).ToList();
                Server.Properties.Settings.Default.Priority_url = prefix + "?serial=";
                Console.WriteLine("robot type: " + Manager.Check_robot_type_vs_priority("C1751024068"));
            }

            Console.WriteLine("== Set_garden_parameters and Get_ate_parameter");
            Manager.Ate_api = new AteAPI(ConnectionType.Serial_port, "COM7") { Communication_device = new AteStandIn() };
            Manager.Ate_api.Communication_device.Open(1, true);
            // Ate_config_garden sends message 2 with data 1, 1, 0, 0: Separated_zone is 1, Long is
            // 1, One_ohm is 0, and false leaves the garden wire cut.
            Manager.Set_garden_parameters(AteAPI.GardenType.Separated_zone, AteAPI.GardenLength.Long, AteAPI.WireThickness.One_ohm, false);
            Manager.Get_ate_parameter();

            Console.WriteLine("== A BIT request to the robot");
            RobotStandIn robot = new RobotStandIn("COM5");
            // Input 30 matches the Speed value in BITInputParam. Errors 1 sets only bit 0, which
            // is the ErrorID of the one row in BITErrorMessages.
            robot.Bit_results[12] = new RobotStandIn.Bit_result { Inputs = new[] { 30 }, Outputs = new[] { 640 }, Errors = 1 };
            robot.Open(1, true);
            Manager.Robot_info.Robot_type = RobotType.RS_robot;
            Manager.Robot_api = new RsAPI { Communication_device = robot };
            RobotAPI.Bit_test_id = 12;
            // The data is the test id as a big-endian word: bytes 0 and 12 make 0x000C, which is
            // 12, the same value as Bit_test_id.
            Manager.Robot_api.Robot_send_api_message(API_Device_To_Mainboard_Messages.Bit, new byte[] { 0, 12 });

            Console.WriteLine("== An RK burn of a small .rks package");
            string folder = Path.Combine(Path.GetTempPath(), "example_rks");
            Directory.CreateDirectory(folder);
            // Writes 1000 bytes that count from 0 to 255 and wrap back to 0, since the cast to
            // byte keeps only the low eight bits.
            File.WriteAllBytes(Path.Combine(folder, "controller.bin"), Enumerable.Range(0, 1000).Select(value => (byte)value).ToArray());
            Packer.Packer_rks_file(new List<PackerFile> { new PackerFile(PackerFile.PackerTargetType.Controller, "STM32", Path.Combine(folder, "controller.bin"), 0, 0x8000000, 1, 0, 0) },
                Path.Combine(folder, "example.rks"), "example");
            Manager.Robot_connection_enable = true;
            Manager.Robot_api = new RkAPI(ConnectionType.Serial_port, "COM5") { Communication_device = robot };
            // Wait blocks Main until the burn's task ends; without it Main would return while the
            // burn is still running.
            Manager.Burn_new_software_verion(RobotType.RK_robot, "115200", Path.Combine(folder, "example.rks"), null, true).Wait();
        }
    }
}

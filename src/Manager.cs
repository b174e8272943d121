/*
 * Serves as the static hub between a robot front end, the robot, firmware programmers and SQL
 * Server. Work is reported through Publish, and failures go to a daily log. BIT error and warning
 * bitmasks become message lists by lookup in Bit_error_messages_table, with a generic text for any
 * bit the table lacks. The robot is reached through the shared Robot_api for dummy checks,
 * telemetry and a periodic timer. Burn_new_software_verion releases the robot's port and picks one
 * of three programming paths by robot type. Sql_server_connect loads the tables in Db_tables and
 * sets Remote_sql_server_connection, and the stored procedure methods check that flag before they
 * act.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Management;
using System.Windows.Forms;
using STM_Software_Programmer;
using SW_Version_Programmer;
using System.Threading.Tasks;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using Server.Events;
using System.IO.Compression;

namespace Server
{
    public static partial class Manager
    {
        #region Fields
        /// <summary>
        /// The front end listens here for everything that Publish sends.
        /// </summary>
        public static event Action<object> Event_published;

        public static GlobalVariables.ProjectType Project_type = GlobalVariables.ProjectType.Robotools;
        /// <summary>
        /// The assembly version as text, stored as ClientVersion on every uploaded test result.
        /// </summary>
        public static string App_version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        /// <summary>
        /// Set true by a successful server connect. Set false when every server fails or when a
        /// table loader throws.
        /// </summary>
        public static bool Network_connection;
        /// <summary>
        /// The only gate of the stored procedure methods: while it is false they return without
        /// doing anything.
        /// </summary>
        public static bool Remote_sql_server_connection;
        /// <summary>
        /// Replaced on every server attempt, so after a failed connect it holds the last server
        /// tried. The stored procedure methods cast it to API.SqlAPI.
        /// </summary>
        public static DatabaseAPI Database_api;
        /// <summary>
        /// The tables loaded at start, in load order: the BIT table before the tables that look
        /// up its tests, and the tests before their devices and commands.
        /// </summary>
        public static List<GlobalVariables.DbTablesType> Db_tables = new List<GlobalVariables.DbTablesType>
        {
            new GlobalVariables.DbTablesType(GlobalVariables.SQL_SERVER_TESTING, GlobalVariables.SQL_SERVER_TABLE_NAME_TESTING_BIT, Insert_bit_table_to_list),
            new GlobalVariables.DbTablesType(GlobalVariables.SQL_SERVER_TESTING, GlobalVariables.SQL_SERVER_TABLE_NAME_TESTING_BIT_INPUT_PARAM, Insert_bit_input_param_table_to_list_new),
            new GlobalVariables.DbTablesType(GlobalVariables.SQL_SERVER_TESTING, GlobalVariables.SQL_SERVER_TABLE_NAME_TESTING_BIT_OUTPUT_PARAM, Insert_bit_output_param_table_to_list_new),
            new GlobalVariables.DbTablesType(GlobalVariables.SQL_SERVER_TESTING, GlobalVariables.SQL_SERVER_TABLE_NAME_TESTING_BIT_ERROR_MESSAGES, Insert_bit_error_messages_table_to_list_new),
            new GlobalVariables.DbTablesType(GlobalVariables.SQL_SERVER_TESTING, GlobalVariables.SQL_SERVER_TABLE_NAME_TESTING_TEST, Insert_tests_type_table_to_list_new),
            new GlobalVariables.DbTablesType(GlobalVariables.SQL_SERVER_TESTING, GlobalVariables.SQL_SERVER_TABLE_NAME_TESTING_TEST_DEVICE, Insert_test_devices_table_to_list_new),
            new GlobalVariables.DbTablesType(GlobalVariables.SQL_SERVER_TESTING, GlobalVariables.SQL_SERVER_TABLE_NAME_TESTING_TEST_COMMAND, Insert_test_commands_table_to_list_new,
                new List<string> { GlobalVariables.SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_TEST_ID, GlobalVariables.SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_COMMAND_ID })
        };
        /// <summary>
        /// Sql_server_get_tables appends one entry per loaded table on each successful connect.
        /// Each entry holds the table's data and its last update time, and "[Mail Configuration]"
        /// is left out.
        /// </summary>
        public static List<GlobalVariables.LocalDatabaseBackupType> Remote_sql_server_tables_to_backup = new List<GlobalVariables.LocalDatabaseBackupType>();
        /// <summary>
        /// The robot channel used by every robot message and every burn. The RK burn path replaces
        /// it with a new serial RkAPI when Robot_connection_enable is false.
        /// </summary>
        public static RobotAPI Robot_api;
        /// <summary>
        /// Robot_type selects the BIT message rows, and Cpu_memory_size goes into the programmer
        /// arguments of a burn.
        /// </summary>
        public static GlobalVariables.RobotConfigurationInfo Robot_info = new GlobalVariables.RobotConfigurationInfo();
        /// <summary>
        /// Read only by the RK burn path, which builds its own serial API when this is false.
        /// </summary>
        public static bool Robot_connection_enable;
        public static AteAPI Ate_api;
        public static DockingStationAPI Docking_station_api;
        public static bool Ble_dongle_driver_install;

        // Times in milliseconds.
        public const int SHORT_TIME_FOR_ROBOT_RESPONSE = 200;
        /// <summary>
        /// Used as the interval between progress readings while an RS or RC robot is being
        /// programmed.
        /// </summary>
        public const int LONG_TIME_FOR_ROBOT_RESPONSE = 1000;
        /// <summary>
        /// Used as the wait between attempts to reopen the port after an RX or RT burn, and once
        /// more before reading telemetry.
        /// </summary>
        public const int ROBOT_CHECK_CONNECTION_ROBOT_DISCONNECTED_DEFAULT_TIME = 1000;
        /// <summary>
        /// The period of the telemetry timer, and the time given to the robot to answer after an RX
        /// or RT burn.
        /// </summary>
        public const int ROBOT_GET_MESSAGES_DEFAULT_TIME = 1000;
        #endregion Fields

        #region Methods
        #region Events and log
        /// <summary>
        /// With no subscriber the null-conditional drops the event silently. Subscribers run
        /// synchronously on the caller's thread, so a slow handler delays timer callbacks and burns
        /// alike.
        /// </summary>
        public static void Publish(object published_event)
        {
            Event_published?.Invoke(published_event);
        }

        /// <summary>
        /// Wraps a plain text in a UserNotificationEvent whose other strings are empty and whose
        /// flag is false.
        /// </summary>
        public static void Send_notifications(string message)
        {
            Publish(new UserNotificationEvent(message, "", "", "", false, ""));
        }

        /// <summary>
        /// Logs the exception in one line. It never throws, because it is called from catch
        /// blocks.
        /// </summary>
        public static void Catch_exception(Exception exception, string function_name = "", int line = 0, string description = "")
        {
            try
            {
                Add_line_to_log_file("Exception", function_name + " (" + line + ") " + description + ": " + exception.Message);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Appends a time-stamped line to the day's file in the Logs folder of the project type's
        /// local folder. Logging must never stop the caller, so a failure to write is ignored.
        /// </summary>
        public static void Add_line_to_log_file(string title, string text)
        {
            try
            {
                // Robotest and Devtools have their own folders. Any other project type, Robotools
                // included, writes to the Robotools local folder.
                string local_folder = Project_type == GlobalVariables.ProjectType.Robotest ? GlobalVariables.ROBOTESTS_LOCAL_FOLDER :
                    Project_type == GlobalVariables.ProjectType.Devtools ? GlobalVariables.RNDTOOLS_LOCAL_FOLDER : GlobalVariables.ROBOTOOLS_LOCAL_FOLDER;
                // The parts are joined by plain concatenation, so the folder constants must carry
                // their own path separators.
                string logs_folder = local_folder + GlobalVariables.LOGS_FOLDER_NAME;
                // Needed before the first write of a new install. It does nothing when the folder
                // already exists.
                Directory.CreateDirectory(logs_folder);
                // The date in the file name and the time in the line both come from local time. At
                // 14:03:05.120, a title "Exception" gives a line starting "14:03:05.120 Exception
                // - ", in that day's yyyy-MM-dd.txt file.
                File.AppendAllText(logs_folder + DateTime.Now.ToString("yyyy-MM-dd") + ".txt", DateTime.Now.ToString("HH:mm:ss.fff") + " " + title + " - " + text + Environment.NewLine);
            }
            catch (Exception) { }
        }
        #endregion Events and log

        #region Bit
        /// <summary>
        /// Collects the numbers of the set error bits and the texts of the set error and warning
        /// bits for the robot's type, then publishes the whole result.
        /// </summary>
        public static void Test_result_handler(int bit_test_id, List<string> param_names, List<int> param_values, long test_errors, long test_warnings, bool test_performed, GlobalVariables.TestCommandType test_command = null, string response_time = "", GlobalVariables.TestType test = null, List<int> bit_output_values = null)
        {
            // The three shared lists are replaced on each call, so GlobalVariables holds only the
            // latest result. The published event carries these same list objects.
            GlobalVariables.Bit_test_errors_bit = new List<int>();
            GlobalVariables.Bit_errors_messages = new List<string>();
            GlobalVariables.Bit_warnings_messages = new List<string>();
            // Sixty-four steps cover every bit of a long, so bit 63 of a negative mask is checked
            // too.
            for (int bit = 0; bit < 64; bit++)
            {
                // For example, test_errors = 5 (binary 101) sets bits 0 and 2, so
                // Bit_test_errors_bit becomes [0, 2] and two error messages are added.
                if ((test_errors >> bit & 1) == 1)
                {
                    GlobalVariables.Bit_test_errors_bit.Add(bit);
                    // A bit with no table row still yields a message, such as "Error bit 2", so
                    // each set error bit gives exactly one message.
                    GlobalVariables.Bit_errors_messages.Add(Bit_error_message(bit_test_id, bit) ?? "Error bit " + bit);
                }
                // Warnings use the same message table, keyed by the same bit numbers, but their
                // bit numbers are not kept in a list.
                if ((test_warnings >> bit & 1) == 1)
                    GlobalVariables.Bit_warnings_messages.Add(Bit_error_message(bit_test_id, bit) ?? "Warning bit " + bit);
            }
            // Everything the front end needs travels in the one event: the raw masks, the
            // parameters and both message lists.
            Publish(new TestResultEvent(bit_test_id, param_names, param_values, test_errors, test_warnings, test_performed, test_command, response_time, test, bit_output_values, GlobalVariables.Bit_errors_messages, GlobalVariables.Bit_warnings_messages));
        }

        /// <summary>
        /// The message of the BIT for this robot type and bit number, or null when the table has
        /// none.
        /// </summary>
        private static string Bit_error_message(int bit_test_id, int bit)
        {
            // A row must match the BIT id, the robot type cast to int and the bit number, and Find
            // takes the first such row. A null table, no match or a null message text all give
            // null.
            return GlobalVariables.Bit_error_messages_table?.Find(message => message.Bit_id == bit_test_id && message.robot_type == (int)Robot_info.Robot_type && message.error_bit_number == bit)?.message;
        }
        #endregion Bit

        #region Robot
        /// <summary>
        /// At most one telemetry timer exists. Robot_enable_periodic_communication disposes the old
        /// one before it makes another.
        /// </summary>
        private static System.Threading.Timer Robot_periodic_timer;

        /// <summary>
        /// True when the robot answers a Dummy message within the timeout.
        /// </summary>
        public static bool Robot_dummy(int timeout)
        {
            // The result is whatever Robot_send_api_message reports for a Dummy message with no
            // payload.
            return Robot_api.Robot_send_api_message(GlobalVariables.API_Device_To_Mainboard_Messages.Dummy, null, timeout);
        }

        /// <summary>
        /// The robot's telemetry words land in Robot_api.Response_info[2].
        /// </summary>
        public static bool Get_robot_telemetry()
        {
            // No timeout is passed, so the send uses the API's own default wait.
            return Robot_api.Robot_send_api_message(GlobalVariables.API_Device_To_Mainboard_Messages.Telemetry, null);
        }

        /// <summary>
        /// Sends Dummy messages until the robot answers or the time is up, for a robot that may
        /// still be starting.
        /// </summary>
        public static bool Wait_for_robot_response(bool show_message, int timeout)
        {
            // The deadline is measured from the call, in local time.
            DateTime end_time = DateTime.Now.AddMilliseconds(timeout);
            // A do-while makes at least one attempt, even with a timeout of 0. The deadline is
            // checked only after each attempt of up to 200 ms, so the total can run past the
            // timeout by one attempt. A 1000 ms timeout allows about five silent attempts.
            do
            {
                if (Robot_dummy(SHORT_TIME_FOR_ROBOT_RESPONSE))
                    return true;
            } while (DateTime.Now < end_time);
            // The user is told only once, after every attempt has failed.
            if (show_message)
                Send_notifications("There is no response from the robot.");
            return false;
        }

        /// <summary>
        /// Reads the telemetry every ROBOT_GET_MESSAGES_DEFAULT_TIME, starting after delay ms,
        /// until it is called with false.
        /// </summary>
        public static void Robot_enable_periodic_communication(bool enable, int delay)
        {
            // Disposing first means a call with true replaces a running timer rather than adding a
            // second one. A call with false only stops the timer.
            Robot_periodic_timer?.Dispose();
            Robot_periodic_timer = null;
            // The first read comes after delay ms and later ones every
            // ROBOT_GET_MESSAGES_DEFAULT_TIME. A System.Threading.Timer runs callbacks on pool
            // threads and can start one while a slow one is still running.
            if (enable)
                Robot_periodic_timer = new System.Threading.Timer(state =>
                {
                    // An exception on the timer's thread would end the program.
                    try { Get_robot_telemetry(); }
                    catch (Exception e) { Catch_exception(e, "Robot_enable_periodic_communication"); }
                }, null, delay, ROBOT_GET_MESSAGES_DEFAULT_TIME);
        }
        #endregion Robot

        #region Files
        /// <summary>
        /// Extracts every entry of the zip into the folder, overwriting the files already there.
        /// </summary>
        public static void Extract_zip_file(string zip_path, string folder)
        {
            // The using block closes the archive even if an extraction throws. Any exception goes
            // to the caller, since nothing here catches it.
            using (ZipArchive archive = ZipFile.OpenRead(zip_path))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    // Entries with folder parts in FullName land in matching subfolders under the
                    // target folder.
                    string destination = Path.Combine(folder, entry.FullName);
                    // Parent folders are created for every entry, folder entries included, before
                    // any file is written.
                    Directory.CreateDirectory(Path.GetDirectoryName(destination));
                    // Entries without a name are folders.
                    if (entry.Name != "")
                        entry.ExtractToFile(destination, true);
                }
            }
        }
        #endregion Files

        #region Burn
        /// <summary>
        /// Reports its outcome only through BurningResponseEvent and never throws, because the
        /// outer catch takes every exception. The body has no await, so it runs to the end on the
        /// caller's thread with Thread.Sleep waits. The returned Task is complete by the time it
        /// comes back.
        /// </summary>
        public static async Task Burn_new_software_verion(GlobalVariables.RobotType robot_type, string baud_rate, string path, string com_port = null, bool verify = false)
        {
            // The baud rate is saved to the settings before any burn step, so it is stored even
            // when the burn fails.
            Properties.Settings.Default.update_version_baud_rate = baud_rate;
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Upgrade();
            try
            {
                // Only 2 counts as success in the RS/RC and RX/RT paths. Every other value is
                // reported as a failure.
                int update_result = 0;
                // The eight strings handed to the programmer: the verify flag, the file path, the
                // port and the baud rate, plus fixed or derived values.
                string[] update_version_data = new string[8];
                // The port name has to be read before the device is closed, so the programmer can
                // open the same port.
                if (com_port == null)
                    com_port = Robot_api.Communication_device.Get_port_name();
                // After one close and a 200 ms pause, Close is repeated every 50 ms until it
                // reports success. The programmer can then open the port.
                Robot_api.Communication_device.Close("Burn_new_software_verion");
                Thread.Sleep(200);
                while (!Robot_api.Communication_device.Close("Burn_new_software_verion"))
                {
                    Thread.Sleep(50);
                }
                path.Replace("\\\\", "\\");
                update_version_data[0] = verify.ToString();
                update_version_data[1] = path;
                update_version_data[2] = com_port;
                update_version_data[3] = "True";
                update_version_data[4] = "COMPort";
                update_version_data[5] = baud_rate;
                update_version_data[6] = Robot_info.Cpu_memory_size.GetHashCode().ToString();
                update_version_data[7] = "1";
                Add_line_to_log_file("Start Burning Process", "Robot Type - " + robot_type.ToString() + ", Burning Path - " + path + ", Com - " + com_port + ", baud_rate - " + baud_rate);

                // RS and RC robots use SW_Version_Programmer, and RX and RT robots use
                // STM_Software_Programmer. RK robots use the packer and RkSoftwareProgrammer. Any
                // other type burns nothing and gets only the final notification.
                switch (robot_type)
                {
                    case GlobalVariables.RobotType.RS_robot:
                    case GlobalVariables.RobotType.RC_robot:
                        try
                        {
                            SW_Version_Programmer.FormMain software_programer = new SW_Version_Programmer.FormMain(update_version_data);
                            software_programer.Start_programming();
                            // While m_result stays 1, the progress is published about once a
                            // second. For example, 30 of 120 pages received gives 25.0.
                            while (software_programer.m_result == 1)
                            {
                                Thread.Sleep(LONG_TIME_FOR_ROBOT_RESPONSE);
                                uint received_pages = software_programer.Get_received_pages_number();
                                uint total_pages = software_programer.Get_total_pages_number();
                                // The product is taken in uint before the conversion to double.
                                double progress = (double)(received_pages * 100) / total_pages;
                                Publish(new UpdateProgressBarEvent(GlobalVariables.ProcesState.burn, progress));
                            }
                            // A short pause before the final m_result is read.
                            Thread.Sleep(SHORT_TIME_FOR_ROBOT_RESPONSE);
                            update_result = software_programer.m_result;
                            // The port is reopened for normal robot traffic whatever the result,
                            // before the result is reported.
                            Robot_api.Communication_device.Open(5, false);
                            Thread.Sleep(300);
                            // The result 2 is the only one reported as success.
                            if (update_result == 2)
                            {
                                Publish(new BurningResponseEvent(true, ""));
                                Add_line_to_log_file("Burning Finish Success", "");
                            }
                            else
                            {
                                // The failure text is the programmer's own message when it has
                                // one, or else the number of the result: for example "3" when the
                                // message is empty.
                                if (software_programer.user_info_str != "")
                                {
                                    Add_line_to_log_file("Burning Finish Failed", software_programer.user_info_str);
                                    Publish(new BurningResponseEvent(false, software_programer.user_info_str));
                                }
                                else
                                {
                                    Add_line_to_log_file("Burning Finish Failed", software_programer.user_info_str);
                                    Publish(new BurningResponseEvent(false, update_result.ToString()));
                                }
                            }
                        }
                        catch (ThreadAbortException e)
                        {
                            // Both catch paths report failure and restart the telemetry timer at
                            // once. The normal path of this branch does not restart it.
                            Add_line_to_log_file("Burning Finish Failed", e.Message);
                            Publish(new BurningResponseEvent(false, ""));
                            Robot_enable_periodic_communication(true, 0);
                        }
                        catch (Exception e)
                        {
                            Add_line_to_log_file("Burning Finish Failed", e.Message);
                            // If the exception came before the final result was read,
                            // update_result is still 0, so the text is "0".
                            Publish(new BurningResponseEvent(false, update_result.ToString()));
                            Robot_enable_periodic_communication(true, 0);
                        }
                        break;
                    case GlobalVariables.RobotType.RX_robot:
                    case GlobalVariables.RobotType.RT_robot:
                        // Built outside the inner try, so a failing constructor is handled by the
                        // outer catch instead.
                        STM_Software_Programmer.FormMain stm_software_programmer = new STM_Software_Programmer.FormMain();
                        try
                        {
                            // The result is read once Software_version_program_start returns, with
                            // no polling and no progress events.
                            stm_software_programmer.Start(true, update_version_data);
                            stm_software_programmer.Software_version_program_start();
                            update_result = stm_software_programmer.m_result;
                        }
                        catch (Exception e)
                        {
                            // A programmer that fails to start leaves the burn failed, reported below.
                            Catch_exception(e, "Burn_new_software_verion");
                            // Setting 1 sends the code down the failure branch below, because only
                            // 2 counts as success.
                            update_result = 1;
                        }
                        bool connection_ok = false;
                        // Up to five attempts to reopen the port, one second apart. In the worst
                        // case this takes about five seconds plus the time of each Open.
                        for (int i = 0; i < 5; i++)
                        {
                            if (Robot_api.Communication_device.Open(5, false))
                            {
                                connection_ok = true;
                                break;
                            }
                            Thread.Sleep(ROBOT_CHECK_CONNECTION_ROBOT_DISCONNECTED_DEFAULT_TIME);
                        }
                        if (!connection_ok)
                        {
                            // The break leaves the switch, so the final UserNotificationEvent is
                            // still published after this failure.
                            Publish(new BurningResponseEvent(false, "Can't Open Comport"));
                            break;
                        }
                        // The telemetry result is ignored. Together with the pauses before and
                        // after it, this gives the new firmware time to come up before it is
                        // checked.
                        Thread.Sleep(ROBOT_CHECK_CONNECTION_ROBOT_DISCONNECTED_DEFAULT_TIME);
                        Get_robot_telemetry();
                        Thread.Sleep(1500);
                        if (update_result == 2)
                        {
                            connection_ok = false;
                            // Up to one second of silent dummy attempts, whose result is ignored.
                            // Only the three 300 ms dummy checks that follow decide between
                            // success and "Can't Communicate With The Robot".
                            Wait_for_robot_response(false, ROBOT_GET_MESSAGES_DEFAULT_TIME);
                            for (int i = 0; i < 3; i++)
                            {
                                if (Robot_dummy(300))
                                {
                                    Add_line_to_log_file("Burning Finish Success", "");
                                    connection_ok = true;
                                    Publish(new BurningResponseEvent(true, ""));
                                    break;
                                }
                            }
                            if (!connection_ok)
                                Publish(new BurningResponseEvent(false, "Can't Communicate With The Robot"));
                        }
                        else
                        {
                            // A result other than 2 is reported with an empty text, even though
                            // the port was reopened above.
                            Publish(new BurningResponseEvent(false, ""));
                        }
                        break;

                    case GlobalVariables.RobotType.RK_robot:
                        // force is true only for raw .hex or .bin input and is passed to every
                        // flash download. Ready .rks packages are sent without it.
                        bool force = false;
                        List<byte> file_byte_data = new List<byte>();
                        // EndsWith with no comparison argument is case-sensitive, so ".HEX" does
                        // not take this branch.
                        if (path.EndsWith(".hex") || path.EndsWith(".bin"))
                        {
                            force = true;
                            string rks_file_name = "rks_temp.rks";
                            List<GlobalVariables.PackerFile> packer_files = new List<GlobalVariables.PackerFile>();
                            // A .hex file is copied into the Temp folder and converted there, and
                            // path then points at the .bin beside it. For example,
                            // "x\controller_v1.hex" becomes Temp\controller_v1.hex and then
                            // Temp\controller_v1.bin.
                            if (path.Contains(".hex"))
                            {
                                File.Copy(path, "C:\\RenbeLio\\Robotools\\Project\\Files\\Temp\\" + Path.GetFileName(path), true);
                                path = "C:\\RenbeLio\\Robotools\\Project\\Files\\Temp\\" + Path.GetFileName(path);
                                Packer.Convert_hex_file_to_bin_file(path);
                                path = Path.ChangeExtension(path, null) + ".bin";
                            }

                            // The target is chosen by a case-sensitive substring search of the
                            // whole path, folders included, in the order controller, monitor, ui.
                            // If none matches, packer_files stays empty. The monitor entry differs
                            // from the other two only in its third numeric argument.
                            if (path.Contains("controller"))
                                packer_files.Add(new GlobalVariables.PackerFile(GlobalVariables.PackerFile.PackerTargetType.Controller, "STM32", path, 0, 0x8000000, 0, 0, 3));
                            else if (path.Contains("monitor"))
                                packer_files.Add(new GlobalVariables.PackerFile(GlobalVariables.PackerFile.PackerTargetType.Monitor, "STM32", path, 0x80000, 0x8000000, 0, 0, 3));
                            else if (path.Contains("ui"))
                                packer_files.Add(new GlobalVariables.PackerFile(GlobalVariables.PackerFile.PackerTargetType.UI_app, "STM32", path, 0, 0x8000000, 0, 0, 3));
                            // The package is written as rks_temp.rks in the Temp folder, named
                            // "rks_temp" after the part before the dot, and is then read back as
                            // bytes for flashing.
                            Packer.Packer_rks_file(packer_files, "C:\\RenbeLio\\Robotools\\Project\\Files\\Temp\\\\" + rks_file_name, rks_file_name.Split('.')[0]);
                            file_byte_data = File.ReadAllBytes("C:\\RenbeLio\\Robotools\\Project\\Files\\Temp\\\\" + rks_file_name).ToList();
                        }
                        else if (path.Contains(".rks"))
                            file_byte_data = File.ReadAllBytes(path).ToList();
                        else
                        {
                            // The port, closed at the start, is reopened before this early return.
                            // The return skips the final UserNotificationEvent.
                            Publish(new BurningResponseEvent(false, "You must choose rks file or files contains monitor or controller"));
                            Robot_api.Communication_device.Open(5, false);
                            return;
                        }

                        // Without an enabled robot connection, a new serial RkAPI on com_port
                        // replaces the shared Robot_api for this burn and after it.
                        if (!Robot_connection_enable)
                            Robot_api = new RkAPI(GlobalVariables.ConnectionType.Serial_port, com_port);
                        // The device field is passed by ref, so the programmer works on
                        // Robot_api's communication device field itself.
                        RkSoftwareProgrammer softwareProgrammer = new RkSoftwareProgrammer(ref Robot_api.Communication_device);
                        // Parses the firmware entries out of the package bytes. Each entry is
                        // flashed to its own target below.
                        List<Packer.Fw_file> fw_info = Packer.Unpack_fw_info(file_byte_data.ToArray());
                        // An empty firmware list means the package could not be unpacked, so the
                        // burn stops before the robot is put into programming mode, with the port
                        // open again for normal robot traffic.
                        if (fw_info.Count == 0)
                        {
                            Publish(new BurningResponseEvent(false, "Cannot generate burning file"));
                            Robot_api.Communication_device.Open(5, false);
                            return;
                        }
                        // The order matters. The port is opened and Software_Version_Burn is sent
                        // over the normal API first, then the device is switched to programmer
                        // mode. Closing, waiting three seconds and reopening then gives the robot
                        // time to enter programming mode.
                        softwareProgrammer.Communication_device.Open(5, false);
                        Thread.Sleep(SHORT_TIME_FOR_ROBOT_RESPONSE);
                        Dictionary<GlobalVariables.PackerFile.PackerTargetType, RkSoftwareProgrammer.RkSoftwareProgrammerResultType> result_from_rk_software_programmer = new Dictionary<GlobalVariables.PackerFile.PackerTargetType, RkSoftwareProgrammer.RkSoftwareProgrammerResultType>();
                        Thread.Sleep(SHORT_TIME_FOR_ROBOT_RESPONSE);
                        Robot_api.Robot_send_api_message(GlobalVariables.API_Device_To_Mainboard_Messages.Software_Version_Burn, null);
                        Thread.Sleep(SHORT_TIME_FOR_ROBOT_RESPONSE);
                        Robot_api.Communication_device.Set_programmer_mode(true);
                        softwareProgrammer.Communication_device.Close("Burn_new_software_verion");
                        Thread.Sleep(3000);//get the time it takes the robot to go into programming mode
                        softwareProgrammer.Communication_device.Open(5, false);
                        
                        
                        // If DFU does not start, the failure is reported, programmer mode is
                        // cleared and the method returns without the final notification.
                        if (!softwareProgrammer.Start_dfu())
                        {
                            Publish(new BurningResponseEvent(false, "there is no response from robot to start burning"));
                            Robot_api.Communication_device.Set_programmer_mode(false);
                            return;
                        }
                        // One download per firmware entry, with its result keyed by target. Two
                        // entries with the same target make Dictionary.Add throw, and the outer
                        // catch reports that as a failed burn.
                        foreach (Packer.Fw_file fw_file in fw_info)
                        {
                            result_from_rk_software_programmer.Add((GlobalVariables.PackerFile.PackerTargetType)fw_file.target, softwareProgrammer.Download_to_flash_buffer(fw_file, file_byte_data.ToArray(), force, true));
                        }
                        // DFU is closed after all the downloads, whatever their results.
                        softwareProgrammer.Finish_dfu();
                        // A result counts as a failure when its enum value is above Success.
                        List<KeyValuePair<GlobalVariables.PackerFile.PackerTargetType, RkSoftwareProgrammer.RkSoftwareProgrammerResultType>> result = result_from_rk_software_programmer.ToList().FindAll(error => error.Value > RkSoftwareProgrammer.RkSoftwareProgrammerResultType.Success);
                        // Success and failure both carry the text from Prepare_user_result_info.
                        // Only the flag differs.
                        if (result.Count > 0)
                        {
                            Publish(new BurningResponseEvent(false, softwareProgrammer.Prepare_user_result_info(result_from_rk_software_programmer)));
                        }
                        else
                            Publish(new BurningResponseEvent(true, softwareProgrammer.Prepare_user_result_info(result_from_rk_software_programmer)));
                        // Programmer mode is cleared after the result has been reported.
                        Robot_api.Communication_device.Set_programmer_mode(false);
                    break;
                }
                // Reached by every path that ends with break. Paths that return early skip it.
                Publish(new UserNotificationEvent("", "", "", "", true, ""));

            }
            catch (Exception ex)
            {
                // Any exception reports a failed burn with an empty text and clears programmer
                // mode before the exception is logged.
                Publish(new BurningResponseEvent(false, ""));
                Add_line_to_log_file("Burning Finish Failed", "");
                Robot_api.Communication_device.Set_programmer_mode(false);
                Catch_exception(ex, "Burn_new_software_verion", 6539, "");
            }
        }
        #endregion Burn

        #region SQL Server Database Methods
        /// <summary>
        /// The start of the database part: connects to the main server or else to a backup, then
        /// loads the Db_tables. False when no server answers.
        /// </summary>
        public static bool Sql_server_connect()
        {
            // The catalog follows the project type in the same way as the log folder. Any type
            // other than Robotest or Devtools uses the Robotools catalog.
            string catalog = Project_type == GlobalVariables.ProjectType.Robotest ? GlobalVariables.SQL_SERVER_ROBOTESTS :
                Project_type == GlobalVariables.ProjectType.Devtools ? GlobalVariables.SQL_SERVER_RNDTOOLS : GlobalVariables.SQL_SERVER_ROBOTOOLS;
            // The main server is tried first, then the two backups in order. The first that
            // connects is used and the rest are not tried.
            foreach (string dns_path in new[] { GlobalVariables.SQL_SERVER_DNS_MAIN, GlobalVariables.SQL_SERVER_DNS_BACKUP1, GlobalVariables.SQL_SERVER_DNS_BACKUP2 })
            {
                Database_api = new API.SqlAPI(new GlobalVariables.SqlParamType(dns_path, "", GlobalVariables.SQL_CLIENT_USERNAME, GlobalVariables.SQL_CLIENT_PASSWORD, GlobalVariables.SQL_SERVER_PORT, catalog));
                // The flags are set and the connection is logged before the tables are loaded. An
                // exception from Get_table leaves Sql_server_connect without a return value while
                // both flags are already true.
                if (Database_api.Connect("3"))
                {
                    Remote_sql_server_connection = true;
                    Network_connection = true;
                    Add_line_to_log_file("Sql Server Connection", dns_path);
                    // Each table is loaded through its own function in Db_tables order. Those
                    // functions catch their own errors, so bad data clears Network_connection but
                    // does not stop the connect from returning true.
                    Sql_server_get_tables(Database_api);
                    return true;
                }
            }
            // Both flags are cleared only after all three servers have failed.
            Remote_sql_server_connection = false;
            Network_connection = false;
            return false;
        }

        public static void Run_get_test_stored_procedure()
        {
            if (Remote_sql_server_connection)
            {
                try
                {
                    // The catalog change stays on the shared Database_api after the call.
                    // Sql_server_get_tables sets the catalog again for each table it loads.
                    Database_api.Database_initial_catalog = "SW_TESTING";
                    GlobalVariables.SQLTestingTableType SQL_testing_table_type = new GlobalVariables.SQLTestingTableType();
                    // @ClientID is the GetHashCode of the Project_type enum, the same value the
                    // other two procedures send.
                    SQL_testing_table_type.Proc_parameters.Add("@ClientID", Project_type.GetHashCode());

                    (Database_api as API.SqlAPI).RunStoredProc("dbo.usp_GetTest", SQL_testing_table_type.Proc_parameters, SQL_testing_table_type.Stored_proc_output_param);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Sends each test's summary and measured values as table-valued parameters in a single
        /// usp_InsertClientTestResult call. A failed upload is logged and the user is notified.
        /// </summary>
        public static void Run_insert_client_test_result_stored_procedure(List<GlobalVariables.TestType> tests)
        {
            // Without a server connection the results are dropped, with no notification and no
            // log.
            if (Remote_sql_server_connection)
            {
                try
                {
                    Database_api.Database_initial_catalog = "SW_TESTING";

                    GlobalVariables.SQLTestingTableType SQL_testing_table_type = new GlobalVariables.SQLTestingTableType();
                    SQL_testing_table_type.Proc_parameters.Add("@ClientID", Project_type.GetHashCode());
                    // The procedure's output parameters are named here and read back by
                    // RunStoredProc.
                    SQL_testing_table_type.Stored_proc_output_param = new List<string> { "@ClientTestResultID", "@ClientTestResultDetailID" };

                    foreach (GlobalVariables.TestType test in tests)
                    {
                        // One summary row per test, each stamped with DateTime.Now as it is built,
                        // so rows of one upload can differ by milliseconds.
                        DataRow row = SQL_testing_table_type.TVP_client_test_result.NewRow();
                        row["TestID"] = test.Test_id;
                        row["ResultDate"] = DateTime.Now;
                        row["Result"] = test.Test_state;
                        row["ClientVersion"] = App_version;
                        row["StationName"] = test.Station_name;
                        // The first device of type Robot gives the connection type. A test with no
                        // robot device sends 0.
                        row["ConnectionType"] = (test.Devices.Find(device => device.Device_type == GlobalVariables.DeviceType.Robot) == null) ? 0 : test.Devices.Find(device => device.Device_type == GlobalVariables.DeviceType.Robot).Connection_type.GetHashCode();
                        row["AmbientTemperature"] = test.Ambient_temperature;
                        row["BatteryVoltage"] = test.Battery_voltage;
                        row["RobotType"] = test.Robot_type.GetHashCode();
                        row["RobotModelID"] = test.Robot_model_id;
                        row["RobotBrandID"] = test.Robot_brand_id;
                        row["RobotConfiguration"] = test.Current_robot_configuration;
                        row["RobotSerialNumber"] = test.Robot_serial_number;
                        row["MainboardSerial"] = test.Mainboard_serial_number;
                        row["SoftwareVersionRelease"] = test.Software_release_id;
                        row["SoftwareVersionTest"] = test.Software_test_id;
                        row["MonitorSoftwareVersionRelease"] = test.Monitor_release_id;
                        row["MonitorSoftwareVersionTest"] = test.Monitor_test_id;
                        row["UISoftwareVersion"] = test.UI_release_id;
                        row["BLESoftwareVersion"] = test.BLE_release_id;
                        SQL_testing_table_type.TVP_client_test_result.Rows.Add(row);
                        // Only commands marked Command_performed add detail rows. Each detail row
                        // holds just the parameter ID and the measured value.
                        foreach (GlobalVariables.TestCommandType test_command in test.Test_commands.FindAll(comm => comm.Command_performed == true))
                        {
                            foreach (GlobalVariables.TestCommandParamType test_param in test_command.Test_Results)
                            {
                                DataRow row1 = SQL_testing_table_type.TVP_client_test_result_details.NewRow();
                                row1["TestCommandParamsID"] = test_param.TestCommandParamID;
                                // A null Result_values is sent as an empty string, and any other
                                // value as its ToString text.
                                row1["MeasuredResult"] = (test_param.Result_values != null) ? test_param.Result_values.ToString() : "";
                                SQL_testing_table_type.TVP_client_test_result_details.Rows.Add(row1);
                            }
                        }
                    }
                    // Both table parameters are added after every row is built, so all tests go up
                    // in one procedure call.
                    SQL_testing_table_type.Proc_parameters.Add("@TVP_ClientTestResult", SQL_testing_table_type.TVP_client_test_result);
                    SQL_testing_table_type.Proc_parameters.Add("@TVP_ClientTestResultDetails", SQL_testing_table_type.TVP_client_test_result_details);

                    (Database_api as API.SqlAPI).RunStoredProc("dbo.usp_InsertClientTestResult", SQL_testing_table_type.Proc_parameters, SQL_testing_table_type.Stored_proc_output_param);
                }
                catch (Exception e)
                {
                    // The user is told before the exception is logged, and nothing is retried.
                    Send_notifications("The test results were not saved.");
                    Catch_exception(e, "Run_insert_client_test_result_stored_procedure");
                }
            }
        }

        /// <summary>
        /// Builds four table-valued parameters, for tests, devices, commands and command
        /// parameters, and sends them in one usp_BuildTest call. Failures notify the user and are
        /// logged.
        /// </summary>
        public static void Run_build_test_stored_procedure(List<GlobalVariables.TestType> tests)
        {
            if (Remote_sql_server_connection)
            {
                try
                {
                    Database_api.Database_initial_catalog = "SW_TESTING";

                    GlobalVariables.SQLTestingTableType SQL_testing_table_type = new GlobalVariables.SQLTestingTableType();
                    SQL_testing_table_type.Proc_parameters.Add("@ClientID", Project_type.GetHashCode());
                    SQL_testing_table_type.Stored_proc_output_param = new List<string> { "@TestID" };

                    foreach (GlobalVariables.TestType test in tests)
                    {
                        DataRow row = SQL_testing_table_type.TVP_test.NewRow();
                        row["TestName"] = test.Test_name;
                        row["RobotType"] = test.Robot_type.GetHashCode();
                        // The configurations are joined with a comma after each one. For example,
                        // [1, 3] gives "1,3," and an empty list gives "".
                        row["RobotConfiguration"] = test.Robot_configuration?.Aggregate("", (text, configuration) => text + configuration + ",");
                        row["RequiredLoops"] = test.Required_loops;
                        row["RequiredTime"] = test.Required_time;
                        row["SoftwareReleaseID"] = test.Software_release_id;
                        row["SoftwareTestID"] = test.Software_test_id;
                        row["MainboardID"] = test.Mainboard_id;
                        row["APIVersionID"] = test.Api_version_id;
                        SQL_testing_table_type.TVP_test.Rows.Add(row);

                        foreach (GlobalVariables.TestDeviceType test_device in test.Devices)
                        {
                            DataRow row1 = SQL_testing_table_type.TVP_test_device.NewRow();
                            // Device rows take the device's own Test_id, not the test being
                            // iterated.
                            row1["TestID"] = test_device.Test_id;
                            row1["TestDeviceID"] = test_device.Test_device_id;
                            row1["DeviceType"] = test_device.Device_type.GetHashCode();
                            row1["RobotType"] = test_device.Robot_type.GetHashCode();
                            row1["DeviceName"] = test_device.Device_name;
                            row1["DefaultCOM"] = test_device.Default_com;
                            SQL_testing_table_type.TVP_test_device.Rows.Add(row1);
                        }

                        foreach (GlobalVariables.TestCommandType test_command in test.Test_commands)
                        {
                            DataRow row2 = SQL_testing_table_type.TVP_test_command.NewRow();
                            // Command rows likewise take the command's own Test_id, and the
                            // parameter rows below take the parameter's own Test_id.
                            row2["TestID"] = test_command.Test_id;
                            row2["CommandID"] = test_command.Command_id;
                            row2["LoopID"] = test_command.Loop_id;
                            row2["TestDeviceID"] = test_command.Device_id;
                            row2["CommandFunctionID"] = test_command.Command_function.GetHashCode();
                            row2["CommandName"] = test_command.Command_name;
                            row2["APIMessageID"] = test_command.Api_message_id;
                            row2["APIMessageType"] = test_command.Api_message_type;
                            row2["SubAPIMessageType"] = test_command.Sub_api_message_type;
                            row2["WaitForResult"] = test_command.Wait_for_result;
                            row2["CommandParameters"] = test_command.Parameters;
                            row2["UserMessage"] = test_command.User_message;
                            row2["ImagePath"] = test_command.Image_path;
                            row2["PassNextCommand"] = test_command.Pass_next_command;
                            row2["FailNextCommand"] = test_command.Fail_next_command;
                            row2["PassUserMessage"] = test_command.Pass_user_message;
                            row2["FailUserMessage"] = test_command.Fail_user_message;
                            row2["PassImagePath"] = test_command.Pass_Image_Path;
                            row2["FailImagePath"] = test_command.Fail_Image_Path;
                            row2["OkButtonText"] = test_command.Ok_button_text;
                            row2["CancelButtonText"] = test_command.Cancel_button_text;
                            row2["InternalCommandID"] = test_command.Internal_command_id;
                            row2["InternalTestID"] = test_command.Internal_test_id;
                            row2["MaxCommunicationRetry"] = test_command.Max_communication_retry;
                            row2["CommandDelay"] = test_command.Delay;
                            row2["IsCancelButtonStopTest"] = test_command.Is_cancel_button_stop_test;
                            SQL_testing_table_type.TVP_test_command.Rows.Add(row2);

                            foreach (GlobalVariables.TestCommandParamType test_command_param in test_command.Test_Results)
                            {
                                DataRow row3 = SQL_testing_table_type.TVP_test_command_params.NewRow();
                                // Same trailing-comma format as RobotConfiguration. For example,
                                // [0, 5] gives "0,5," and no expected values give "".
                                string expected_values = "";
                                foreach (int expected_value in test_command_param.Expected_values)
                                {
                                    expected_values += expected_value.ToString() + ",";
                                }
                                row3["TestID"] = test_command_param.Test_id;
                                row3["CommandID"] = test_command_param.Command_id;
                                row3["ParamIndex"] = test_command_param.Result_index;
                                row3["ParamName"] = test_command_param.Result_name;
                                row3["MinExpectedValue"] = test_command_param.Min_expected_value;
                                row3["MaxExpectedValue"] = test_command_param.Max_expected_value;
                                row3["AnalizeFunction"] = test_command_param.Analize_function.GetHashCode();
                                row3["SamplingTime"] = test_command_param.Sampling_time;
                                row3["SamplingNumber"] = test_command_param.Sampling_number;
                                row3["SamplingDelay"] = test_command_param.Sampling_delay;
                                row3["SamplingTimeout"] = test_command_param.Sampling_timeout;
                                row3["RequiredValueMin"] = test_command_param.Required_value_min;
                                row3["RequiredValueMax"] = test_command_param.Required_value_max;
                                row3["ExpectedValues"] = expected_values;
                                row3["InputMask"] = test_command_param.Input_mask;
                                row3["MaxRetry"] = test_command_param.Max_retry;
                                SQL_testing_table_type.TVP_test_command_params.Rows.Add(row3);
                            }
                        }
                    }
                    SQL_testing_table_type.Proc_parameters.Add("@TVP_Test", SQL_testing_table_type.TVP_test);
                    SQL_testing_table_type.Proc_parameters.Add("@TVP_TestDevice", SQL_testing_table_type.TVP_test_device);
                    SQL_testing_table_type.Proc_parameters.Add("@TVP_TestCommand", SQL_testing_table_type.TVP_test_command);
                    SQL_testing_table_type.Proc_parameters.Add("@TVP_TestCommandParams", SQL_testing_table_type.TVP_test_command_params);

                    (Database_api as API.SqlAPI).RunStoredProc("dbo.usp_BuildTest", SQL_testing_table_type.Proc_parameters, SQL_testing_table_type.Stored_proc_output_param);

                }
                catch (Exception e)
                {
                    // A failed build notifies the user and is logged. No partial result is kept
                    // here.
                    Send_notifications("The test was not created.");
                    Catch_exception(e, "Run_build_test_stored_procedure");
                }
            }
        }
        #endregion SQL Server Database Methods

        #region Internal Database functions
        /// <summary>
        /// Leaves destination unchanged when source is null or DBNull, or when the conversion
        /// throws. A nullable T converts to its underlying type. For example, source "42" with T
        /// int? gives 42, while "abc" leaves the old value.
        /// </summary>
        public static void Get_object_value<T>(ref T destination, object source)
        {
            if (source == null || source == DBNull.Value)
                return;
            Type t = typeof(T);
            t = Nullable.GetUnderlyingType(t) ?? t; // if it's nullable, get the underlying type ... other get type :)
            try
            {  destination = (T)Convert.ChangeType(source, t); }
            catch (Exception) { }
        }

        /// <summary>
        /// We need to save last updated date time for each table so we would know after connection
        /// which tables are different from last saved remote database tables.
        /// </summary>
        
        #region sql server db tables

        private static void Sql_server_get_tables(DatabaseAPI db_handler)
        {
            // Tables are loaded in Db_tables order, each after switching the catalog to its
            // database, and then passed to its save function. There is no try here, so a failed
            // Get_table stops the loop and goes to the caller.
            foreach (GlobalVariables.DbTablesType tables in Db_tables)
            {
                db_handler.Database_initial_catalog = tables.Db_name;
                DataTable table = db_handler.Get_table(tables.Table_name, tables.Column_name_for_sorting);
                tables.Save_table_function(table);
                // Every table except "[Mail Configuration]" is queued for backup together with its
                // last update time.
                if (tables.Table_name != "[Mail Configuration]")
                    Remote_sql_server_tables_to_backup.Add(new GlobalVariables.LocalDatabaseBackupType(tables.Db_name, tables.Table_name, table, db_handler.Get_last_updated_date_time(tables.Table_name)));
            }
        }

        /// <summary>
        /// The list is replaced before the try, so a failing row leaves only the rows parsed before
        /// it. Each (int) cast needs an int column, and any other type throws into the catch.
        /// </summary>
        public static void Insert_bit_input_param_table_to_list(DataTable data_table)
        {
            GlobalVariables.Bit_input_params_table = new List<GlobalVariables.BitTestInputParam>();
            try
            {
                foreach (DataRow row in data_table.Rows)
                {
                    GlobalVariables.BitTestInputParam param = new GlobalVariables.BitTestInputParam();
                    if (row["Product Family ID"] != DBNull.Value)
                        param.robot_type = (int)row["Product Family ID"];
                    if (row["Test ID"] != DBNull.Value)
                        param.Bit_id = (int)row["Test ID"];
                    if (row["Test Name"] != DBNull.Value)
                        param.test_name = row["Test Name"].ToString();
                    if (row["Software Release ID"] != DBNull.Value)
                        param.software_release_id = (int)row["Software Release ID"];
                    if (row["Software Test ID"] != DBNull.Value)
                        param.software_test_id = (int)row["Software Test ID"];
                    if (row["Mainboard ID"] != DBNull.Value)
                        param.mainboard_id = (int)row["Mainboard ID"];
                    if (row["API version ID"] != DBNull.Value)
                        param.api_version_id = (int)row["API version ID"];
                    // Parameters are read from 1 upward and stop at the first null name. For
                    // example, names in 1 and 2 and null in 3 give two parameters, even if 4 is
                    // filled. A parameter's value is cast without a DBNull check.
                    for (int i = 1; i <= GlobalVariables.SMART_TEST_MAX_INPUT_PARAM; ++i)
                    {
                        if (row["Input Param " + i + " Name"] != DBNull.Value)
                        {
                            GlobalVariables.BitTestInputParam.InputParam input_param = new GlobalVariables.BitTestInputParam.InputParam(row["Input Param " + i + " Name"].ToString(), (int)row["Input Param " + i + " Value"]);
                            param.input_params.Add(input_param);
                        }
                        else
                        {
                            break;
                        }
                    }

                    GlobalVariables.Bit_input_params_table.Add(param);
                }
            }
            catch (Exception e)
            {
                // Bad data clears Network_connection and tells the user. The function name and
                // number passed here only appear in the log line.
                Send_notifications("There is a problem with SQL data.");
                Network_connection = false;
                Catch_exception(e, "Insert_bit_input_param_table_to_list", 6889, "Insert Bit input param table");
            }
        }

        /// <summary>
        /// Same pattern as the input parameters: the list is replaced first, each field is set only
        /// when not DBNull, and a failure keeps the rows already read.
        /// </summary>
        public static void Insert_bit_output_param_table_to_list(DataTable data_table)
        {
            GlobalVariables.Bit_output_params_table = new List<GlobalVariables.BitTestOutputParam>();
            try
            {
                foreach (DataRow row in data_table.Rows)
                {
                    GlobalVariables.BitTestOutputParam param = new GlobalVariables.BitTestOutputParam();
                    if (row["Product Family ID"] != DBNull.Value)
                        param.robot_type = (int)row["Product Family ID"];
                    if (row["Test ID"] != DBNull.Value)
                        param.Bit_id = (int)row["Test ID"];
                    if (row["Test Name"] != DBNull.Value)
                        param.test_name = row["Test Name"].ToString();
                    // Output names follow the same rule: they are read in order and stop at the
                    // first null name, so later names are never seen.
                    for (int i = 1; i <= GlobalVariables.SMART_TEST_MAX_OUTPUT_PARAM; ++i)
                    {
                        if (row["Output Param " + i + " Name"] != DBNull.Value)
                        {
                            string output_param = row["Output Param " + i + " Name"].ToString();
                            param.output_param_names.Add(output_param);
                        }
                        else
                        {
                            break;
                        }
                    }
                    GlobalVariables.Bit_output_params_table.Add(param);
                }
            }
            catch (Exception e)
            {
                Send_notifications("There is a problem with SQL data.");
                Network_connection = false;
                Catch_exception(e, "Insert_bit_output_param_table_to_list", 6930, "Insert bit output param table");
            }
        }

        /// <summary>
        /// Fills the table that Bit_error_message searches. Rows are added even when fields are
        /// DBNull, and those fields keep their default values.
        /// </summary>
        public static void Insert_bit_error_messages_table_to_list(DataTable data_table)
        {
            GlobalVariables.Bit_error_messages_table = new List<GlobalVariables.BitTestErrorMessage>();
            try
            {
                foreach (DataRow row in data_table.Rows)
                {
                    GlobalVariables.BitTestErrorMessage param = new GlobalVariables.BitTestErrorMessage();
                    if (row["Product Family ID"] != DBNull.Value)
                        param.robot_type = (int)row["Product Family ID"];
                    if (row["Test ID"] != DBNull.Value)
                        param.Bit_id = (int)row["Test ID"];
                    if (row["Error Bit Number"] != DBNull.Value)
                        param.error_bit_number = (int)row["Error Bit Number"];
                    if (row["Message"] != DBNull.Value)
                        param.message = row["Message"].ToString();
                    // A row with no Message keeps a null text, which Test_result_handler replaces
                    // with its generic "Error bit" or "Warning bit" text.
                    GlobalVariables.Bit_error_messages_table.Add(param);
                }
            }
            catch (Exception e)
            {
                Send_notifications("There is a problem with SQL data.");
                Network_connection = false; 
                Catch_exception(e, "Insert_bit_error_messages_table_to_list", 6963, "Insert bit error messages table");
            }
        }
        #endregion sql server db tables
        #endregion Internal Database functions

        #endregion Methods
    }
}

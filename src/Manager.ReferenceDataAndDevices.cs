/*
 * Loads reference tables from SQL Server, checks robot records through PriorityAPI, and drives the
 * docking station, ATE and driver-install helpers, reporting results through Publish events. Each
 * table getter builds a SELECT from optional column and condition text, runs it through
 * Database_api and puts the result in one fixed slot of a LanguageTableEvent or
 * ServerSettingEvent. The Priority checks turn any exception into a negative result.
 * Get_history_data loads history only for RS, RC and RK robots before publishing. Driver installs
 * run a console installer while a WMI device-change watcher sets persisted settings flags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using static Server.GlobalVariables;
namespace Server
{
    public static partial class Manager
    {
        /// <summary>
        /// The condition is appended straight after the table name, so a non-empty value must start
        /// with a space: condition " WHERE Id = 3" gives "SELECT * FROM
        /// [SW_ROBOTOOLS].[dbo].[Translations] WHERE Id = 3". The result fills the first of the
        /// event's ten table slots, and the other slots are null.
        /// </summary>
        public static void Get_language_table(string columns = "*", string condition = "")
        {
            DataTable sql_result = Database_api.Send_query("SELECT " + columns + " FROM [SW_ROBOTOOLS].[dbo].[Translations]" + condition, 240);
            Publish(new Events.LanguageTableEvent(sql_result, null, null, null, null, null, null, null, null, null));
        }
        /// <summary>
        /// Same query pattern as Get_language_table. The stop reasons table goes in the fourth
        /// event slot.
        /// </summary>
        public static void Get_stop_reasons_table(string columns = "*", string condition = "")
        {
            DataTable sql_result = Database_api.Send_query("SELECT " + columns + " FROM [SW_DATA_GENERAL].[dbo].[Stop Reasons]" + condition, 240);
            Publish(new Events.LanguageTableEvent(null, null, null, sql_result, null, null, null, null, null, null));
        }

        /// <summary>
        /// Robot messages go in the sixth slot of LanguageTableEvent. Subscribers tell the tables
        /// apart by slot position, so the slot order must match the event's constructor.
        /// </summary>
        public static void Get_robot_messages_table(string columns = "*", string condition = "")
        {
            DataTable sql_result = Database_api.Send_query("SELECT " + columns + " FROM [SW_ROBOTOOLS].[dbo].[Robot Messages]" + condition, 240);
            Publish(new Events.LanguageTableEvent(null, null, null, null, null, sql_result, null, null, null, null));
        }

        /// <summary>
        /// Edge-near-wire-end reasons go in the eighth slot, one after the edge-end reasons in the
        /// seventh.
        /// </summary>
        public static void Get_edge_near_wire_end_reasons_table(string columns = "*", string condition = "")
        {
            DataTable sql_result = Database_api.Send_query("SELECT " + columns + " FROM [SW_DATA_GENERAL].[dbo].[Edge Near Wire End Reasons]" + condition, 240);
            Publish(new Events.LanguageTableEvent(null, null, null, null, null, null, null, sql_result, null, null));
        }
        /// <summary>
        /// Edge-end reasons go in the seventh slot.
        /// </summary>
        public static void Get_edge_end_reasons_table(string columns = "*", string condition = "")
        {
            DataTable sql_result = Database_api.Send_query("SELECT " + columns + " FROM [SW_DATA_GENERAL].[dbo].[Edge End Reasons]" + condition, 240);
            Publish(new Events.LanguageTableEvent(null, null, null, null, null, null, sql_result, null, null, null));
        }

        /// <summary>
        /// Departure disable reasons go in the fifth slot.
        /// </summary>
        public static void Get_departure_disable_reasons_table(string columns = "*", string condition = "")
        {
            DataTable sql_result = Database_api.Send_query("SELECT " + columns + " FROM [SW_DATA_GENERAL].[dbo].[Departure Disable Reasons]" + condition, 240);
            Publish(new Events.LanguageTableEvent(null, null, null, null, sql_result, null, null, null, null, null));
        }

        /// <summary>
        /// Operation stop states go in the ninth slot.
        /// </summary>
        public static void Get_operation_stop_states_table(string columns = "*", string condition = "")
        {
            DataTable sql_result = Database_api.Send_query("SELECT " + columns + " FROM [SW_DATA_GENERAL].[dbo].[Operation Stop States]" + condition, 240);
            Publish(new Events.LanguageTableEvent(null, null, null, null, null, null, null, null, sql_result, null));
        }

        /// <summary>
        /// Operation stop event types go in the tenth and last slot.
        /// </summary>
        public static void Get_operation_stop_event_types_table(string columns = "*", string condition = "")
        {
            DataTable sql_result = Database_api.Send_query("SELECT " + columns + " FROM [SW_DATA_GENERAL].[dbo].[Operation Stop Event Types]" + condition, 240);
            Publish(new Events.LanguageTableEvent(null, null, null, null, null, null, null, null, null, sql_result));
        }

        /// <summary>
        /// Unlike the other getters, the table name has no database prefix. The query therefore
        /// depends on the initial catalog set just before it, and that catalog setting stays on
        /// Database_api for later calls.
        /// </summary>
        public static void Get_software_version_table(string columns = "*", string condition = "")
        {

            Database_api.Database_initial_catalog = "SW_ROBOTOOLS";
            DataTable sql_result = Database_api.Send_query("SELECT " + columns + " FROM [Software Versions Beta]" + condition, 240);
            Publish(new Events.ServerSettingEvent(sql_result, null, null, null));
        }

        /// <summary>
        /// Points Database_api at the SW_ROBOTOOLS catalog, attempts a connection and logs the
        /// boolean outcome. Any exception is reported as false without being logged.
        /// </summary>
        public static bool Check_history_data_connection()
        {
            try
            {
                Database_api.Database_initial_catalog = "SW_ROBOTOOLS";
                bool result = Database_api.Connect("3");
                Add_line_to_log_file("Data History check Connection", result.ToString());
                return result;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Probes the PriorityAPI service with a fixed serial and a 3000 argument, then reads the
        /// part after '=' in the first returned line. Values "220" and "250" count as failure. A
        /// first line with no '=' throws at the split and lands in the catch, so it also yields
        /// false. So does an empty list.
        /// </summary>
        public static bool Check_priority_connection()
        {
            try
            {
                List<string> result = API.PriorityAPI.Get_all_robot_data_from_priority("RC1751024068", 3000);
                Add_line_to_log_file("Data History priority Connection", result[0]);
                if (result[0].Split('=')[1] == "220")
                    return false;
                if (result[0].Split('=')[1] == "250")
                    return false;
                else if (result[0] == "The remote name could not be resolved: 'testersmain.synodor.com'")
                    return false;
                return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// A null serial falls back to the connected robot's serial, and returns false when no
        /// robot is connected. The robot counts as known unless the second returned line matches
        /// one of three specific ErrorMsg texts. A list shorter than two entries throws and returns
        /// false.
        /// </summary>
        public static bool Check_robot_serial_vs_priority(string robot_serial_number = null)
        {
            try
            {
                if (robot_serial_number == null)
                {
                    if (Robot_info.Is_connected) robot_serial_number = Robot_info.Robot_serial_number;
                    else return false;
                }
                List<string> data = API.PriorityAPI.Get_all_robot_data_from_priority(robot_serial_number, 3000);
                if (data[0] == "The remote name could not be resolved: 'testersmain.synodor.com'")
                {
                    return false;
                }
                string err = data[1];
                return err != "ErrorMsg=No Data Found" && err != "ErrorMsg=Parameter input is not valid" && err != "ErrorMsg=You are not authorized to use this service,please contact LanviRel .";
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Prefers the twentieth returned line ("Platform=...") when the response has more than 19
        /// entries, and otherwise guesses from the serial text. Tests run in the order RS, RC, RX,
        /// RK, so the first match wins. Any exception, including a null serial, returns None and
        /// skips the log line.
        /// </summary>
        public static RobotType Check_robot_type_vs_priority(string robot_serial_number = null)
        {
            RobotType robot_type = RobotType.None;
            try
            {
                if (robot_serial_number == null && Robot_info.Is_connected) robot_serial_number = Robot_info.Robot_serial_number;
                List<string> data = API.PriorityAPI.Get_all_robot_data_from_priority(robot_serial_number);

                if (data.Count() > 19)
                {
                    switch (data[19])
                    {
                        case "Platform=RS Robot":
                            robot_type = RobotType.RS_robot;
                            break;
                        case "Platform=RC Robot":
                            robot_type = RobotType.RC_robot;
                            break;
                        case "Platform=RX Robot":
                            robot_type = RobotType.RX_robot;
                            break;
                        case "Platform=RK Robot":
                            robot_type = RobotType.RK_robot;
                            break;
                        // An unrecognised platform line uses only Contains checks, without the
                        // StartsWith fallback of the short-response branch. For example, "S123"
                        // resolves to RS_robot on a short response but stays None here.
                        default:
                            if (robot_serial_number.Contains("RS"))
                            {
                                robot_type = RobotType.RS_robot;
                            }
                            else if (robot_serial_number.Contains("RC"))
                            {
                                robot_type = RobotType.RC_robot;
                            }
                            else if (robot_serial_number.Contains("RX"))
                            {
                                robot_type = RobotType.RX_robot;
                            }
                            else if (robot_serial_number.Contains("RK"))
                            {
                                robot_type = RobotType.RK_robot;
                            }
                            break;
                    }
                }
                else
                {
                    // With a short response, a leading letter also counts. "C0042" becomes
                    // RC_robot because it has no "RS" and does not start with "S", then matches
                    // StartsWith("C").
                    if (robot_serial_number.Contains("RS") || robot_serial_number.StartsWith("S"))
                    {
                        robot_type = RobotType.RS_robot;
                    }
                    else if (robot_serial_number.Contains("RC") || robot_serial_number.StartsWith("C"))
                    {
                        robot_type = RobotType.RC_robot;
                    }
                    else if (robot_serial_number.Contains("RX") || robot_serial_number.StartsWith("X"))
                    {
                        robot_type = RobotType.RX_robot;
                    }
                    else if (robot_serial_number.Contains("RK") || robot_serial_number.StartsWith("K"))
                    {
                        robot_type = RobotType.RK_robot;
                    }
                }
                Add_line_to_log_file("priority Check Robot type", "robot_serial_number = " + robot_serial_number + ", robot_type = " + robot_type);
                return robot_type;
            }
            catch (Exception) { return robot_type; }
        }

        /// <summary>
        /// Only RS, RC and RK robots get a type-specific history object and a full load. RX, RT and
        /// unknown types publish a bare DataHistoryAPI with false, meaning nothing was loaded.
        /// </summary>
        public static void Get_history_data(string robot_serial_number , RobotType robot_type)
        {
            try
            {
                Add_line_to_log_file("Get_history_data", "robot_serial_number = " + robot_serial_number + ", Robot Type = " + robot_type.ToString());
                Data_History.DataHistoryAPI data_history = null;
                switch (robot_type)
                {
                    case RobotType.RS_robot:
                        data_history = new Data_History.RsDataHistoryAPI(robot_serial_number);
                        break;
                    case RobotType.RC_robot:
                        data_history = new Data_History.RcDataHistoryAPI(robot_serial_number);
                        break;
                    case RobotType.RK_robot:
                        data_history = new Data_History.RkDataHistoryAPI(robot_serial_number);
                        break;
                    case RobotType.RX_robot:
                        data_history = new Data_History.DataHistoryAPI(robot_serial_number);
                        Publish(new Events.RobotHistoryEvent(data_history, false));
                        return;
                    case RobotType.RT_robot:
                        data_history = new Data_History.DataHistoryAPI(robot_serial_number);
                        Publish(new Events.RobotHistoryEvent(data_history, false));
                        return;
                    default:
                        data_history = new Data_History.DataHistoryAPI(robot_serial_number);
                        Publish(new Events.RobotHistoryEvent(data_history, false));
                        return;
                }
                // The five loaders all run before the event is published with true, so subscribers
                // receive a filled History_parameters. If any loader throws, Catch_exception
                // handles it and no event is published.
                data_history.Get_departure_disable_reasons();
                data_history.Get_near_wire_end_reasons();
                data_history.Get_stop_reasons();
                data_history.Get_zones_area();
                data_history.Get_robot_operations();
                Add_line_to_log_file("Get_history_data", "Finished, " + data_history.History_parameters.Count + " Operations");
                Publish(new Events.RobotHistoryEvent(data_history, true));
            }
            catch (Exception exp)
            {
                Catch_exception(exp);
            }

        }

        /// <summary>
        /// Returns false when no docking station API exists. Only a successful read publishes its
        /// Response_info as a docking-station device response.
        /// </summary>
        public static bool Get_docking_station_parameters()
        {
            if (Docking_station_api == null) return false;
            bool status = Docking_station_api.Get_docking_station_parameters();
            if (status)
                Publish(new Events.DeviceResponseEvent(Docking_station_api.Response_info, DeviceType.Docking_station));
            return status; 
        }

        /// <summary>
        /// Passes the signal type through, returning false when no docking station API exists.
        /// </summary>
        public static bool Docking_station_Set_signal_type(DockingStationAPI.WireSignalType wires_signal)
        {
            if (Docking_station_api == null) return false;
            return Docking_station_api.Set_signal_type(wires_signal);
        }
        /// <summary>
        /// Forwards the garden configuration to the ATE, defaulting to One_ohm wire and open =
        /// true. Returns false when no ATE API exists.
        /// </summary>
        public static bool Set_garden_parameters(AteAPI.GardenType garden_type, AteAPI.GardenLength garden_length, AteAPI.WireThickness wire_thicknes = AteAPI.WireThickness.One_ohm, bool open = true)
        {
            if (Ate_api == null) return false;
            return Ate_api.Ate_config_garden(garden_type,garden_length,wire_thicknes,open);
        }
        /// <summary>
        /// The int PWM values are cast to byte, so in an unchecked context 300 becomes 44. Returns
        /// true whenever the ATE exists, whatever Drive_motors_enable does.
        /// </summary>
        public static bool Motor_parameters(AteAPI.MotorDirection Motor_left_direction, AteAPI.MotorDirection motor_right_direction, int Left_pwm, int Right_pwm)
        {
            if (Ate_api == null) return false;
            Ate_api.Drive_motors_enable((byte)Motor_left_direction, (byte)motor_right_direction, (byte)Left_pwm, (byte)Right_pwm);
            return true;
        }
        /// <summary>
        /// Passes the LED bit map and state to the ATE's Open_leds and returns its result.
        /// </summary>
        public static bool Led_state(int bit_map, bool state)
        {
            if (Ate_api == null) return false;
            return Ate_api.Open_leds( bit_map, state);
        }
        /// <summary>
        /// Forwards the state to capsize_garden on the ATE.
        /// </summary>
        public static bool Garden_dirct(bool state)
        {
            if (Ate_api == null) return false;
            return Ate_api.capsize_garden(state);
        }

        /// <summary>
        /// Mirrors Get_docking_station_parameters: only a successful read publishes Response_info,
        /// tagged as an Ate device response.
        /// </summary>
        public static bool Get_ate_parameter()
        {
            if (Ate_api == null) return false;
            bool status = Ate_api.Get_ate_parameters();
            if (status)
                Publish(new Events.DeviceResponseEvent(Ate_api.Response_info, DeviceType.Ate));
            return status;
        }
        /// <summary>
        /// Kills every process with this name. An exception on one process ends the loop, so later
        /// matches stay alive, and the error is reported under the given label.
        /// </summary>
        public static void Kill_ble_java_script_process()
        {
            try
            {
                foreach (Process process in Process.GetProcessesByName("RobotoolsJavaScriptBle"))
                {
                    process.Kill();
                }

                return;
            }
            catch (Exception e)
            {
                Catch_exception(e, "Kill BLE Process Failed");
            }
        }



        /// <summary>
        /// Sets the global Ble_dongle_driver_install first. A background thread starts a WMI
        /// watcher for Win32_DeviceChangeEvent, and any device change it sees sets the persisted
        /// com0com flag to true through Install_com0com_event.
        /// </summary>
        public static void Install_com0com_driver()
        {
            try
            {
                Ble_dongle_driver_install = true;


                Thread event_thread = new Thread(new ParameterizedThreadStart((o) =>
                {
                    ManagementEventWatcher watcher_Windows_device_change_event = new ManagementEventWatcher("Select * from Win32_DeviceChangeEvent");
                    watcher_Windows_device_change_event.EventArrived +=
                                        new EventArrivedEventHandler(Install_com0com_event);

                    watcher_Windows_device_change_event.Start();
                }));
                event_thread.Start();


                // Runs the com0com setupc installer silently through a hidden cmd shell, asking
                // for the port pair COM101 and COM102. Closing standard input lets cmd reach end
                // of input after the single command.
                Process process = new Process();
                process.StartInfo.FileName = @"cmd.exe";
                process.StartInfo.WorkingDirectory = @"C:\\RenbeLio\\Robotools\\Project\\Files\\Robotools Ble\\com0com";
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.Start();
                process.StandardInput.WriteLine(@"""C:\RenbeLio\Robotools\Project\Files\Robotools Ble\com0com\setupc.exe"" --silent install PortName=COM101 PortName=COM102");
                process.StandardInput.Flush();
                process.StandardInput.Close();
                // Close releases the Process object without waiting for cmd or the installer to
                // exit.
                process.Close();


                event_thread.Abort();

            }
            catch (Exception e)
            {
                // On any exception the persisted flag is forced to false, overriding a true the
                // watcher may already have written.
                Set_Com0com_driver_install_flag(false);
                Catch_exception(e, "Install_com0com_driver");
            }
        }

        /// <summary>
        /// Same pattern as Install_com0com_driver. Here the device-change watcher sets the BLE
        /// dongle flag and the shell runs the USB driver installer. This method does not set the
        /// global Ble_dongle_driver_install.
        /// </summary>
        public static void Install_ble_dongle_driver()
        {
            try
            {

                Thread event_thread = new Thread(new ParameterizedThreadStart((o) =>
                {
                    ManagementEventWatcher watcher_Windows_device_change_event = new ManagementEventWatcher("Select * from Win32_DeviceChangeEvent");
                    watcher_Windows_device_change_event.EventArrived +=
                                        new EventArrivedEventHandler(Install_ble_driver_event);

                    watcher_Windows_device_change_event.Start();
                }));

                event_thread.Start();


                Process process = new Process();
                process.StartInfo.FileName = @"cmd.exe";
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.Start();
                process.StandardInput.WriteLine(@"""C:\RenbeLio\Robotools\Project\Files\Robotools Ble\USBDriver\USBdriver.exe");
                process.StandardInput.Flush();
                process.StandardInput.Close();
                process.Close();


                event_thread.Abort();

            }
            catch (Exception e)
            {
                // Any exception clears the persisted BLE dongle flag.
                Set_ble_dongle_driver_flag(false);
                Catch_exception(e, "Install_ble_dongle_driver");
            }
        }

        /// <summary>
        /// Extracts the archive only when the destination folder already exists, and returns false
        /// otherwise. An extraction error is reported and also returns false.
        /// </summary>
        public static bool Extract_ble_zip()
        {
            try
            {
                if (Directory.Exists(@"C:\RenbeLio\Robotools\Project\Files\Robotools Ble\"))
                {
                    Extract_zip_file(@"C:\RenbeLio\Robotools\Project\Files\Robotools Ble.zip",
                        @"C:\RenbeLio\Robotools\Project\Files\Robotools Ble\");
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                Catch_exception(e, "Extract_ble_zip");
                return false;
            }
        }

        /// <summary>
        /// Watcher callback. Any device change, not only the driver's own, marks com0com as
        /// installed.
        /// </summary>
        private static void Install_com0com_event(object sender, EventArrivedEventArgs e)
        {
            Set_Com0com_driver_install_flag(true);
        }

        /// <summary>
        /// Watcher callback for the BLE dongle install, set on any device change event.
        /// </summary>
        private static void Install_ble_driver_event(object sender, EventArrivedEventArgs e)
        {
            Set_ble_dongle_driver_flag(true);
        }
        /// <summary>
        /// Writes the value to application settings and saves it, then calls Upgrade.
        /// </summary>
        public static void Set_Com0com_driver_install_flag(bool enable)
        {
            Properties.Settings.Default.Com0com_driver_install = enable;
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Upgrade();
        }
        /// <summary>
        /// Same save-then-Upgrade sequence as Set_Com0com_driver_install_flag, for the BLE dongle
        /// setting.
        /// </summary>
        public static void Set_ble_dongle_driver_flag(bool enable)
        {
            Properties.Settings.Default.Ble_dongle_driver_install = enable;
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Upgrade();
        }
    }
}

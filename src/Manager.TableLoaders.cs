/*
 * Turns database result tables into the in-memory lists that the server's tests are built from,
 * with error handling shared by every loader. There are two families of loaders. The BIT loaders
 * fill Bit_table first, and the input, output and error-message loaders then copy fields from the
 * Bit_table entry that has the same TestID. The test loaders fill Tests_type_table, and the device
 * and command loaders then attach each row to the TestType that has the same Test_id, so devices
 * and commands must be loaded after the test types. When a row fails, each loader notifies, clears
 * Network_connection and hands the exception to Catch_exception, which leaves the list it was
 * filling with only the rows read before the failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static Server.GlobalVariables;


namespace Server
{
    public static partial class Manager
    {
        /// <summary>
        /// Builds a new Bit_table with one BitType per row. A DBNull column leaves that field at
        /// its default. A column missing from the schema throws and goes to the catch, because no
        /// column is checked with Columns.Contains here.
        /// </summary>
        public static void Insert_bit_table_to_list(DataTable data_table)
        {
            // The list is replaced before the try block, so after a failure Bit_table holds only
            // the rows parsed before the bad one, not the previous contents.
            Bit_table = new List<BitType>();
            try
            {
                foreach (DataRow row in data_table.Rows)
                {
                    BitType bit = new BitType();
                    // TestID arrives boxed as a long, and unboxing must name the exact stored
                    // type. The value is therefore unboxed to long and then narrowed to int. A
                    // direct (int) cast on a boxed long throws InvalidCastException.
                    if (!(row["TestID"] is DBNull)) bit.Test_id = (int)(long)row["TestID"];
                    // Unboxing to the enum works only when the boxed value's type is the enum's
                    // underlying type. Otherwise it throws and the load stops in the catch.
                    if (!(row["RobotType"] is DBNull)) bit.Robot_type = (RobotType)row["RobotType"];
                    if (!(row["RobotConfiguration"] is DBNull)) bit.Robot_configuration = GlobalFunctions.Convert_db_string_format_to_List_int(row["RobotConfiguration"].ToString());
                    // Unlike TestID, BITID and the ID columns below are unboxed straight to int,
                    // so they must be stored as 32-bit integers.
                    if (!(row["BITID"] is DBNull)) bit.Bit_id = (int)row["BITID"];
                    if (!(row["TestName"] is DBNull)) bit.Test_name = row["TestName"].ToString();
                    if (!(row["SoftwareReleaseID"] is DBNull)) bit.software_release_id = (int)row["SoftwareReleaseID"];
                    if (!(row["SoftwareTestID"] is DBNull)) bit.software_test_id = (int)row["SoftwareTestID"];
                    if (!(row["MainboardID"] is DBNull)) bit.mainboard_id = (int)row["MainboardID"];
                    if (!(row["APIVersionID"] is DBNull)) bit.api_version_id = (int)row["APIVersionID"];
                    // A row is added even when every column is DBNull, giving an entry that holds
                    // only default values.
                    Bit_table.Add(bit);
                }
            }
            catch (Exception ex)
            {
                // This is the same failure handling every loader here uses: a user notification,
                // then clearing Network_connection, then Catch_exception with the method name, a
                // code and a short description.
                Send_notifications("There is a problem with SQL data.");
                Network_connection = false;
                Catch_exception(ex, "Insert_bit_table_to_list", 7010, "Insert Bit table");
            }
        }
        
        /// <summary>
        /// Builds Bit_input_params_table with one entry for each row that has a TestID. Each entry
        /// takes its identifying fields from the matching Bit_table entry, so
        /// Insert_bit_table_to_list must run first with the same tests.
        /// </summary>
        public static void Insert_bit_input_param_table_to_list_new(DataTable data_table)
        {
            Bit_input_params_table = new List<BitTestInputParam>();
            try
            {
                foreach (DataRow row in data_table.Rows)
                {
                    // Rows without a TestID are skipped entirely, not added with defaults.
                    if (!(row["TestID"] is DBNull))
                    {
                        BitTestInputParam bit_test_input_param = new BitTestInputParam();
                        bit_test_input_param.Test_id = (int)(long)row["TestID"];
                        //Find BIT number
                        BitType tempBit = Bit_table.Find(bit_ => bit_.Test_id == bit_test_input_param.Test_id);
                        // The release, test, mainboard and API ids below are copied from the
                        // Bit_table entry, not read from this row.
                        bit_test_input_param.Bit_id = tempBit.Bit_id;
                        // For an enum backed by int, GetHashCode returns the numeric value, so
                        // robot_type holds the enum's integer value.
                        bit_test_input_param.robot_type = tempBit.Robot_type.GetHashCode();
                        bit_test_input_param.test_name = tempBit.Test_name;
                        bit_test_input_param.software_release_id = tempBit.software_release_id;
                        bit_test_input_param.software_test_id = tempBit.software_test_id;
                        bit_test_input_param.mainboard_id = tempBit.mainboard_id;
                        bit_test_input_param.api_version_id = tempBit.api_version_id;

                        //add input parameter to table
                        for (int i = 1; i <= SMART_TEST_MAX_INPUT_PARAM; i++)
                        {
                            // Parameters are read in order from column 1 up to
                            // SMART_TEST_MAX_INPUT_PARAM and stop at the first null name. For
                            // example, with names in columns 1 and 2, a null name in column 3 and
                            // a name in column 4, only the first two are added. Every column up to
                            // the first null name must exist in the table.
                            if (!(row["Input Param " + i + " Name"] is DBNull))
                            {
                                // A parameter with a name must also have its Value column stored
                                // as a 32-bit integer. A DBNull or other type there throws and
                                // goes to the catch.
                                BitTestInputParam.InputParam input_param = new BitTestInputParam.InputParam(row["Input Param " + i + " Name"].ToString(), (int)row["Input Param " + i + " Value"]);
                                bit_test_input_param.input_params.Add(input_param);
                            }
                            else
                                break;
                        }
                        Bit_input_params_table.Add(bit_test_input_param);
                    }//if TestID
                }//foreach
            }
            catch (Exception ex)
            {
                Send_notifications("There is a problem with SQL data.");
                Network_connection = false;
                Catch_exception(ex, "Insert_bit_input_param_table_to_list_new", 7060, "Insert Bit input param table");
            }
        }

        /// <summary>
        /// Builds Bit_output_params_table the same way as the input loader, and it also depends on
        /// Bit_table being loaded. Here only the parameter names are kept, without values.
        /// </summary>
        public static void Insert_bit_output_param_table_to_list_new(DataTable data_table)
        {
            Bit_output_params_table = new List<BitTestOutputParam>();
            try
            {
                foreach (DataRow row in data_table.Rows)
                {
                    if (!(row["TestID"] is DBNull))
                    {
                        BitTestOutputParam bit_test_output_param = new BitTestOutputParam();
                        bit_test_output_param.Test_id = (int)(long)row["TestID"];
                        //Find BIT number
                        BitType tempBit = Bit_table.Find(bit_ => bit_.Test_id == bit_test_output_param.Test_id);
                        bit_test_output_param.robot_type = tempBit.Robot_type.GetHashCode();
                        bit_test_output_param.Bit_id = tempBit.Bit_id;
                        bit_test_output_param.test_name = tempBit.Test_name;

                        //add output parameter to table
                        for (int i = 1; i <= SMART_TEST_MAX_OUTPUT_PARAM; i++)
                        {
                            // Reading stops at the first null name, so names must fill the columns
                            // from 1 onward with no gaps. At most SMART_TEST_MAX_OUTPUT_PARAM
                            // names are read.
                            if (!(row["Output Param " + i + " Name"] is DBNull))
                            {
                                string output_param = row["Output Param " + i + " Name"].ToString();
                                bit_test_output_param.output_param_names.Add(output_param);
                            }
                            else
                                break;
                        }
                        Bit_output_params_table.Add(bit_test_output_param);
                    }//if TestID
                }//foreach
            }
            catch (Exception ex)
            {
                Send_notifications("There is a problem with SQL data.");
                Network_connection = false;
                Catch_exception(ex, "Insert_bit_output_param_table_to_list_new", 7103, "Insert bit output param table");
            }
        }

        /// <summary>
        /// Builds Bit_error_messages_table with one message per row that has a TestID. The robot
        /// type and BIT id come from the matching Bit_table entry.
        /// </summary>
        public static void Insert_bit_error_messages_table_to_list_new(DataTable data_table)
        {
            Bit_error_messages_table = new List<BitTestErrorMessage>();
            try
            {
                foreach (DataRow row in data_table.Rows)
                {
                    if (!(row["TestID"] is DBNull))
                    {
                        BitTestErrorMessage bit_test_error_message = new BitTestErrorMessage();
                        bit_test_error_message.Test_id = (int)(long)row["TestID"];
                        //Find BIT number
                        BitType tempBit = Bit_table.Find(bit_ => bit_.Test_id == bit_test_error_message.Test_id);
                        bit_test_error_message.robot_type = tempBit.Robot_type.GetHashCode();
                        bit_test_error_message.Bit_id = tempBit.Bit_id;
                        // ErrorID has no DBNull check, so a null there fails the unbox and ends
                        // the load in the catch. A null Message instead becomes an empty string,
                        // because DBNull.ToString returns one.
                        bit_test_error_message.error_bit_number = (int)row["ErrorID"];
                        bit_test_error_message.message = row["Message"].ToString();
                        Bit_error_messages_table.Add(bit_test_error_message);
                    }//if TestID
                }//foreach
            }
            catch (Exception ex)
            {
                Send_notifications("There is a problem with SQL data.");
                Network_connection = false;
                Catch_exception(ex, "Insert_bit_error_messages_table_to_list_new", 7137, "Insert bit error messages table");
            }
        }

        /// <summary>
        /// Fills a new Tests_type_table from a table whose column names contain spaces. Each column
        /// is read only if the schema has it and the value is not null, so a narrower query leaves
        /// the missing fields at their defaults instead of failing.
        /// </summary>
        public static void Insert_tests_type_table_to_list(DataTable data_table)
        {
            Tests_type_table = new List<TestType>(); 
            try
            {
                foreach (DataRow row in data_table.Rows)
                {
                    TestType test = new TestType();
                    // The Columns.Contains test comes first, so the row indexer, which throws for
                    // an unknown column name, is reached only for columns that exist.
                    if (data_table.Columns.Contains("Test ID") && !(row["Test ID"] is DBNull)) test.Test_id = (int)row["Test ID"];
                    if (data_table.Columns.Contains("Test Name") && !(row["Test Name"] is DBNull)) test.Test_name = row["Test Name"].ToString();
                    if (data_table.Columns.Contains("Robot Type") && !(row["Robot Type"] is DBNull)) test.Robot_type = (int)row["Robot Type"];
                    if (data_table.Columns.Contains("Robot Configuration") && !(row["Robot Configuration"] is DBNull)) test.Robot_configuration = GlobalFunctions.Convert_db_string_format_to_List_int(row["Robot Configuration"].ToString());
                    // The two software ids are parsed from text, not unboxed. This accepts any
                    // stored type whose text is an integer: the text "12" and a stored integer 12
                    // both give 12. Text such as "12.5" throws.
                    if (data_table.Columns.Contains("Software Release ID") && !(row["Software Release ID"] is DBNull)) test.Software_release_id = Int32.Parse(row["Software Release ID"].ToString());
                    if (data_table.Columns.Contains("Software Test ID") && !(row["Software Test ID"] is DBNull)) test.Software_test_id = Int32.Parse(row["Software Test ID"].ToString());
                    if (data_table.Columns.Contains("Mainboard ID") && !(row["Mainboard ID"] is DBNull)) test.Mainboard_id = (int)row["Mainboard ID"];
                    if (data_table.Columns.Contains("API version ID") && !(row["API version ID"] is DBNull)) test.Api_version_id = (int)row["API version ID"];
                    if (data_table.Columns.Contains("Button Text") && !(row["Button Text"] is DBNull)) test.Button_text = row["Button Text"].ToString();
                    if (data_table.Columns.Contains("Button Image Path") && !(row["Button Image Path"] is DBNull)) test.Button_image_path = row["Button Image Path"].ToString();
                    if (data_table.Columns.Contains("Show In Tests") && !(row["Show In Tests"] is DBNull)) test.Show_in_tests = (bool)row["Show In Tests"];
                    if (data_table.Columns.Contains("Show In Calibrations") && !(row["Show In Calibrations"] is DBNull)) test.Show_in_calibrations = (bool)row["Show In Calibrations"];
                    if (data_table.Columns.Contains("Show In Bit Tests") && !(row["Show In Bit Tests"] is DBNull)) test.Show_in_bit_test = (bool)row["Show In Bit Tests"];
                    if (data_table.Columns.Contains("Show In Bit Calibration") && !(row["Show In Bit Calibration"] is DBNull)) test.Show_in_bit_calibration = (bool)row["Show In Bit Calibration"];
                    if (data_table.Columns.Contains("Test Image Path") && !(row["Test Image Path"] is DBNull)) test.Test_image_path = row["Test Image Path"].ToString();
                    if (data_table.Columns.Contains("Test Message") && !(row["Test Message"] is DBNull)) test.Test_message = row["Test Message"].ToString();
                    if (data_table.Columns.Contains("Show On Debug Mode") && !(row["Show On Debug Mode"] is DBNull)) test.Show_on_debug_mode = (bool)row["Show On Debug Mode"];
                    if (data_table.Columns.Contains("Required Loops") && !(row["Required Loops"] is DBNull)) test.Required_loops = (int)row["Required Loops"];
                    // This unbox succeeds only when the column holds TimeSpan values.
                    if (data_table.Columns.Contains("Required Time") && !(row["Required Time"] is DBNull)) test.Required_time = (TimeSpan)row["Required Time"];
                    if (data_table.Columns.Contains("Show On Beta Version") && !(row["Show On Beta Version"] is DBNull)) test.Show_on_beta_version = (bool)row["Show On Beta Version"];
                    if (data_table.Columns.Contains("Show On Release Version") && !(row["Show On Release Version"] is DBNull)) test.Show_on_release_version = (bool)row["Show On Release Version"];
                    if (data_table.Columns.Contains("Show On Dev Version") && !(row["Show On Dev Version"] is DBNull)) test.Show_on_dev_version = (bool)row["Show On Dev Version"];
                    if (data_table.Columns.Contains("Indication Id") && !(row["Indication Id"] is DBNull)) test.Indication_id = (int)row["Indication Id"];
                    if (data_table.Columns.Contains("Test Description") && !(row["Test Description"] is DBNull)) test.Test_description = row["Test Description"].ToString();
                    if (data_table.Columns.Contains("When To Run") && !(row["When To Run"] is DBNull)) test.When_to_run = row["When To Run"].ToString();                    
                    // Every row is added, including rows whose Test ID was null, which keep the
                    // default Test_id.
                    Tests_type_table.Add(test);
                }
            }
            catch (Exception ex)
            {
                Send_notifications("There is a problem with SQL data.");
                Network_connection = false;
                Catch_exception(ex, "Insert_tests_type_table_to_list", 7234, "Insert Test type table");
            }
        }

        /// <summary>
        /// Replaces Tests_type_table from a table with compact column names. It reads only the
        /// identity, robot, loop, time and id columns, so the display and visibility fields keep
        /// their defaults.
        /// </summary>
        public static void Insert_tests_type_table_to_list_new(DataTable data_table)
        {
            // Creating a new list drops the earlier TestType entries together with any devices and
            // commands attached to them. The device and command loaders must therefore run again
            // after this one.
            Tests_type_table = new List<TestType>();
            try
            {
                foreach (DataRow row in data_table.Rows)
                {
                    TestType test = new TestType();
                    if (data_table.Columns.Contains("TestID") && !(row["TestID"] is DBNull)) test.Test_id = (int)row["TestID"];
                    if (data_table.Columns.Contains("TestName") && !(row["TestName"] is DBNull)) test.Test_name = row["TestName"].ToString();
                    if (data_table.Columns.Contains("RobotType") && !(row["RobotType"] is DBNull)) test.Robot_type = (int)row["RobotType"];
                    if (data_table.Columns.Contains("RobotConfiguration") && !(row["RobotConfiguration"] is DBNull)) test.Robot_configuration = GlobalFunctions.Convert_db_string_format_to_List_int(row["RobotConfiguration"].ToString());
                    if (data_table.Columns.Contains("RequiredLoops") && !(row["RequiredLoops"] is DBNull)) test.Required_loops = (int)row["RequiredLoops"];
                    if (data_table.Columns.Contains("RequiredTime") && !(row["RequiredTime"] is DBNull)) test.Required_time = (TimeSpan)row["RequiredTime"];
                    if (data_table.Columns.Contains("SoftwareReleaseID") && !(row["SoftwareReleaseID"] is DBNull)) test.Software_release_id = Int32.Parse(row["SoftwareReleaseID"].ToString());
                    if (data_table.Columns.Contains("SoftwareTestID") && !(row["SoftwareTestID"] is DBNull)) test.Software_test_id = Int32.Parse(row["SoftwareTestID"].ToString());
                    if (data_table.Columns.Contains("MainboardID") && !(row["MainboardID"] is DBNull)) test.Mainboard_id = (int)row["MainboardID"];
                    if (data_table.Columns.Contains("APIVersionID") && !(row["APIVersionID"] is DBNull)) test.Api_version_id = (int)row["APIVersionID"];
                    Tests_type_table.Add(test);
                }
            }
            catch (Exception ex)
            {
                Send_notifications("There is a problem with SQL data.");
                Network_connection = false;
                Catch_exception(ex, "Insert_tests_type_table_to_list_new", 7285, "Insert Test type table");
            }
        }
        
        /// <summary>
        /// Appends each command row to the Test_commands of the TestType with the same Test_id.
        /// Tests_type_table is not reset, so running this loader twice attaches every command
        /// twice.
        /// </summary>
        public static void Insert_test_commands_table_to_list(DataTable data_table)
        {
            try
            {
                foreach (DataRow row in data_table.Rows)
                {
                    TestCommandType command = new TestCommandType();
                    if (data_table.Columns.Contains("Test Id") && !(row["Test Id"] is DBNull)) command.Test_id = (int)row["Test Id"];
                    if (data_table.Columns.Contains("Command Id") && !(row["Command Id"] is DBNull)) command.Command_id = (int)row["Command Id"];
                    if (data_table.Columns.Contains("Command Function Id") && !(row["Command Function Id"] is DBNull)) command.Command_function = (CommandFunctions)row["Command Function Id"];
                    if (data_table.Columns.Contains("Command Name") && !(row["Command Name"] is DBNull)) command.Command_name = row["Command Name"].ToString();
                    if (data_table.Columns.Contains("API Message ID") && !(row["API Message ID"] is DBNull)) command.Api_message_id = (int)row["API Message ID"];
                    if (data_table.Columns.Contains("Api Message Type") && !(row["Api Message Type"] is DBNull)) command.Api_message_type = (int)row["Api Message Type"];
                    // TryParse writes straight into the field. When the text is not a value from 0
                    // to 255, for example "300", the field is set to 0 and no error is raised.
                    if (data_table.Columns.Contains("Sub Api Message Type") && !(row["Sub Api Message Type"] is DBNull)) byte.TryParse(row["Sub Api Message Type"].ToString(), out command.Sub_api_message_type);
                    if (data_table.Columns.Contains("Wait For Result") && !(row["Wait For Result"] is DBNull)) command.Wait_for_result = (bool)row["Wait For Result"];
                    if (data_table.Columns.Contains("Parameters") && !(row["Parameters"] is DBNull)) command.Parameters = row["Parameters"].ToString();
                    if (data_table.Columns.Contains("User Message") && !(row["User Message"] is DBNull)) command.User_message = row["User Message"].ToString();
                    if (data_table.Columns.Contains("Image Path") && !(row["Image Path"] is DBNull)) command.Image_path = row["Image Path"].ToString();
                    if (data_table.Columns.Contains("Pass Next Command") && !(row["Pass Next Command"] is DBNull)) command.Pass_next_command = (int)row["Pass Next Command"];
                    if (data_table.Columns.Contains("Fail Next Command") && !(row["Fail Next Command"] is DBNull)) command.Fail_next_command = row["Fail Next Command"].ToString();
                    if (data_table.Columns.Contains("Pass User Message") && !(row["Pass User Message"] is DBNull)) command.Pass_user_message = row["Pass User Message"].ToString();
                    if (data_table.Columns.Contains("Pass Image Path") && !(row["Pass Image Path"] is DBNull)) command.Pass_Image_Path = row["Pass Image Path"].ToString();
                    if (data_table.Columns.Contains("Fail User Message") && !(row["Fail User Message"] is DBNull)) command.Fail_user_message = row["Fail User Message"].ToString();
                    if (data_table.Columns.Contains("Fail Image Path") && !(row["Fail Image Path"] is DBNull)) command.Fail_Image_Path = row["Fail Image Path"].ToString();
                    // The generic enum type is taken from the out field. A name that does not
                    // match, or a number given as text, is handled by Enum.TryParse, and a failed
                    // parse sets the field to the enum's zero value.
                    if (data_table.Columns.Contains("Ok Button Text") && !(row["Ok Button Text"] is DBNull)) System.Enum.TryParse(row["Ok Button Text"].ToString(), out command.Ok_button_text);
                    if (data_table.Columns.Contains("Cancel Button Text") && !(row["Cancel Button Text"] is DBNull)) System.Enum.TryParse(row["Cancel Button Text"].ToString(), out command.Cancel_button_text);
                    if (data_table.Columns.Contains("Internal Command ID") && !(row["Internal Command ID"] is DBNull)) command.Internal_command_id = (int)row["Internal Command ID"];
                    if (data_table.Columns.Contains("Internal Test ID") && !(row["Internal Test ID"] is DBNull)) command.Internal_test_id = (int)row["Internal Test ID"];
                    if (data_table.Columns.Contains("Max Communication Retry") && !(row["Max Communication Retry"] is DBNull)) command.Max_communication_retry = (int)row["Max Communication Retry"];
                    if (data_table.Columns.Contains("Delay") && !(row["Delay"] is DBNull)) command.Delay = (int)row["Delay"];
                    if (data_table.Columns.Contains("Is Cancel Button Stop Test") && !(row["Is Cancel Button Stop Test"] is DBNull)) command.Is_cancel_button_stop_test = (bool)row["Is Cancel Button Stop Test"];
                    if (data_table.Columns.Contains("Loop Id") && !(row["Loop Id"] is DBNull)) command.Loop_id = (int)row["Loop Id"];
                    // A row that names a device stores its id and also looks up the device object
                    // under the same test. Devices must already be loaded for that lookup to find
                    // a match.
                    if (data_table.Columns.Contains("Device Id") && !(row["Device Id"] is DBNull))
                    {
                        command.Device_id = (int)row["Device Id"];
                        // The lookup searches only the devices of this command's own test. A
                        // device id that belongs to another test does not match here.
                        command.Device_type = Tests_type_table.Find(test => test.Test_id == command.Test_id).Devices.Find(device => device.Test_device_id == command.Device_id);
                    }
                    // The TestType for this Test_id must exist. The command is added to that
                    // test's list, so commands keep the row order of the table.
                    Tests_type_table.Find(test => test.Test_id == command.Test_id).Test_commands.Add(command);
                }
            }
            catch (Exception ex)
            {
                Send_notifications("There is a problem with SQL data.");
                Network_connection = false;
                Catch_exception(ex, "Insert_test_commands_table_to_list", 7385, "Insert Test commands table");
            }
        }

        /// <summary>
        /// Does the same as Insert_test_commands_table_to_list for the compact column names,
        /// including the loop id and the device lookup through TestDeviceID. It has the same
        /// dependence on test types and devices being loaded first.
        /// </summary>
        public static void Insert_test_commands_table_to_list_new(DataTable data_table)
        {
            try
            {
                foreach (DataRow row in data_table.Rows)
                {
                    TestCommandType command = new TestCommandType();
                    if (data_table.Columns.Contains("TestID") && !(row["TestID"] is DBNull)) command.Test_id = (int)row["TestID"];
                    if (data_table.Columns.Contains("CommandID") && !(row["CommandID"] is DBNull)) command.Command_id = (int)row["CommandID"];
                    if (data_table.Columns.Contains("LoopID") && !(row["LoopID"] is DBNull)) command.Loop_id = (int)row["LoopID"];
                    if (data_table.Columns.Contains("CommandFunctionID") && !(row["CommandFunctionID"] is DBNull)) command.Command_function = (CommandFunctions)row["CommandFunctionID"];
                    if (data_table.Columns.Contains("CommandName") && !(row["CommandName"] is DBNull)) command.Command_name = row["CommandName"].ToString();
                    if (data_table.Columns.Contains("APIMessageID") && !(row["APIMessageID"] is DBNull)) command.Api_message_id = (int)row["APIMessageID"];
                    if (data_table.Columns.Contains("APIMessageType") && !(row["APIMessageType"] is DBNull)) command.Api_message_type = (int)row["APIMessageType"];
                    // When SubAPIMessageType is not a number from 0 to 255, Sub_api_message_type
                    // is set to 0 and the row is still added.
                    if (data_table.Columns.Contains("SubAPIMessageType") && !(row["SubAPIMessageType"] is DBNull)) byte.TryParse(row["SubAPIMessageType"].ToString(), out command.Sub_api_message_type);
                    if (data_table.Columns.Contains("WaitForResult") && !(row["WaitForResult"] is DBNull)) command.Wait_for_result = (bool)row["WaitForResult"];
                    if (data_table.Columns.Contains("CommandParameters") && !(row["CommandParameters"] is DBNull)) command.Parameters = row["CommandParameters"].ToString();
                    if (data_table.Columns.Contains("UserMessage") && !(row["UserMessage"] is DBNull)) command.User_message = row["UserMessage"].ToString();
                    if (data_table.Columns.Contains("ImagePath") && !(row["ImagePath"] is DBNull)) command.Image_path = row["ImagePath"].ToString();
                    if (data_table.Columns.Contains("PassNextCommand") && !(row["PassNextCommand"] is DBNull)) command.Pass_next_command = (int)row["PassNextCommand"];
                    if (data_table.Columns.Contains("FailNextCommand") && !(row["FailNextCommand"] is DBNull)) command.Fail_next_command = row["FailNextCommand"].ToString();
                    if (data_table.Columns.Contains("PassUserMessage") && !(row["PassUserMessage"] is DBNull)) command.Pass_user_message = row["PassUserMessage"].ToString();
                    if (data_table.Columns.Contains("PassImagePath") && !(row["PassImagePath"] is DBNull)) command.Pass_Image_Path = row["PassImagePath"].ToString();
                    if (data_table.Columns.Contains("FailUserMessage") && !(row["FailUserMessage"] is DBNull)) command.Fail_user_message = row["FailUserMessage"].ToString();
                    if (data_table.Columns.Contains("FailImagePath") && !(row["FailImagePath"] is DBNull)) command.Fail_Image_Path = row["FailImagePath"].ToString();
                    if (data_table.Columns.Contains("OkButtonText") && !(row["OkButtonText"] is DBNull)) System.Enum.TryParse(row["OkButtonText"].ToString(), out command.Ok_button_text);
                    if (data_table.Columns.Contains("CancelButtonText") && !(row["CancelButtonText"] is DBNull)) System.Enum.TryParse(row["CancelButtonText"].ToString(), out command.Cancel_button_text);
                    if (data_table.Columns.Contains("InternalCommandID") && !(row["InternalCommandID"] is DBNull)) command.Internal_command_id = (int)row["InternalCommandID"];
                    if (data_table.Columns.Contains("InternalTestID") && !(row["InternalTestID"] is DBNull)) command.Internal_test_id = (int)row["InternalTestID"];
                    if (data_table.Columns.Contains("MaxCommunicationRetry") && !(row["MaxCommunicationRetry"] is DBNull)) command.Max_communication_retry = (int)row["MaxCommunicationRetry"];
                    if (data_table.Columns.Contains("CommandDelay") && !(row["CommandDelay"] is DBNull)) command.Delay = (int)row["CommandDelay"];
                    if (data_table.Columns.Contains("IsCancelButtonStopTest") && !(row["IsCancelButtonStopTest"] is DBNull)) command.Is_cancel_button_stop_test = (bool)row["IsCancelButtonStopTest"];
                    // The device object is resolved from the parent test's Devices list by its
                    // TestDeviceID. For this to match, Insert_test_devices_table_to_list_new must
                    // already have filled that list.
                    if (data_table.Columns.Contains("TestDeviceID") && !(row["TestDeviceID"] is DBNull))
                    {
                        command.Device_id = (int)row["TestDeviceID"];
                        command.Device_type = Tests_type_table.Find(test => test.Test_id == command.Test_id).Devices.Find(device => device.Test_device_id == command.Device_id);
                    }
                    // A command whose TestID has no test in Tests_type_table cannot be attached.
                    // The lookup result is used directly.
                    Tests_type_table.Find(test => test.Test_id == command.Test_id).Test_commands.Add(command);
                }
            }
            catch (Exception ex)
            {
                Send_notifications("There is a problem with SQL data.");
                Network_connection = false;
                Catch_exception(ex, "Insert_test_commands_table_to_list_new", 7485, "Insert Test commands table");
            }
        }

        /// <summary>
        /// Attaches each device row to the Devices list of the TestType with the same TestID. None
        /// of these columns is checked with Columns.Contains, so every one of them must exist in
        /// the table.
        /// </summary>
        public static void Insert_test_devices_table_to_list(DataTable data_table)
        {
            try
            {
                foreach (DataRow row in data_table.Rows)
                {
                    TestDeviceType device = new TestDeviceType();                    
                    // DeviceID is the device's own id, the one that commands name; the row's ID
                    // and ClientID are not device ids.
                    if (!(row["TestID"] is DBNull)) device.Test_id = (int)row["TestID"];
                    if (!(row["DeviceID"] is DBNull)) device.Test_device_id = (int)row["DeviceID"];
                    if (!(row["DeviceType"] is DBNull)) device.Device_type = (DeviceType)row["DeviceType"];
                    if (!(row["RobotType"] is DBNull)) device.Robot_type = (RobotType)row["RobotType"];
                    if (!(row["DeviceName"] is DBNull)) device.Device_name = row["DeviceName"].ToString();
                    // All spaces are removed from the default port text, so "COM 3" is stored as
                    // "COM3".
                    if (!(row["DefaultCOM"] is DBNull)) device.Default_com = row["DefaultCOM"].ToString().Replace(" ", "");
                    // The device list is appended to, not replaced, so this loader must run once
                    // after the test types are loaded and before the commands that look devices
                    // up.
                    Tests_type_table.Find(test => test.Test_id == device.Test_id).Devices.Add(device);
                }
            }
            catch (Exception ex)
            {
                Send_notifications("There is a problem with SQL data.");
                Network_connection = false;
                Catch_exception(ex, "Insert_test_devices_table_to_list", 7528, "Insert Test devices table");
            }
        }

        /// <summary>
        /// Does the same as Insert_test_devices_table_to_list for the compact schema, which also
        /// carries a connection type.
        /// </summary>
        public static void Insert_test_devices_table_to_list_new(DataTable data_table)
        {
            try
            {
                foreach (DataRow row in data_table.Rows)
                {
                    TestDeviceType device = new TestDeviceType();
                    // Test_device_id is the value that the commands' TestDeviceID is compared
                    // against when their device is resolved.
                    if (!(row["TestDeviceID"] is DBNull)) device.Test_device_id = (int)row["TestDeviceID"];
                    if (!(row["TestID"] is DBNull)) device.Test_id = (int)row["TestID"];
                    // The connection type is unboxed straight to the enum, so the column's stored
                    // type must be the enum's underlying type.
                    if (!(row["ConnectionTypeID"] is DBNull)) device.Connection_type = (ConnectionType)row["ConnectionTypeID"];
                    if (!(row["DeviceType"] is DBNull)) device.Device_type = (DeviceType)row["DeviceType"];
                    if (!(row["RobotType"] is DBNull)) device.Robot_type = (RobotType)row["RobotType"];
                    if (!(row["DeviceName"] is DBNull)) device.Device_name = row["DeviceName"].ToString();
                    if (!(row["DefaultCOM"] is DBNull)) device.Default_com = row["DefaultCOM"].ToString().Replace(" ", "");
                    // Each device lands under its own test. A TestID with no test in
                    // Tests_type_table cannot be attached, and the load then goes to the catch.
                    Tests_type_table.Find(test => test.Test_id == device.Test_id).Devices.Add(device);
                }
            }
            catch (Exception ex)
            {
                Send_notifications("There is a problem with SQL data.");
                Network_connection = false;
                Catch_exception(ex, "Insert_test_devices_table_to_list_new", 7568, "Insert Test devices table");
            }
        }
    }
}

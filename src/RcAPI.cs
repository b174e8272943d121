using System.Collections.Generic;
using System.Linq;
using static Server.GlobalFunctions;
using static Server.GlobalVariables;

namespace Server
{
    public partial class RcAPI : RobotAPI
    {
        public override void Analyze_incoming_bit_message(byte[] incoming_packet,  //the incoming message
    int message_size,               //the size of the incoming message
    int packet_type,                //API_RESPONSE_TYPE or API_NOTIFICATION_TYPE
    int message_id,                 //message ID of incoming API response
    int indication_byte_1,           //in API response 
    int indication_byte_2)
        {
            Response_info[3].api_parameters[0].parameter = Convert_byte_array_to_ushort_value(incoming_packet, API_MSG_TYPE_BIT_INDEX_BIT_RESULT);

            // A reply must carry more than eight bytes after the length adjustment to hold test
            // data. Otherwise the fault branch reports only the status word from parameter 0.
            if (incoming_packet[COM_PACKET_INDEX_MESSAGE_SIZE] - 1 > 8)
            {
                int num_payload_params = Convert_byte_array_to_ushort_value(
                    incoming_packet, 8);

                // Every word that the reply carries is read, and at least as many as its count
                // states, so no slot keeps a value from an earlier reply.
                for (int i = 0; i <= num_payload_params || 8 + i * 2 + 1 < incoming_packet[COM_PACKET_INDEX_MESSAGE_SIZE] - 1; i++)
                {
                    try
                    {
                        // Slot i+1 is read from byte offset 8+2i, so slot 1 holds the same word as
                        // the stated count. Values are sign-converted to short here, so later masks
                        // must strip the sign extension.
                        Response_info[3].api_parameters[i + 1].parameter = Convert_ushort_to_short(Convert_byte_array_to_ushort_value(incoming_packet, 8 + i * 2));
                    }
                    catch
                    {
                        //Out of bounds exception if response is partially filled, this stops the report event from firing
                        return;
                    }
                }

                // Slots 1–6 form a fixed header: the two counts, then the high and low words of
                // the error mask and of the warning mask.
                long num_output_params = Response_info[3].api_parameters[1].parameter;
                long num_input_params = Response_info[3].api_parameters[2].parameter;

                // The & 0xFFFF drops the sign that Convert_ushort_to_short added. For example, a
                // high word of 1 and a low word of -32768 give 0x00018000.
                long test_errors = (Response_info[3].api_parameters[3].parameter &
                    0xFFFF) << 16 | Response_info[3].api_parameters[4].parameter & 0xFFFF;
                long test_warnings = (Response_info[3].api_parameters[5].parameter &
                    0xFFFF) << 16 | Response_info[3].api_parameters[6].parameter & 0xFFFF;

                // names and values are kept as parallel lists of equal length, one entry per
                // reported value.
                List<string> names = new List<string>();
                List<int> values = new List<int>();

                names.Add("Number of output parameters");
                names.Add("Number of input parameters");
                names.Add("Test Errors");
                names.Add("Test Warnings");

                values.Add((int)num_output_params);
                values.Add((int)num_input_params);
                values.Add((int)test_errors);
                values.Add((int)test_warnings);


                //Normally this is the list of descriptions relating to each proceeding value returned by the API

                foreach (BitTestInputParam input_param in Bit_input_params_table)
                {
                    //Look up the number of actual Names to append after the default names
                    if (input_param.Bit_id == Bit_test_id && input_param.robot_type == (int)Manager.Robot_info.Robot_type)
                    {
                        // Input values start at slot 7, right after the fixed header.
                        for (int i = 0; i < num_input_params; i++)
                        {
                            string param_name;
                            int param_value;
                            try
                            {
                                param_name = input_param.input_params[i + 1].param_name;//Plus 1 to account for table index starting at 1
                                param_value = (int)Response_info[3].api_parameters[7 + i].parameter; //7 parameters + the number of actual parameter already read
                            }
                            catch (System.IndexOutOfRangeException)
                            {
                                // The first missing name or slot ends the inputs, so a name is
                                // never added without its value.
                                break;
                            }
                            catch (System.ArgumentOutOfRangeException)
                            {
                                break;
                            }
                            catch (KeyNotFoundException)
                            {
                                break;
                            }
                            names.Add(param_name);
                            values.Add(param_value);
                        }
                    }
                }

                //Normally this is the list of descriptions relating to each proceeding value returned by the API

                foreach (BitTestOutputParam output_param in Bit_output_params_table)
                {
                    //Look up the number of actual Names to append after the default names
                    if (output_param.Bit_id == Bit_test_id && output_param.robot_type == (int)Manager.Robot_info.Robot_type)
                    {
                        // A negative input count, possible because slots are signed, is treated as
                        // zero so outputs still start at slot 7.
                        long input_param_offset = num_input_params > 0 ? num_input_params : 0;
                        for (int i = 0; i < output_param.output_param_names.Count; i++)
                        {
                            int param_value;
                            try
                            {
                                // Outputs follow the inputs. With 3 inputs, the first output is
                                // read from slot 10.
                                param_value = (int)Response_info[3].api_parameters[i + input_param_offset + 7].parameter; //7 parameters + the number of actual parameter already read
                            }
                            catch (System.IndexOutOfRangeException)
                            {
                                break;
                            }
                            catch (System.ArgumentOutOfRangeException)
                            {
                                break;
                            }
                            names.Add(output_param.output_param_names[i]);
                            values.Add(param_value);
                        }
                    }
                }

                // The combined 32-bit masks are passed separately from the per-value lists. The
                // final true marks the test as performed.
                Manager.Test_result_handler(Bit_test_id, names, values, test_errors, test_warnings, true);
            }
            else
            {
                //In this case there was a fault and the test couldn't be performed
                Manager.Test_result_handler(Bit_test_id, null, null, Response_info[3].api_parameters[0].parameter, 0, false);
            }
        }

        public override void Analyze_incoming_eeprom_string_get_message(byte[] incoming_packet, int message_size, int packet_type, int message_id, int indication_byte_1, int indication_byte_2)
        {
            // The base call fills Response_info[9] from this packet, so it has to run before the
            // strings below are read.
            base.Analyze_incoming_eeprom_string_get_message(incoming_packet, message_size, packet_type, message_id, indication_byte_1, indication_byte_2);

            // Slot 0 holds the board version and slots 1 and 2 hold the robot and mainboard serial
            // numbers.
            Manager.Robot_info.Robot_serial_number = Response_info[9].api_parameters[1].parameter_string;
            Manager.Robot_info.Mainboard_serial_number = Response_info[9].api_parameters[2].parameter_string;
            Manager.Robot_info.Mainboard_version_name = Response_info[9].api_parameters[0].parameter_string;

        }
    }
}

/*
 * Decodes two kinds of robot replies by overriding RobotAPI handlers. For a built-in-test reply,
 * the result word is kept in Response_info[0x03] and in a static field. If the reply is longer
 * than that result, its words are unpacked into the same slots and paired with names from the
 * input and output tables matching the current test id and robot type. The names and values then
 * go to Manager.Test_result_handler. For an EEPROM string reply, the base parser runs first and
 * three of its strings are copied into Manager.Robot_info.
 */
using System.Collections.Generic;
using System.Linq;
using static Server.GlobalVariables;

namespace Server
{
    public class RsAPI : RobotAPI
    {
        /// <summary>
        /// Holds the same result word as slot 0 of Response_info[0x03], readable without going
        /// through that table.
        /// </summary>
        public static int Robot_bit_test_result;
        public override void Analyze_incoming_bit_message(byte[] incoming_packet, int message_size, int packet_type, int message_id, int indication_byte_1, int indication_byte_2)
        {
            
                Response_info[0x03].api_parameters[0].parameter = GlobalFunctions.Convert_byte_array_to_ushort_value(incoming_packet, API_MSG_TYPE_BIT_INDEX_BIT_RESULT);
                Robot_bit_test_result = GlobalFunctions.Convert_byte_array_to_ushort_value(incoming_packet, API_MSG_TYPE_BIT_INDEX_BIT_RESULT);
                // Payload length taken from the single size byte of the packet, less one.
                long num_of_bytes = incoming_packet[COM_PACKET_INDEX_MESSAGE_SIZE] - 1;
                // more than just test result is in the returned packet, parameters received for passed test            
            if ( num_of_bytes > 0x08)
            {
                // The word at offset 0x08 is the parameter count; the loop's first pass also
                // stores it in slot 1.
                long num_of_params = GlobalFunctions.Convert_byte_array_to_ushort_value(incoming_packet, 0x08);
                int i = 0x0;
                // Every word that the reply carries is read, and at least as many as its count
                // states; a reply shorter than its count is partly filled and reports nothing.
                while (i <= num_of_params || 0x08 + (i * 0x02) + 0x01 < num_of_bytes)
                {
                    try
                    {
                        // Word i is read from offset 0x08 + 2i as signed, so 0xFFFF becomes -1,
                        // and lands one slot higher, leaving slot 0 for the result.
                        Response_info[0x03].api_parameters[i + 1].parameter = GlobalFunctions.Convert_ushort_to_short(GlobalFunctions.Convert_byte_array_to_ushort_value(incoming_packet, 0x08 + (i * 0x02)));
                    }
                    catch { return; }
                    i = i + 1;
                }
                long num_of_out_params;
                long num_of_in_params;
                long test_errors;
                long test_warnings;
                List<string> param_names_list;
                List<int> param_values_list;
                // Slot 1 comes from offset 0x08 and slot 2 from offset 0x0A; slots 3 to 6 hold the
                // error and warning halves.
                num_of_out_params = Response_info[0x03].api_parameters[0x01].parameter;
                num_of_in_params = Response_info[0x03].api_parameters[0x02].parameter;
                // Two words join high word first, so slots 3 = 0x0001 and 4 = 0x0002 give
                // 0x00010002 (65538); masking with 0xFFFF undoes the sign from the short
                // conversion.
                test_errors = ((Response_info[0x03].api_parameters[0x03].parameter & 0xFFFF) << 16) |
                                                Response_info[0x03].api_parameters[0x04].parameter & 0xFFFF;
                test_warnings = ((Response_info[0x03].api_parameters[0x05].parameter & 0xFFFF) << 16) |
                                                 Response_info[0x03].api_parameters[0x06].parameter & 0xFFFF;
                param_names_list = new List<string>();
                param_values_list = new List<int>();
                // These four summary entries always lead the lists, so the table-driven values
                // follow from position 4 on.
                param_names_list.Add("Number of output parameters");
                param_names_list.Add("Number of input parameters");
                param_names_list.Add("Test Errors");
                param_names_list.Add("Test Warnings");
                param_values_list.Add(((int)num_of_out_params));
                param_values_list.Add(((int)num_of_in_params));
                param_values_list.Add(((int)test_errors));
                param_values_list.Add(((int)test_warnings));
                foreach (GlobalVariables.BitTestInputParam item in GlobalVariables.Bit_input_params_table)
                {
                    // Only table rows for the current test id and robot type add names, so an
                    // unmatched test reports just the four summary values.
                    if (item.Bit_id == RobotAPI.Bit_test_id &&
                        item.robot_type == (int)Manager.Robot_info.Robot_type)
                    {
                        // Input values begin at slot 7; names skip entry 0 of the table row, and
                        // the loop stops at whichever of count, names or slots runs out first.
                        for (int index = 0; index < num_of_in_params &&
                            index + 0x01 < item.input_params.Count() &&
                            0x07 + index < Response_info[0x03].api_parameters.Count(); index++)
                        {
                            param_names_list.Add(item.input_params[index + 0x01].param_name);
                            param_values_list.Add(((int)Response_info[0x03].api_parameters[(0x07 + index)].parameter));
                        }
                    }
                }
                foreach (GlobalVariables.BitTestOutputParam item in GlobalVariables.Bit_output_params_table)
                {
                    if (item.Bit_id == RobotAPI.Bit_test_id &&
                        item.robot_type == (int)Manager.Robot_info.Robot_type)
                    {
                        // Output values sit right after the inputs, so with 3 inputs the first
                        // output is read from slot 10.
                        for (int index = 0; index < item.output_param_names.Count &&
                            index + num_of_in_params + 0x07 >= 0 &&
                            index + num_of_in_params + 0x07 < Response_info[0x03].api_parameters.Count(); index++)
                        {
                            param_names_list.Add(item.output_param_names[index]);
                            param_values_list.Add(((int)Response_info[0x03].api_parameters[(index + num_of_in_params + 0x07)].parameter));
                        }
                    }
                }
                Manager.Test_result_handler(RobotAPI.Bit_test_id, param_names_list, param_values_list, test_errors, test_warnings, true, null, "", null, null);
            }
            else
            {
                // A reply without parameters reports the bare result word as the error value and
                // flags that no parameter lists came with it.
                Manager.Test_result_handler(RobotAPI.Bit_test_id, null, null, Response_info[0x03].api_parameters[0].parameter, 0, false, null, "", null, null);
            }

        }
        public override void Analyze_incoming_eeprom_string_get_message(byte[] incoming_packet, int message_size, int packet_type, int message_id, int indication_byte_1, int indication_byte_2)
        {
            // The base parser must run first, since it fills the Response_info[0x09] strings that
            // are read below.
            base.Analyze_incoming_eeprom_string_get_message(incoming_packet, message_size, packet_type, message_id, indication_byte_1, indication_byte_2);
            Manager.Robot_info.Robot_serial_number = Response_info[0x09].api_parameters[0x01].parameter_string;
            Manager.Robot_info.Mainboard_serial_number = Response_info[0x09].api_parameters[0x02].parameter_string;
            // Slot 0 holds the version name, while slots 1 and 2 hold the two serial numbers.
            Manager.Robot_info.Mainboard_version_name = Response_info[0x09].api_parameters[0x00].parameter_string;
        }
    }
}

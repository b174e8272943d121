/*
 * Hand-built reply packets are fed to the RsAPI and RcAPI analyzers. The tests then check the
 * TestResultEvent that Manager publishes, the shared Bit_test_errors_bit list and the Robot_info
 * fields filled from an EEPROM string reply. Before each BIT test, Load_bit_tables sets the robot
 * type, RobotAPI.Bit_test_id and the three shared BIT tables. The analyzers are expected to look
 * up names and messages in those tables. Each theory runs once for RS_robot and once for RC_robot.
 * Published_events collects events only inside its using block.
 */
using System.Collections.Generic;
using System.Text;
using Server.Events;
using Xunit;
using static Server.GlobalVariables;

namespace Server.Tests
{
    /// <summary>
    /// BIT results and the robot identity at the handler level: the RS and RC analyzers handed
    /// reply packets.
    /// </summary>
    public class RobotReplyHandlerTests
    {
        /// <summary>
        /// The same id goes into RobotAPI.Bit_test_id and into every table entry, so lookups by BIT
        /// id find these entries.
        /// </summary>
        private const int BIT_ID = 12;

        /// <summary>
        /// One BIT for the robot type: input names after the table's first entry, two outputs and
        /// a message for error bit 2.
        /// </summary>
        private static void Load_bit_tables(RobotType robot_type)
        {
            Manager.Robot_info.Robot_type = robot_type;
            RobotAPI.Bit_test_id = BIT_ID;
            BitTestInputParam input = new BitTestInputParam { Bit_id = BIT_ID, robot_type = (int)robot_type };
            input.input_params.Add(new BitTestInputParam.InputParam("Test number", 0));
            input.input_params.Add(new BitTestInputParam.InputParam("Speed", 0));
            Bit_input_params_table = new List<BitTestInputParam> { input };
            BitTestOutputParam output = new BitTestOutputParam { Bit_id = BIT_ID, robot_type = (int)robot_type };
            output.output_param_names.AddRange(new[] { "Current", "Voltage" });
            Bit_output_params_table = new List<BitTestOutputParam> { output };
            // The second error entry belongs to RX_robot and uses bit 0. The first test expects
            // "Error bit 0" rather than "Other robot", so entries for another robot type are
            // expected to be ignored.
            Bit_error_messages_table = new List<BitTestErrorMessage> {
                new BitTestErrorMessage { Bit_id = BIT_ID, robot_type = (int)robot_type, error_bit_number = 2, message = "Motor stalled" },
                new BitTestErrorMessage { Bit_id = BIT_ID, robot_type = (int)RobotType.RX_robot, error_bit_number = 0, message = "Other robot" }
            };
        }

        private static RobotAPI Robot(RobotType robot_type)
        {
            // Any robot type other than RS_robot gets an RcAPI.
            return robot_type == RobotType.RS_robot ? (RobotAPI)new RsAPI() : new RcAPI();
        }

        private static void Analyze_bit(RobotAPI robot, byte[] packet)
        {
            // Bytes 1 to 5 are passed as size, type, id and the two indications, in the order
            // Packets.Reply writes them.
            robot.Analyze_incoming_bit_message(packet, packet[1], packet[2], packet[3], packet[4], packet[5]);
        }

        [Theory]
        [InlineData(RobotType.RS_robot)]
        [InlineData(RobotType.RC_robot)]
        public void Bit_reply_with_parameters_publishes_named_values(RobotType robot_type)
        {
            Load_bit_tables(robot_type);
            // Result, then the count of the words after it, inputs, errors and warnings as high
            // and low words, one input and two outputs; -2 checks the sign of a word.
            byte[] packet = Packets.Reply(3, Packets.Words(0, 8, 1, 0, 0b101, 1, 0, 55, 700, 0xFFFE));
            using (Published_events published = new Published_events())
            {
                Analyze_bit(Robot(robot_type), packet);

                TestResultEvent result = Assert.Single(published.Of<TestResultEvent>());
                Assert.True(result.Test_performed);
                Assert.Equal(BIT_ID, result.Bit_test_id);
                Assert.Equal(new[] { "Number of output parameters", "Number of input parameters", "Test Errors", "Test Warnings", "Speed", "Current", "Voltage" }, result.Param_names);
                // Traced: errors combine high word 0 and low word 0b101 into 5, and warnings
                // combine high 1 and low 0 into 1<<16 = 0x10000. The last output word 0xFFFE is
                // read as signed, giving -2.
                Assert.Equal(new[] { 8, 1, 0b101, 0x10000, 55, 700, -2 }, result.Param_values);
                // Errors 0b101 set bits 0 and 2. Only bit 2 has a message for this robot type, so
                // bit 0 gets the generic text. Warnings 0x10000 set bit 16.
                Assert.Equal(new[] { 0, 2 }, Bit_test_errors_bit);
                Assert.Equal(new[] { "Error bit 0", "Motor stalled" }, result.Errors_messages);
                Assert.Equal(new[] { "Warning bit 16" }, result.Warnings_messages);
            }
        }

        [Theory]
        [InlineData(RobotType.RS_robot)]
        [InlineData(RobotType.RC_robot)]
        public void Bit_reply_is_read_to_its_end_and_one_shorter_than_its_count_reports_nothing(RobotType robot_type)
        {
            Load_bit_tables(robot_type);
            RobotAPI robot = Robot(robot_type);
            using (Published_events published = new Published_events())
            {
                // A count of the two outputs alone, smaller than the words that follow it.
                Analyze_bit(robot, Packets.Reply(3, Packets.Words(0, 2, 1, 0, 0b101, 1, 0, 55, 700, 0xFFFE)));
                // After its count of 8, this reply carries only three words, so it is expected to
                // publish nothing.
                Analyze_bit(robot, Packets.Reply(3, Packets.Words(0, 8, 1, 0, 0b100)));

                TestResultEvent result = Assert.Single(published.Of<TestResultEvent>());
                // The first reply's count is reported as 2, yet all the words after it are still
                // read.
                Assert.Equal(new[] { 2, 1, 0b101, 0x10000, 55, 700, -2 }, result.Param_values);
            }
        }

        [Theory]
        [InlineData(RobotType.RS_robot)]
        [InlineData(RobotType.RC_robot)]
        public void Result_only_reply_reports_a_test_not_performed(RobotType robot_type)
        {
            Load_bit_tables(robot_type);
            using (Published_events published = new Published_events())
            {
                // The reply holds only the result word 0b100, which sets error bit 2. No
                // parameters are expected, so the test is reported as not performed.
                Analyze_bit(Robot(robot_type), Packets.Reply(3, Packets.Words(0b100)));

                TestResultEvent result = Assert.Single(published.Of<TestResultEvent>());
                Assert.False(result.Test_performed);
                Assert.Null(result.Param_names);
                Assert.Equal(0b100, result.Test_errors);
                Assert.Equal(new[] { "Motor stalled" }, result.Errors_messages);
            }
        }

        [Theory]
        [InlineData(RobotType.RS_robot)]
        [InlineData(RobotType.RC_robot)]
        public void Eeprom_string_reply_fills_the_robot_identity(RobotType robot_type)
        {
            // A fresh Robot_info means the checked values can come only from this reply.
            Manager.Robot_info = new RobotConfigurationInfo();
            // Three NUL-terminated strings, expected in the order mainboard version name, robot
            // serial number, mainboard serial number.
            byte[] packet = Packets.Reply(9, Encoding.ASCII.GetBytes("MB-2.1\0RS1751024068\0M99\0"));

            Robot(robot_type).Analyze_incoming_eeprom_string_get_message(packet, packet[1], packet[2], packet[3], packet[4], packet[5]);

            Assert.Equal(("RS1751024068", "M99", "MB-2.1"), (Manager.Robot_info.Robot_serial_number, Manager.Robot_info.Mainboard_serial_number, Manager.Robot_info.Mainboard_version_name));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Server.Events;
using StandIns;
using Xunit;
using static Server.GlobalVariables;

namespace Server.Tests
{
    /// <summary>
    /// The docking station, the ATE, BIT results and the robot identity through Manager and the
    /// device APIs, on the device stand-ins, and the packet rules of the link.
    /// </summary>
    public class DeviceTests
    {
        private static T Opened<T>(T device) where T : CommunicationDevice
        {
            device.Open(1, false);
            return device;
        }

        [Fact]
        public void Ate_reports_what_it_was_set_to()
        {
            Manager.Ate_api = new AteAPI(ConnectionType.Serial_port, "COM7") { Communication_device = Opened(new AteStandIn()) };
            using (Published_events published = new Published_events())
            {
                // Each setter is expected to return true; none of them publishes anything.
                Assert.True(Manager.Set_garden_parameters(AteAPI.GardenType.Separated_zone, AteAPI.GardenLength.Long, AteAPI.WireThickness.Two_ohm, false));
                Assert.True(Manager.Motor_parameters(AteAPI.MotorDirection.Forward, AteAPI.MotorDirection.Backward, 50, 60));
                Assert.True(Manager.Led_state(0b111, true));
                Assert.True(Manager.Led_state(0b010, false));
                Assert.True(Manager.Garden_dirct(true));
                Assert.True(Manager.Get_ate_parameter());

                // Only Get_ate_parameter publishes, once, with every value set above.
                DeviceResponseEvent response = Assert.Single(published.Of<DeviceResponseEvent>());
                Assert.Equal(DeviceType.Ate, response.Device_type);
                // LED bits combine: turning 0b111 on and then 0b010 off leaves 0b101. The motor
                // speeds 50 and 60 come back as given.
                Assert.Equal(new long[] { 1, 1, 1, 0, 1, 2, 50, 60, 0b101, 1 }, response.Response_info.api_parameters.Take(10).Select(parameter => parameter.parameter));
            }
        }

        [Fact]
        public void Without_an_ate_each_call_returns_false()
        {
            // With no ATE API, every call below is expected to fail rather than throw.
            Manager.Ate_api = null;

            Assert.False(Manager.Set_garden_parameters(AteAPI.GardenType.Main_zone, AteAPI.GardenLength.Short));
            Assert.False(Manager.Motor_parameters(AteAPI.MotorDirection.Stop, AteAPI.MotorDirection.Stop, 0, 0));
            Assert.False(Manager.Led_state(1, true));
            Assert.False(Manager.Garden_dirct(false));
            Assert.False(Manager.Get_ate_parameter());
        }

        [Fact]
        public void Docking_station_reports_its_signal_type()
        {
            Manager.Docking_station_api = new DockingStationAPI(ConnectionType.Serial_port, "COM8") { Communication_device = Opened(new DockingStationStandIn()) };
            using (Published_events published = new Published_events())
            {
                Assert.True(Manager.Docking_station_Set_signal_type(DockingStationAPI.WireSignalType.C));
                Assert.True(Manager.Get_docking_station_parameters());

                DeviceResponseEvent response = Assert.Single(published.Of<DeviceResponseEvent>());
                // Signal type C is expected to come back as parameter value 2.
                Assert.Equal((DeviceType.Docking_station, 2L), (response.Device_type, response.Response_info.api_parameters[0].parameter));
            }
        }

        private static RobotStandIn Connect_robot(RobotType robot_type)
        {
            RobotStandIn robot = Opened(new RobotStandIn());
            Manager.Robot_api = robot_type == RobotType.RS_robot ? (RobotAPI)new RsAPI() : new RcAPI();
            Manager.Robot_api.Communication_device = robot;
            Manager.Robot_info = new RobotConfigurationInfo { Robot_type = robot_type };
            return robot;
        }

        [Theory]
        [InlineData(RobotType.RS_robot)]
        [InlineData(RobotType.RC_robot)]
        public void Bit_request_publishes_the_named_values_that_the_robot_sent(RobotType robot_type)
        {
            RobotStandIn robot = Connect_robot(robot_type);
            // The error word 0x10000 has only bit 16 set, which should become the message "Error
            // bit 16".
            robot.Bit_results[12] = new RobotStandIn.Bit_result { Inputs = new[] { 30 }, Outputs = new[] { 700, 12 }, Errors = 0x10000 };
            BitTestInputParam input = new BitTestInputParam { Bit_id = 12, robot_type = (int)robot_type };
            // Named values are checked from the fifth entry on, so the list starts at Speed and
            // "Test number" is not among them.
            input.input_params.Add(new BitTestInputParam.InputParam("Test number", 12));
            input.input_params.Add(new BitTestInputParam.InputParam("Speed", 30));
            Bit_input_params_table = new List<BitTestInputParam> { input };
            BitTestOutputParam output = new BitTestOutputParam { Bit_id = 12, robot_type = (int)robot_type };
            output.output_param_names.AddRange(new[] { "Current", "Voltage" });
            Bit_output_params_table = new List<BitTestOutputParam> { output };
            // An empty error table leaves no message for the set bit, so the generic "Error bit
            // 16" text is expected.
            Bit_error_messages_table = new List<BitTestErrorMessage>();
            RobotAPI.Bit_test_id = 12;
            using (Published_events published = new Published_events())
            {
                // The BIT request carries test number 12 as its payload.
                Assert.True(Manager.Robot_api.Robot_send_api_message(API_Device_To_Mainboard_Messages.Bit, Packets.Words(12)));

                TestResultEvent result = Assert.Single(published.Of<TestResultEvent>());
                Assert.Equal(new[] { "Speed", "Current", "Voltage" }, result.Param_names.Skip(4));
                Assert.Equal(new[] { 30, 700, 12 }, result.Param_values.Skip(4));
                Assert.Equal(new[] { "Error bit 16" }, result.Errors_messages);
            }
        }

        [Fact]
        public void A_robot_that_does_not_answer_fails_the_request()
        {
            RobotStandIn robot = Connect_robot(RobotType.RS_robot);
            // A robot that is powered off never answers, so both the request and the wait return
            // false.
            robot.Powered_on = false;

            Assert.False(Manager.Robot_api.Robot_send_api_message(API_Device_To_Mainboard_Messages.Bit, Packets.Words(12)));
            Assert.False(Manager.Wait_for_robot_response(false, 300));
        }

        [Fact]
        public void Eeprom_string_request_fills_the_robot_identity()
        {
            RobotStandIn robot = Connect_robot(RobotType.RC_robot);
            robot.Robot_serial_number = "RC1751024068";

            Assert.True(Manager.Robot_api.Robot_send_api_message(API_Device_To_Mainboard_Messages.Eeprom_string_get, null));

            Assert.Equal(("RC1751024068", "M0000000001", "MB-1.0"), (Manager.Robot_info.Robot_serial_number, Manager.Robot_info.Mainboard_serial_number, Manager.Robot_info.Mainboard_version_name));
        }

        [Fact]
        public void Telemetry_is_read_now_and_then_periodically()
        {
            RobotStandIn robot = Connect_robot(RobotType.RS_robot);

            Assert.True(Manager.Get_robot_telemetry());
            Assert.Equal(25000, Manager.Robot_api.Response_info[2].api_parameters[0].parameter);

            robot.Battery_voltage = 24000;
            Manager.Robot_enable_periodic_communication(true, 0);
            try
            {
                // Waits up to 3 seconds for a periodic read to pick up the new voltage of 24000.
                Assert.True(SpinWait.SpinUntil(() => Manager.Robot_api.Response_info[2].api_parameters[0].parameter == 24000, 3000));
            }
            finally
            {
                // Periodic reads are turned off even if the wait fails, so they do not keep
                // running into later tests.
                Manager.Robot_enable_periodic_communication(false, 0);
            }
        }

        /// <summary>
        /// A link whose far end sends the given bytes.
        /// </summary>
        private class Wire : CommunicationDevice
        {
            /// <summary>
            /// Every chunk's bytes, joined in order; nothing is ever added later.
            /// </summary>
            private readonly Queue<byte> Incoming;

            public Wire(params byte[][] chunks) : base(ConnectionType.Serial_port, "WIRE")
            {
                Incoming = new Queue<byte>(chunks.SelectMany(chunk => chunk));
            }

            /// <summary>
            /// Returns whatever is queued, up to count, and returns 0 once the queue is empty
            /// instead of waiting for the timeout.
            /// </summary>
            protected override int Read(byte[] buffer, int offset, int count, int timeout)
            {
                int read = 0;
                for (; read < count && Incoming.Count > 0; read++)
                    buffer[offset + read] = Incoming.Dequeue();
                return read;
            }
        }

        [Fact]
        public void Packets_with_a_wrong_checksum_or_cut_short_are_not_taken()
        {
            byte[] good = Packets.Reply(5, Packets.Words(7));
            byte[] bad_checksum = (byte[])good.Clone();
            // Raising the last byte by one breaks the checksum and leaves the length unchanged.
            bad_checksum[bad_checksum.Length - 1]++;

            Assert.Null(new Wire(bad_checksum).Receive(50));
            // A packet cut one byte short is also rejected when no more bytes arrive.
            Assert.Null(new Wire(good.Take(good.Length - 1).ToArray()).Receive(50));
            // Two junk bytes and the bad packet come first; Receive is expected to skip both and
            // return the good packet whole.
            Assert.Equal(good, new Wire(new byte[] { 1, 2 }, bad_checksum, good).Receive(50));
        }
    }
}

using static Server.GlobalVariables;

namespace Server
{
    /// <summary>
    /// The test equipment (ATE) that plays the garden around a robot under test.
    /// </summary>
    public class AteAPI
    {
        public enum GardenType { Main_zone, Separated_zone }
        public enum GardenLength { Short, Long }
        public enum WireThickness { One_ohm, Two_ohm }
        public enum MotorDirection { Stop, Forward, Backward }

        public CommunicationDevice Communication_device;
        public ResponseInfoType Response_info = new ResponseInfoType();

        public AteAPI(ConnectionType connection_type, string port)
        {
            Communication_device = new CommunicationDevice(connection_type, port);
        }

        private bool Request(byte message_id, params byte[] data)
        {
            return Communication_device.Request(message_id, data, Response_info, Manager.LONG_TIME_FOR_ROBOT_RESPONSE);
        }

        /// <summary>
        /// The ATE answers with the state that it was set to, as words in Response_info.
        /// </summary>
        public bool Get_ate_parameters()
        {
            return Request(1);
        }

        /// <summary>
        /// open false leaves the garden wire cut.
        /// </summary>
        public bool Ate_config_garden(GardenType garden_type, GardenLength garden_length, WireThickness wire_thickness, bool open)
        {
            return Request(2, (byte)garden_type, (byte)garden_length, (byte)wire_thickness, (byte)(open ? 1 : 0));
        }

        public bool Drive_motors_enable(byte left_direction, byte right_direction, byte left_pwm, byte right_pwm)
        {
            return Request(3, left_direction, right_direction, left_pwm, right_pwm);
        }

        /// <summary>
        /// Turns the leds of the bit map on or off; the others keep their state.
        /// </summary>
        public bool Open_leds(int bit_map, bool state)
        {
            return Request(4, (byte)(bit_map >> 8), (byte)bit_map, (byte)(state ? 1 : 0));
        }

        public bool capsize_garden(bool state)
        {
            return Request(5, (byte)(state ? 1 : 0));
        }
    }
}

using System;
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
            throw new NotImplementedException();
        }

        public bool Get_ate_parameters()
        {
            throw new NotImplementedException();
        }

        public bool Ate_config_garden(GardenType garden_type, GardenLength garden_length, WireThickness wire_thickness, bool open)
        {
            throw new NotImplementedException();
        }

        public bool Drive_motors_enable(byte left_direction, byte right_direction, byte left_pwm, byte right_pwm)
        {
            throw new NotImplementedException();
        }

        public bool Open_leds(int bit_map, bool state)
        {
            throw new NotImplementedException();
        }

        public bool capsize_garden(bool state)
        {
            throw new NotImplementedException();
        }
    }
}

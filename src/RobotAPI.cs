using System;
using System.Text;
using static Server.GlobalVariables;

namespace Server
{
    /// <summary>
    /// The robot's API messages over its communication device. RsAPI, RcAPI and RkAPI read the
    /// replies that differ between robot types.
    /// </summary>
    public class RobotAPI
    {
        /// <summary>
        /// The BIT whose reply is awaited; the BIT analyzers look up its parameter names by it.
        /// </summary>
        public static int Bit_test_id;
        /// <summary>
        /// A field, not a property, because Manager hands it on by ref.
        /// </summary>
        public CommunicationDevice Communication_device;
        /// <summary>
        /// The last reply of each message id, indexed by that id.
        /// </summary>
        public ResponseInfoType[] Response_info;

        public RobotAPI()
        {
            Response_info = new ResponseInfoType[byte.MaxValue + 1];
            for (int id = 0; id < Response_info.Length; id++)
                Response_info[id] = new ResponseInfoType();
        }

        public RobotAPI(ConnectionType connection_type, string port_name) : this()
        {
            Communication_device = new CommunicationDevice(connection_type, port_name);
        }

        public bool Robot_send_api_message(API_Device_To_Mainboard_Messages message, byte[] data, int timeout = Manager.SHORT_TIME_FOR_ROBOT_RESPONSE)
        {
            throw new NotImplementedException();
        }

        public void Analyze_incoming_message(byte[] packet)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The robot types that report BIT results override this; here the data words are kept
        /// like any other reply.
        /// </summary>
        public virtual void Analyze_incoming_bit_message(byte[] incoming_packet, int message_size, int packet_type, int message_id, int indication_byte_1, int indication_byte_2)
        {
            Store_data_words(incoming_packet);
        }

        /// <summary>
        /// The data holds zero-terminated strings: the board version, the robot serial and the
        /// mainboard serial, kept in that order in Response_info[9].
        /// </summary>
        public virtual void Analyze_incoming_eeprom_string_get_message(byte[] incoming_packet, int message_size, int packet_type, int message_id, int indication_byte_1, int indication_byte_2)
        {
            int size = incoming_packet[COM_PACKET_INDEX_MESSAGE_SIZE];
            string[] strings = Encoding.ASCII.GetString(incoming_packet, COM_PACKET_INDEX_INDICATION_2 + 1, size - COM_PACKET_INDEX_INDICATION_2 - 2).Split('\0');
            ResponseInfoType response_info = Response_info[incoming_packet[COM_PACKET_INDEX_MESSAGE_ID]];
            for (int k = 0; k < strings.Length && k < response_info.api_parameters.Length; k++)
                response_info.api_parameters[k].parameter_string = strings[k];
        }

        /// <summary>
        /// Keeps the reply's data words, big-endian, in the Response_info of its message id.
        /// </summary>
        protected void Store_data_words(byte[] packet)
        {
            int size = packet[COM_PACKET_INDEX_MESSAGE_SIZE];
            ResponseInfoType response_info = Response_info[packet[COM_PACKET_INDEX_MESSAGE_ID]];
            response_info.api_message_id = packet[COM_PACKET_INDEX_MESSAGE_ID];
            for (int index = COM_PACKET_INDEX_INDICATION_2 + 1, k = 0; index + 1 < size - 1 && k < response_info.api_parameters.Length; index += 2, k++)
                response_info.api_parameters[k].parameter = GlobalFunctions.Convert_byte_array_to_ushort_value(packet, index);
        }
    }
}

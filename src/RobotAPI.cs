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

        /// <summary>
        /// Sends the message and hands every packet that comes back to Analyze_incoming_message,
        /// until the robot's answer to this message. False when it does not answer in time.
        /// </summary>
        public bool Robot_send_api_message(API_Device_To_Mainboard_Messages message, byte[] data, int timeout = Manager.SHORT_TIME_FOR_ROBOT_RESPONSE)
        {
            if (!Communication_device.Send_api_message((byte)message, data))
                return false;
            for (byte[] packet = Communication_device.Receive(timeout); packet != null; packet = Communication_device.Receive(timeout))
            {
                Analyze_incoming_message(packet);
                if (packet[COM_PACKET_INDEX_MESSAGE_ID] == (byte)message)
                    return true;
            }
            return false;
        }

        public void Analyze_incoming_message(byte[] packet)
        {
            int message_id = packet[COM_PACKET_INDEX_MESSAGE_ID];
            switch ((API_Device_To_Mainboard_Messages)message_id)
            {
                case API_Device_To_Mainboard_Messages.Bit:
                    Analyze_incoming_bit_message(packet, packet[COM_PACKET_INDEX_MESSAGE_SIZE], packet[COM_PACKET_INDEX_MESSAGE_TYPE], message_id, packet[COM_PACKET_INDEX_INDICATION_1], packet[COM_PACKET_INDEX_INDICATION_2]);
                    break;
                case API_Device_To_Mainboard_Messages.Eeprom_string_get:
                    Analyze_incoming_eeprom_string_get_message(packet, packet[COM_PACKET_INDEX_MESSAGE_SIZE], packet[COM_PACKET_INDEX_MESSAGE_TYPE], message_id, packet[COM_PACKET_INDEX_INDICATION_1], packet[COM_PACKET_INDEX_INDICATION_2]);
                    break;
                default:
                    CommunicationDevice.Store_data_words(packet, Response_info[message_id]);
                    break;
            }
        }

        /// <summary>
        /// The robot types that report BIT results override this; here the data words are kept
        /// like any other reply.
        /// </summary>
        public virtual void Analyze_incoming_bit_message(byte[] incoming_packet, int message_size, int packet_type, int message_id, int indication_byte_1, int indication_byte_2)
        {
            CommunicationDevice.Store_data_words(incoming_packet, Response_info[message_id]);
        }

        /// <summary>
        /// The data holds zero-terminated strings: the board version, the robot serial and the
        /// mainboard serial, kept in that order in Response_info[9].
        /// </summary>
        public virtual void Analyze_incoming_eeprom_string_get_message(byte[] incoming_packet, int message_size, int packet_type, int message_id, int indication_byte_1, int indication_byte_2)
        {
            int size = incoming_packet[COM_PACKET_INDEX_MESSAGE_SIZE];
            string[] strings = Encoding.ASCII.GetString(incoming_packet, COM_PACKET_INDEX_INDICATION_2 + 1, size - COM_PACKET_INDEX_INDICATION_2 - 2).Split('\0');
            ResponseInfoType response_info = Response_info[message_id];
            for (int k = 0; k < strings.Length && k < response_info.api_parameters.Length; k++)
                response_info.api_parameters[k].parameter_string = strings[k];
        }
    }
}

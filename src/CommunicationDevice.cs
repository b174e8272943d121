using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using static Server.GlobalVariables;

namespace Server
{
    /// <summary>
    /// The serial link to a robot, an ATE or a docking station. Packets are: preamble, size (all
    /// bytes, the checksum included), message type, message id, two indication bytes, the data
    /// (words big-endian) and a checksum, the low byte of the sum of the bytes before it.
    /// </summary>
    public class CommunicationDevice
    {
        private const int PACKET_HEADER_SIZE = COM_PACKET_INDEX_INDICATION_2 + 1;

        public ConnectionType Connection_type;
        protected SerialPort Serial_port;
        /// <summary>
        /// Bytes read from the link and not yet taken by Receive.
        /// </summary>
        private readonly List<byte> Received_bytes = new List<byte>();
        /// <summary>
        /// In programmer mode the robot's loader answers in raw bytes, not in API packets.
        /// </summary>
        private bool Programmer_mode;

        public CommunicationDevice(ConnectionType connection_type, string port_name)
        {
            this.Connection_type = connection_type;
            this.Serial_port = new SerialPort(port_name, 115200);
        }

        public string Get_port_name()
        {
            return Serial_port.PortName;
        }

        public virtual bool Open(int retries, bool show_error)
        {
            for (int retry = 1; retry <= retries; retry++)
            {
                try
                {
                    if (!Serial_port.IsOpen)
                        Serial_port.Open();
                    return true;
                }
                catch (Exception e)
                {
                    Manager.Catch_exception(e, "CommunicationDevice.Open", retry, Get_port_name());
                    if (retry == retries && show_error)
                        Manager.Send_notifications("Can't open " + Get_port_name() + ": " + e.Message);
                    Thread.Sleep(100);
                }
            }
            return false;
        }

        /// <summary>
        /// True once the port is closed; the caller is logged, since several parts close it.
        /// </summary>
        public virtual bool Close(string caller)
        {
            Manager.Add_line_to_log_file("Close port", Get_port_name() + " by " + caller);
            try
            {
                Serial_port.Close();
                return !Serial_port.IsOpen;
            }
            catch (Exception e)
            {
                Manager.Catch_exception(e, "CommunicationDevice.Close", 0, caller);
                return false;
            }
        }

        public void Set_programmer_mode(bool enable)
        {
            lock (Received_bytes)
            {
                Programmer_mode = enable;
                Received_bytes.Clear();
            }
        }

        /// <summary>
        /// A request packet of this tool's message type.
        /// </summary>
        protected static byte[] Build_packet(byte message_id, byte[] data)
        {
            data = data ?? new byte[0];
            List<byte> packet = new List<byte> { API_MSG_PREAMBLE, (byte)(PACKET_HEADER_SIZE + data.Length + 1), API_MSG_TYPE_UART, message_id, 0, 0 };
            packet.AddRange(data);
            packet.Add((byte)packet.Sum(value => value));
            return packet.ToArray();
        }

        public bool Send_api_message(byte message_id, byte[] data)
        {
            try
            {
                Write(Build_packet(message_id, data));
                return true;
            }
            catch (Exception e)
            {
                Manager.Catch_exception(e, "Send_api_message", message_id, Get_port_name());
                return false;
            }
        }

        /// <summary>
        /// The next valid packet, or in programmer mode the raw bytes that arrived; null when
        /// nothing arrives in time. Bytes before a preamble, and packets whose checksum is wrong,
        /// are dropped.
        /// </summary>
        public byte[] Receive(int timeout)
        {
            DateTime end_time = DateTime.Now.AddMilliseconds(timeout);
            byte[] buffer = new byte[256];
            while (true)
            {
                lock (Received_bytes)
                {
                    byte[] taken = Programmer_mode ? Take_raw_bytes() : Take_packet();
                    if (taken != null)
                        return taken;
                }
                int remaining = (int)(end_time - DateTime.Now).TotalMilliseconds;
                if (remaining <= 0)
                    return null;
                int count;
                try
                {
                    count = Read(buffer, 0, buffer.Length, remaining);
                }
                catch (Exception e)
                {
                    Manager.Catch_exception(e, "Receive", 0, Get_port_name());
                    return null;
                }
                lock (Received_bytes)
                    Received_bytes.AddRange(buffer.Take(count));
            }
        }

        private byte[] Take_raw_bytes()
        {
            if (Received_bytes.Count == 0)
                return null;
            byte[] raw = Received_bytes.ToArray();
            Received_bytes.Clear();
            return raw;
        }

        private byte[] Take_packet()
        {
            while (true)
            {
                int start = Received_bytes.IndexOf(API_MSG_PREAMBLE);
                Received_bytes.RemoveRange(0, start < 0 ? Received_bytes.Count : start);
                if (Received_bytes.Count <= COM_PACKET_INDEX_MESSAGE_SIZE)
                    return null;
                int size = Received_bytes[COM_PACKET_INDEX_MESSAGE_SIZE];
                if (size > PACKET_HEADER_SIZE)
                {
                    // A packet cut short waits for the rest of its bytes.
                    if (Received_bytes.Count < size)
                        return null;
                    byte[] packet = Received_bytes.Take(size).ToArray();
                    if ((byte)packet.Take(size - 1).Sum(value => value) == packet[size - 1])
                    {
                        Received_bytes.RemoveRange(0, size);
                        return packet;
                    }
                }
                // Not a packet: look for the next preamble.
                Received_bytes.RemoveAt(0);
            }
        }

        /// <summary>
        /// Sends a request and waits for the device's answer of the same message id, whose data
        /// words are kept in response_info. False when no answer comes in time.
        /// </summary>
        public bool Request(byte message_id, byte[] data, ResponseInfoType response_info, int timeout)
        {
            if (!Send_api_message(message_id, data))
                return false;
            for (byte[] packet = Receive(timeout); packet != null; packet = Receive(timeout))
            {
                if (packet[COM_PACKET_INDEX_MESSAGE_ID] == message_id)
                {
                    Store_data_words(packet, response_info);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Keeps the packet's data words, big-endian, in response_info.
        /// </summary>
        public static void Store_data_words(byte[] packet, ResponseInfoType response_info)
        {
            int size = packet[COM_PACKET_INDEX_MESSAGE_SIZE];
            response_info.api_message_id = packet[COM_PACKET_INDEX_MESSAGE_ID];
            for (int index = PACKET_HEADER_SIZE, k = 0; index + 1 < size - 1 && k < response_info.api_parameters.Length; index += 2, k++)
                response_info.api_parameters[k].parameter = GlobalFunctions.Convert_byte_array_to_ushort_value(packet, index);
        }

        protected virtual void Write(byte[] data)
        {
            Serial_port.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Reads what has arrived, waiting up to timeout ms for the first byte; 0 when nothing came.
        /// </summary>
        protected virtual int Read(byte[] buffer, int offset, int count, int timeout)
        {
            Serial_port.ReadTimeout = timeout;
            try
            {
                return Serial_port.Read(buffer, offset, count);
            }
            catch (TimeoutException)
            {
                return 0;
            }
        }
    }
}

// The common part of the device stand-ins (robot, ATE, docking station), which take the place of
// the serial devices that these machines lack. A stand-in is a CommunicationDevice whose port is
// in process: each packet written to it is answered at once from the device's own state, and the
// answer is read back as a real port's bytes would be.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Server;
using static Server.GlobalVariables;

namespace StandIns
{
    public abstract class DeviceStandIn : CommunicationDevice
    {
        private readonly Queue<byte> Outgoing = new Queue<byte>();
        public bool Is_open;
        /// <summary>
        /// A device that is switched off answers nothing.
        /// </summary>
        public bool Powered_on = true;

        protected DeviceStandIn(string port_name) : base(ConnectionType.Serial_port, port_name)
        {
        }

        public override bool Open(int retries, bool show_error)
        {
            Is_open = true;
            return true;
        }

        public override bool Close(string caller)
        {
            Is_open = false;
            lock (Outgoing)
                Outgoing.Clear();
            return true;
        }

        protected override void Write(byte[] data)
        {
            if (!Is_open)
                throw new InvalidOperationException("The port " + Get_port_name() + " is closed.");
            if (Powered_on)
                Answer(data);
        }

        protected override int Read(byte[] buffer, int offset, int count, int timeout)
        {
            lock (Outgoing)
            {
                if (Outgoing.Count == 0)
                    Monitor.Wait(Outgoing, timeout);
                int read = 0;
                for (; read < count && Outgoing.Count > 0; read++)
                    buffer[offset + read] = Outgoing.Dequeue();
                return read;
            }
        }

        /// <summary>
        /// Handles one packet (or, for a loader, one raw write) that the back end wrote.
        /// </summary>
        protected abstract void Answer(byte[] written);

        protected void Send_raw(params byte[] bytes)
        {
            lock (Outgoing)
            {
                foreach (byte value in bytes)
                    Outgoing.Enqueue(value);
                Monitor.PulseAll(Outgoing);
            }
        }

        protected void Send_reply(byte message_id, byte[] data)
        {
            Send_raw(Build_packet(message_id, data));
        }

        protected static byte[] Words(IEnumerable<int> words)
        {
            return words.SelectMany(word => new[] { (byte)(word >> 8), (byte)word }).ToArray();
        }

        /// <summary>
        /// The data bytes of a request packet.
        /// </summary>
        protected static byte[] Data(byte[] packet)
        {
            return packet.Skip(COM_PACKET_INDEX_INDICATION_2 + 1).Take(packet[COM_PACKET_INDEX_MESSAGE_SIZE] - COM_PACKET_INDEX_INDICATION_2 - 2).ToArray();
        }
    }
}

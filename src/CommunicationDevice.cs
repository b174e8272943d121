using System;
using System.IO.Ports;
using static Server.GlobalVariables;

namespace Server
{
    /// <summary>
    /// The serial link to a robot, an ATE or a docking station.
    /// </summary>
    public class CommunicationDevice
    {
        public ConnectionType Connection_type;
        protected SerialPort Serial_port;

        public CommunicationDevice(ConnectionType connection_type, string port_name)
        {
            this.Connection_type = connection_type;
            this.Serial_port = new SerialPort(port_name, 115200);
        }

        public string Get_port_name()
        {
            throw new NotImplementedException();
        }

        public virtual bool Open(int retries, bool show_error)
        {
            throw new NotImplementedException();
        }

        public virtual bool Close(string caller)
        {
            throw new NotImplementedException();
        }

        public void Set_programmer_mode(bool enable)
        {
            throw new NotImplementedException();
        }

        public bool Send_api_message(byte message_id, byte[] data)
        {
            throw new NotImplementedException();
        }

        public byte[] Receive(int timeout)
        {
            throw new NotImplementedException();
        }

        protected virtual void Write(byte[] data)
        {
            throw new NotImplementedException();
        }

        protected virtual int Read(byte[] buffer, int offset, int count, int timeout)
        {
            throw new NotImplementedException();
        }
    }
}

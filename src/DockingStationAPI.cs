using System;
using static Server.GlobalVariables;

namespace Server
{
    /// <summary>
    /// The docking station, which sends the wire signal that the robot follows.
    /// </summary>
    public class DockingStationAPI
    {
        /// <summary>
        /// The same values as SignalTypes.
        /// </summary>
        public enum WireSignalType { A, B, C }

        public CommunicationDevice Communication_device;
        public ResponseInfoType Response_info = new ResponseInfoType();

        public DockingStationAPI(ConnectionType connection_type, string port)
        {
            throw new NotImplementedException();
        }

        public bool Get_docking_station_parameters()
        {
            throw new NotImplementedException();
        }

        public bool Set_signal_type(WireSignalType wire_signal)
        {
            throw new NotImplementedException();
        }
    }
}

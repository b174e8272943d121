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
            Communication_device = new CommunicationDevice(connection_type, port);
        }

        /// <summary>
        /// The docking station answers with its signal type as the first word of Response_info.
        /// </summary>
        public bool Get_docking_station_parameters()
        {
            return Communication_device.Request(1, null, Response_info, Manager.LONG_TIME_FOR_ROBOT_RESPONSE);
        }

        public bool Set_signal_type(WireSignalType wire_signal)
        {
            return Communication_device.Request(2, new[] { (byte)wire_signal }, Response_info, Manager.LONG_TIME_FOR_ROBOT_RESPONSE);
        }
    }
}

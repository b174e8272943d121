using static Server.GlobalVariables;

namespace Server
{
    /// <summary>
    /// The RK robot's API. Its replies are read as RobotAPI reads them; the RK burn goes through
    /// RkSoftwareProgrammer on the same link.
    /// </summary>
    public class RkAPI : RobotAPI
    {
        public RkAPI(ConnectionType connection_type, string com_port) : base(connection_type, com_port)
        {
        }
    }
}

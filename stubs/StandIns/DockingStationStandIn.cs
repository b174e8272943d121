// Stand-in for the docking station, which these machines lack. It keeps the wire signal type that
// it was set to and reports it back.
namespace StandIns
{
    public class DockingStationStandIn : DeviceStandIn
    {
        public byte Signal_type;

        public DockingStationStandIn(string port_name = "DS") : base(port_name)
        {
        }

        protected override void Answer(byte[] written)
        {
            byte message_id = written[3];
            if (message_id == 1)
                Send_reply(message_id, Words(new int[] { Signal_type }));
            else if (message_id == 2)
            {
                Signal_type = Data(written)[0];
                Send_reply(message_id, null);
            }
        }
    }
}

// Stand-in for the test equipment (ATE) that plays the garden around a robot under test, which
// these machines lack. It keeps what it was set to and reports it back.
using System.Linq;

namespace StandIns
{
    public class AteStandIn : DeviceStandIn
    {
        public byte Garden_type, Garden_length, Wire_thickness, Garden_open;
        public byte[] Motors = new byte[4];
        public int Leds;
        public bool Capsized;

        public AteStandIn(string port_name = "ATE") : base(port_name)
        {
        }

        protected override void Answer(byte[] written)
        {
            byte message_id = written[3];
            byte[] data = Data(written);
            switch (message_id)
            {
                case 1:
                    // Garden type, length, wire thickness, open, the four motor bytes, leds, capsized.
                    Send_reply(message_id, Words(new int[] { Garden_type, Garden_length, Wire_thickness, Garden_open }.Concat(Motors.Select(value => (int)value)).Concat(new[] { Leds, Capsized ? 1 : 0 })));
                    return;
                case 2:
                    Garden_type = data[0];
                    Garden_length = data[1];
                    Wire_thickness = data[2];
                    Garden_open = data[3];
                    break;
                case 3:
                    Motors = data.Take(4).ToArray();
                    break;
                case 4:
                    int bit_map = data[0] << 8 | data[1];
                    Leds = data[2] == 1 ? Leds | bit_map : Leds & ~bit_map;
                    break;
                case 5:
                    Capsized = data[0] == 1;
                    break;
                default:
                    // An unknown message is not answered.
                    return;
            }
            Send_reply(message_id, null);
        }
    }
}

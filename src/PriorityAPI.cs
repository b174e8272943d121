using System;
using System.Collections.Generic;

namespace Server.API
{
    public static class PriorityAPI
    {
        public static List<string> Get_all_robot_data_from_priority(string robot_serial_number, int timeout = 10000)
        {
            throw new NotImplementedException();
        }
    }
}

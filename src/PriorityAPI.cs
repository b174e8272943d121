using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace Server.API
{
    /// <summary>
    /// The ERP web service that knows each robot by its serial number.
    /// </summary>
    public static class PriorityAPI
    {
        /// <summary>
        /// The service's answer as its non-empty "Key=Value" lines: ErrorCode (0 found, 220
        /// invalid serial, 250 unknown serial), ErrorMsg, then the robot's record. On any error the
        /// list holds only the exception's message.
        /// </summary>
        public static List<string> Get_all_robot_data_from_priority(string robot_serial_number, int timeout = 10000)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Properties.Settings.Default.Priority_url + Uri.EscapeDataString(robot_serial_number));
                request.Timeout = timeout;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    return reader.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                }
            }
            catch (Exception e)
            {
                return new List<string> { e.Message };
            }
        }
    }
}

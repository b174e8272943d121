// Stand-in for the ERP ("Priority") web service that answers robot data by serial number, which
// these machines cannot reach. It listens on a loopback prefix that its caller gives (point
// Server.Properties.Settings.Default.Priority_url at it) and answers from the records that its
// caller fills, in the service's "Key=Value" lines.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace StandIns
{
    public class PriorityStandIn : IDisposable
    {
        /// <summary>
        /// Serial number to the lines of its record.
        /// </summary>
        public readonly Dictionary<string, List<string>> Records = new Dictionary<string, List<string>>();
        private readonly HttpListener Listener = new HttpListener();

        /// <summary>
        /// prefix: for example "http://127.0.0.1:8123/RobotData/".
        /// </summary>
        public PriorityStandIn(string prefix)
        {
            Listener.Prefixes.Add(prefix);
            Listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (Listener.IsListening)
            {
                HttpListenerContext context;
                try { context = Listener.GetContext(); }
                catch (Exception) { return; }
                byte[] answer = Encoding.UTF8.GetBytes(Answer(context.Request.QueryString["serial"] ?? ""));
                context.Response.ContentType = "text/plain";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }

        private string Answer(string serial)
        {
            List<string> lines;
            lock (Records)
            {
                if (serial == "" || !serial.All(char.IsLetterOrDigit))
                    lines = new List<string> { "ErrorCode=220", "ErrorMsg=Parameter input is not valid" };
                else if (!Records.ContainsKey(serial))
                    lines = new List<string> { "ErrorCode=250", "ErrorMsg=No Data Found" };
                else
                    lines = new List<string> { "ErrorCode=0", "ErrorMsg=" }.Concat(Records[serial]).ToList();
            }
            return string.Join("\r\n", lines) + "\r\n";
        }

        public void Dispose()
        {
            Listener.Close();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Server.API;
using Server.Events;
using StandIns;
using Xunit;
using static Server.GlobalVariables;
using static Server.Tests.Tables;

namespace Server.Tests
{
    /// <summary>
    /// The ERP checks on the Priority stand-in and the robot history on the SQL
    /// Server stand-in.
    /// </summary>
    public class HistoryTests : IDisposable
    {
        /// <summary>
        /// Read when the test instance is built, so Dispose can restore whatever was set before.
        /// </summary>
        private readonly string Saved_priority_url = Properties.Settings.Default.Priority_url;
        private readonly PriorityStandIn Priority;

        private static int Free_port()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public HistoryTests()
        {
            string prefix = "http://127.0.0.1:" + Free_port() + "/RobotData/";
            Priority = new PriorityStandIn(prefix);
            // The serial being checked is appended after "?serial=".
            Properties.Settings.Default.Priority_url = prefix + "?serial=";
        }

        public void Dispose()
        {
            Priority.Dispose();
            Properties.Settings.Default.Priority_url = Saved_priority_url;
        }

        /// <summary>
        /// A record whose Platform line comes 19th in the service's answer.
        /// </summary>
        private static List<string> Record(string platform)
        {
            return Enumerable.Range(1, 17).Select(line => "Field" + line + "=" + line).Concat(new[] { "Platform=" + platform }).ToList();
        }

        [Fact]
        public void Connection_check_needs_the_service_to_know_the_fixed_serial()
        {
            // The service has no record yet for the fixed serial the check asks about, so it
            // fails.
            Assert.False(Manager.Check_priority_connection());
            Priority.Records["RC1751024068"] = Record("RC Robot");

            Assert.True(Manager.Check_priority_connection());

            Priority.Dispose();
            Assert.False(Manager.Check_priority_connection());
        }

        [Fact]
        public void Serial_check_accepts_only_known_robots()
        {
            Priority.Records["RS1001"] = Record("RS Robot");

            Assert.True(Manager.Check_robot_serial_vs_priority("RS1001"));
            Assert.False(Manager.Check_robot_serial_vs_priority("RS1002"));
            // Exact serial match only: "RS-1001" differs from the stored "RS1001".
            Assert.False(Manager.Check_robot_serial_vs_priority("RS-1001"));
        }

        [Fact]
        public void Type_check_reads_the_platform_or_else_the_serial()
        {
            Priority.Records["RS1001"] = Record("RX Robot");
            Priority.Records["RS1002"] = Record("Other");
            Priority.Records["K1003"] = new List<string> { "Platform=RS Robot" };

            // A known platform name decides the type.
            Assert.Equal(RobotType.RX_robot, Manager.Check_robot_type_vs_priority("RS1001"));
            // An unknown platform falls back to the serial's RS prefix.
            Assert.Equal(RobotType.RS_robot, Manager.Check_robot_type_vs_priority("RS1002"));
            // Here Platform is the only line, not at its usual position, so it is not read and the
            // serial's K prefix gives RK.
            Assert.Equal(RobotType.RK_robot, Manager.Check_robot_type_vs_priority("K1003"));
        }

        [Fact]
        public void History_of_an_rs_robot_holds_its_operations_and_the_rs_reasons()
        {
            SqlServerStandIn server = new SqlServerStandIn();
            SqlAPI.Provider_factory = server;
            DataTable stop_reasons = Table("Stop Reasons", ("Robot Type", typeof(int)), ("Stop Reason ID", typeof(int)), ("Stop Reason Description", typeof(string)), ("Operation Status ID", typeof(int)), ("User Message", typeof(string)), ("Stop Alert", typeof(int)));
            stop_reasons.Rows.Add(1, 4, "Lifted", 2, "Put the robot down", 1);
            stop_reasons.Rows.Add(2, 5, "Other robot", 2, "", 0);
            DataTable departure = Table("Departure Disable Reasons", ("Robot Type", typeof(int)), ("Disable Reason ID", typeof(int)), ("Disable Reason Description", typeof(string)), ("Disable Reason Short Description", typeof(string)));
            departure.Rows.Add(1, 3, "Rain", "Rain");
            DataTable near_wire = Table("Edge Near Wire End Reasons", ("Robot Type", typeof(int)), ("End Reason ID", typeof(int)), ("Description", typeof(string)), ("Description Binary", typeof(string)));
            near_wire.Rows.Add(2, 1, "Other robot", "01");
            DataTable zones = Table("Zones Area", ("Zones ID", typeof(int)), ("Area Square Meter", typeof(string)), ("Area Square Feet", typeof(string)), ("Min Area Square Meter", typeof(int)), ("Min Area Square Feet", typeof(int)), ("Max Area Square Meter", typeof(int)), ("Max Area Square Feet", typeof(int)));
            zones.Rows.Add(0, "100", "1076", 50, 538, 150, 1614);
            DataTable history = Table("Data History", ("Robot Serial Number", typeof(string)), ("Operation Time", typeof(int)));
            // The RS9999 row belongs to another robot and must not appear in RS1001's history.
            history.Rows.Add("RS1001", 40);
            history.Rows.Add("RS9999", 50);
            history.Rows.Add("RS1001", 60);
            foreach (DataTable table in new[] { stop_reasons, departure, near_wire, zones })
                server.Add_table(SQL_SERVER_GENERAL, table);
            server.Add_table(SQL_SERVER_ROBOTOOLS, history);
            // Database_api is set directly, with no Sql_server_connect call.
            Manager.Database_api = new SqlAPI(new SqlParamType("local", "", "", "", "", SQL_SERVER_ROBOTOOLS));
            using (Published_events published = new Published_events())
            {
                Manager.Get_history_data("RS1001", RobotType.RS_robot);
                // X1002 has no rows, so its event reports that no history was found.
                Manager.Get_history_data("X1002", RobotType.RX_robot);

                List<RobotHistoryEvent> events = published.Of<RobotHistoryEvent>();
                Assert.Equal(new[] { true, false }, events.Select(found => found.History_found));
                Data_History.DataHistoryAPI rs_history = events[0].Data_history;
                // Only RS1001's two operations, in row order, with values as text.
                Assert.Equal(new[] { "40", "60" }, rs_history.History_parameters.Select(operation => operation["Operation Time"]));
                // Only reference rows with robot type 1 are expected for an RS robot. That keeps
                // the Lifted stop reason and Rain, and excludes the single type 2 near-wire
                // reason.
                RobotStopReasonsType stop_reason = Assert.Single(rs_history.Stop_reasons);
                Assert.Equal((4, "Lifted", 1), (stop_reason.Stop_reason_id, stop_reason.Stop_reason_descripition, stop_reason.Stop_alert));
                Assert.Equal("Rain", Assert.Single(rs_history.Departure_disable_reasons).Disable_reason_description);
                Assert.Empty(rs_history.Near_wire_end_reasons);
                Assert.Equal(150, Assert.Single(rs_history.Zones_area).Max_area_square_meter);
            }
        }
    }
}

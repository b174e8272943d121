/*
 * Fills a robot's reason lists and its operation history from Manager.Database_api. Each Get_
 * method runs one query, maps every row into a new list and then replaces the field, so calling it
 * again discards the earlier result instead of adding to it. The three reason reads filter by
 * Robot_type, Get_robot_operations filters by Robot_serial_number, and Get_zones_area reads every
 * row. The subclasses only set Robot_type; a plain DataHistoryAPI keeps RobotType.None and queries
 * with that value's integer. No method needs another to run first.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static Server.GlobalVariables;

namespace Server.Data_History
{
    /// <summary>
    /// A robot's operation history and the reason tables of its robot type, read through
    /// Manager.Database_api. The robot types that keep a history have their own subclass.
    /// </summary>
    public class DataHistoryAPI
    {
        /// <summary>
        /// Matched against the [Robot Serial Number] column in Get_robot_operations.
        /// </summary>
        public string Robot_serial_number;
        /// <summary>
        /// Passed to the query as its integer value and copied into every reason that is read.
        /// </summary>
        public RobotType Robot_type;
        public List<HistoryDataDepartureDisableReasonsType> Departure_disable_reasons = new List<HistoryDataDepartureDisableReasonsType>();
        public List<HistoryDataNearWireEndReasonsType> Near_wire_end_reasons = new List<HistoryDataNearWireEndReasonsType>();
        public List<RobotStopReasonsType> Stop_reasons = new List<RobotStopReasonsType>();
        public List<ZonesAreaType> Zones_area = new List<ZonesAreaType>();
        /// <summary>
        /// One entry per operation: each column name with its value as text.
        /// </summary>
        public List<Dictionary<string, string>> History_parameters = new List<Dictionary<string, string>>();

        /// <summary>
        /// Robot_type stays None here; a subclass constructor runs after this one and overwrites
        /// it.
        /// </summary>
        public DataHistoryAPI(string robot_serial_number)
        {
            this.Robot_serial_number = robot_serial_number;
            this.Robot_type = RobotType.None;
        }

        /// <summary>
        /// Runs the query with a timeout of 240 and exposes its rows as DataRow values for foreach
        /// and LINQ.
        /// </summary>
        private static IEnumerable<DataRow> Read_rows(string query, Dictionary<string, object> parameters = null)
        {
            return Manager.Database_api.Send_query(query, 240, parameters).Rows.Cast<DataRow>();
        }

        private IEnumerable<DataRow> Read_robot_type_rows(string table_name)
        {
            // The table name is joined into the SQL text, so callers pass it already bracketed, as
            // in [Stop Reasons]. Only the robot type goes in as a parameter.
            return Read_rows("SELECT * FROM [SW_DATA_GENERAL].[dbo]." + table_name + " WHERE [Robot Type] = @robot_type", new Dictionary<string, object> { { "@robot_type", (int)Robot_type } });
        }

        public void Get_departure_disable_reasons()
        {
            // The list is replaced before the read, so rows from an earlier call, or from another
            // robot type, do not remain.
            Departure_disable_reasons = new List<HistoryDataDepartureDisableReasonsType>();
            foreach (DataRow row in Read_robot_type_rows("[Departure Disable Reasons]"))
            {
                // Each reason is tagged with the robot type it was read for.
                HistoryDataDepartureDisableReasonsType reason = new HistoryDataDepartureDisableReasonsType { Robot_type = Robot_type };
                Manager.Get_object_value(ref reason.Disable_reason_id, row["Disable Reason ID"]);
                Manager.Get_object_value(ref reason.Disable_reason_description, row["Disable Reason Description"]);
                Manager.Get_object_value(ref reason.Disable_reason_short_description, row["Disable Reason Short Description"]);
                Departure_disable_reasons.Add(reason);
            }
        }

        public void Get_near_wire_end_reasons()
        {
            Near_wire_end_reasons = new List<HistoryDataNearWireEndReasonsType>();
            foreach (DataRow row in Read_robot_type_rows("[Edge Near Wire End Reasons]"))
            {
                HistoryDataNearWireEndReasonsType reason = new HistoryDataNearWireEndReasonsType { Robot_type = Robot_type };
                Manager.Get_object_value(ref reason.End_reason_id, row["End Reason ID"]);
                Manager.Get_object_value(ref reason.Description, row["Description"]);
                Manager.Get_object_value(ref reason.Description_binary, row["Description Binary"]);
                Near_wire_end_reasons.Add(reason);
            }
        }

        public void Get_stop_reasons()
        {
            Stop_reasons = new List<RobotStopReasonsType>();
            foreach (DataRow row in Read_robot_type_rows("[Stop Reasons]"))
            {
                RobotStopReasonsType reason = new RobotStopReasonsType { Robot_type = Robot_type };
                Manager.Get_object_value(ref reason.Stop_reason_id, row["Stop Reason ID"]);
                Manager.Get_object_value(ref reason.Stop_reason_descripition, row["Stop Reason Description"]);
                Manager.Get_object_value(ref reason.Operation_status_id, row["Operation Status ID"]);
                Manager.Get_object_value(ref reason.User_message, row["User Message"]);
                Manager.Get_object_value(ref reason.Stop_alert, row["Stop Alert"]);
                Stop_reasons.Add(reason);
            }
        }

        public void Get_zones_area()
        {
            Zones_area = new List<ZonesAreaType>();
            // This read has no robot type filter and reads every zone row.
            foreach (DataRow row in Read_rows("SELECT * FROM [SW_DATA_GENERAL].[dbo].[Zones Area]"))
            {
                ZonesAreaType zone = new ZonesAreaType();
                Manager.Get_object_value(ref zone.Zones_id, row["Zones ID"]);
                Manager.Get_object_value(ref zone.Area_square_meter, row["Area Square Meter"]);
                Manager.Get_object_value(ref zone.Area_square_feet, row["Area Square Feet"]);
                Manager.Get_object_value(ref zone.Min_area_square_meter, row["Min Area Square Meter"]);
                Manager.Get_object_value(ref zone.Min_area_square_feet, row["Min Area Square Feet"]);
                Manager.Get_object_value(ref zone.Max_area_square_meter, row["Max Area Square Meter"]);
                Manager.Get_object_value(ref zone.Max_area_square_feet, row["Max Area Square Feet"]);
                Zones_area.Add(zone);
            }
        }

        public void Get_robot_operations()
        {
            // Each row becomes a dictionary keyed by column name. A DataTable's column names are
            // unique, so ToDictionary never meets a duplicate key. Each value is the cell's
            // ToString, so a DBNull cell becomes an empty string and an int cell holding 3 becomes
            // "3".
            History_parameters = Read_rows("SELECT * FROM [SW_ROBOTOOLS].[dbo].[Data History] WHERE [Robot Serial Number] = @robot_serial_number", new Dictionary<string, object> { { "@robot_serial_number", Robot_serial_number } })
                .Select(row => row.Table.Columns.Cast<DataColumn>().ToDictionary(column => column.ColumnName, column => row[column].ToString())).ToList();
        }
    }

    /// <summary>
    /// Fixes Robot_type at RS_robot, so the three reason reads return only the rows of that robot
    /// type.
    /// </summary>
    public class RsDataHistoryAPI : DataHistoryAPI
    {
        public RsDataHistoryAPI(string robot_serial_number) : base(robot_serial_number)
        {
            this.Robot_type = RobotType.RS_robot;
        }
    }

    public class RcDataHistoryAPI : DataHistoryAPI
    {
        public RcDataHistoryAPI(string robot_serial_number) : base(robot_serial_number)
        {
            this.Robot_type = RobotType.RC_robot;
        }
    }

    public class RkDataHistoryAPI : DataHistoryAPI
    {
        public RkDataHistoryAPI(string robot_serial_number) : base(robot_serial_number)
        {
            this.Robot_type = RobotType.RK_robot;
        }
    }
}

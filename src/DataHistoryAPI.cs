using System;
using System.Collections.Generic;
using static Server.GlobalVariables;

namespace Server.Data_History
{
    public class DataHistoryAPI
    {
        public string Robot_serial_number;
        public RobotType Robot_type;
        public List<HistoryDataDepartureDisableReasonsType> Departure_disable_reasons = new List<HistoryDataDepartureDisableReasonsType>();
        public List<HistoryDataNearWireEndReasonsType> Near_wire_end_reasons = new List<HistoryDataNearWireEndReasonsType>();
        public List<RobotStopReasonsType> Stop_reasons = new List<RobotStopReasonsType>();
        public List<ZonesAreaType> Zones_area = new List<ZonesAreaType>();
        public List<Dictionary<string, string>> History_parameters = new List<Dictionary<string, string>>();

        public DataHistoryAPI(string robot_serial_number)
        {
            this.Robot_serial_number = robot_serial_number;
            this.Robot_type = RobotType.None;
        }

        public void Get_departure_disable_reasons()
        {
            throw new NotImplementedException();
        }

        public void Get_near_wire_end_reasons()
        {
            throw new NotImplementedException();
        }

        public void Get_stop_reasons()
        {
            throw new NotImplementedException();
        }

        public void Get_zones_area()
        {
            throw new NotImplementedException();
        }

        public void Get_robot_operations()
        {
            throw new NotImplementedException();
        }
    }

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

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Server.API
{
    public class SqlAPI : DatabaseAPI
    {
        /// <summary>
        /// Every ADO.NET object is made by this factory, so a stand-in's factory can be set here.
        /// </summary>
        public static DbProviderFactory Provider_factory = SqlClientFactory.Instance;

        public SqlAPI(GlobalVariables.SqlParamType sql_param)
        {
            throw new NotImplementedException();
        }

        public override bool Connect(string connect_timeout)
        {
            throw new NotImplementedException();
        }

        public override DataTable Send_query(string query, int timeout, Dictionary<string, object> parameters = null)
        {
            throw new NotImplementedException();
        }

        public override DataTable Get_table(string table_name, List<string> column_name_for_sorting = null)
        {
            throw new NotImplementedException();
        }

        public override DateTime Get_last_updated_date_time(string table_name)
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, object> RunStoredProc(string name, Dictionary<string, object> parameters, List<string> output_params)
        {
            throw new NotImplementedException();
        }
    }
}

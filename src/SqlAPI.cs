/*
 * Implements DatabaseAPI over ADO.NET. Create_connection builds a connection string from Sql_param
 * and the current catalog, and Create_command binds named parameters. Send_query fills a
 * DataTable, and Get_table and Get_last_updated_date_time are built on it. Send_query and Connect
 * report failures through Manager.Catch_exception and return null or false, while RunStoredProc
 * lets its exceptions reach the caller. No call needs Connect first, because each one opens its
 * own connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Server.API
{
    /// <summary>
    /// SQL Server through ADO.NET. Each call opens its own connection to the current
    /// Database_initial_catalog and closes it again.
    /// </summary>
    public class SqlAPI : DatabaseAPI
    {
        /// <summary>
        /// Every ADO.NET object is made by this factory, so a stand-in's factory can be set here.
        /// </summary>
        public static DbProviderFactory Provider_factory = SqlClientFactory.Instance;

        private GlobalVariables.SqlParamType Sql_param;

        public SqlAPI(GlobalVariables.SqlParamType sql_param)
        {
            this.Sql_param = sql_param;
            // Create_connection reads Database_initial_catalog on every call, so changing it later
            // moves all the calls that follow to the other database.
            this.Database_initial_catalog = sql_param.Default_db;
        }

        private DbConnection Create_connection(string connect_timeout = "15")
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            // Dns_path and Port are joined with no separator added, so Port has to carry its own:
            // "db" + ",1433" gives "db,1433".
            builder["Data Source"] = Sql_param.Dns_path + Sql_param.Port;
            builder["Initial Catalog"] = Database_initial_catalog;
            builder["User ID"] = Sql_param.User_name;
            builder["Password"] = Sql_param.Password;
            // The timeout is in seconds and stays a string because it goes straight into the
            // connection string.
            builder["Connect Timeout"] = connect_timeout;
            // The connection comes back closed; Fill opens it itself, while RunStoredProc opens it
            // explicitly.
            DbConnection connection = Provider_factory.CreateConnection();
            connection.ConnectionString = builder.ConnectionString;
            return connection;
        }

        private static DbCommand Create_command(DbConnection connection, string text, int timeout, Dictionary<string, object> parameters)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandText = text;
            command.CommandTimeout = timeout;
            if (parameters != null)
            {
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    DbParameter db_parameter = command.CreateParameter();
                    db_parameter.ParameterName = parameter.Key;
                    // A null value is sent as DBNull.Value, so the server receives SQL NULL rather
                    // than an unset parameter.
                    db_parameter.Value = parameter.Value ?? DBNull.Value;
                    // A DataTable goes to a stored procedure as a table-valued parameter.
                    if (parameter.Value is DataTable && db_parameter is SqlParameter sql_parameter)
                        sql_parameter.SqlDbType = SqlDbType.Structured;
                    command.Parameters.Add(db_parameter);
                }
            }
            return command;
        }

        /// <summary>
        /// Opens and closes a connection to test it. On failure, the host goes to
        /// Manager.Catch_exception and the result is false.
        /// </summary>
        public override bool Connect(string connect_timeout)
        {
            try
            {
                using (DbConnection connection = Create_connection(connect_timeout))
                {
                    connection.Open();
                    connection.Close();
                }
                return true;
            }
            catch (Exception e)
            {
                Manager.Catch_exception(e, "SqlAPI.Connect", 0, Sql_param.Dns_path);
                return false;
            }
        }

        public override DataTable Send_query(string query, int timeout, Dictionary<string, object> parameters = null)
        {
            try
            {
                using (DbConnection connection = Create_connection())
                using (DbCommand command = Create_command(connection, query, timeout, parameters))
                using (DbDataAdapter adapter = Provider_factory.CreateDataAdapter())
                {
                    adapter.SelectCommand = command;
                    DataTable table = new DataTable();
                    // Fill opens the closed connection and closes it again. A failure returns
                    // null, which callers can tell apart from an empty table.
                    adapter.Fill(table);
                    return table;
                }
            }
            catch (Exception e)
            {
                Manager.Catch_exception(e, "SqlAPI.Send_query", 0, query);
                return null;
            }
        }

        public override DataTable Get_table(string table_name, List<string> column_name_for_sorting = null)
        {
            // With ["name", "id"] the query becomes "SELECT * FROM t ORDER BY name, id"; a null or
            // empty list adds no ORDER BY.
            string query = "SELECT * FROM " + table_name;
            if (column_name_for_sorting != null && column_name_for_sorting.Count > 0)
                query += " ORDER BY " + string.Join(", ", column_name_for_sorting);
            return Send_query(query, 240);
        }

        /// <summary>
        /// The last time the server's index statistics saw the table change; the default
        /// DateTime when it has no record of one.
        /// </summary>
        public override DateTime Get_last_updated_date_time(string table_name)
        {
            // The table name is bound as a parameter. An unknown name makes OBJECT_ID return NULL,
            // no rows match, MAX gives NULL, and the method returns the default DateTime.
            DataTable result = Send_query("SELECT MAX(last_user_update) FROM sys.dm_db_index_usage_stats WHERE database_id = DB_ID() AND object_id = OBJECT_ID(@table_name)", 240,
                new Dictionary<string, object> { { "@table_name", table_name } });
            if (result == null || result.Rows.Count == 0 || result.Rows[0][0] is DBNull)
                return new DateTime();
            return (DateTime)result.Rows[0][0];
        }

        /// <summary>
        /// Runs a stored procedure with one parameter per entry and an Int32 output parameter for
        /// each output name, and returns each output name with its value. Errors reach the caller.
        /// </summary>
        public Dictionary<string, object> RunStoredProc(string name, Dictionary<string, object> parameters, List<string> output_params)
        {
            Dictionary<string, object> outputs = new Dictionary<string, object>();
            using (DbConnection connection = Create_connection())
            using (DbCommand command = Create_command(connection, name, 240, parameters))
            {
                command.CommandType = CommandType.StoredProcedure;
                // The output parameters are added after the input ones, and all of them are Int32.
                foreach (string output_param in output_params)
                {
                    DbParameter db_parameter = command.CreateParameter();
                    db_parameter.ParameterName = output_param;
                    db_parameter.DbType = DbType.Int32;
                    db_parameter.Direction = ParameterDirection.Output;
                    command.Parameters.Add(db_parameter);
                }
                // The connection has to be opened here because ExecuteNonQuery, unlike Fill, does
                // not open it itself.
                connection.Open();
                command.ExecuteNonQuery();
                // Output values are only filled in after ExecuteNonQuery, so they are read once
                // the procedure has run.
                foreach (string output_param in output_params)
                    outputs.Add(output_param, command.Parameters[output_param].Value);
            }
            return outputs;
        }
    }
}

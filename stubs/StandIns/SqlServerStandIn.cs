// Stand-in for SQL Server, which these machines lack. It is an ADO.NET provider factory over an
// in-memory DataSet that its caller fills; set it as Server.API.SqlAPI.Provider_factory. It runs
// the statements that the back end sends: SELECT <columns or *> FROM <table> [WHERE <filter>]
// [ORDER BY <columns>], the last-update query, and the stored procedures dbo.usp_GetTest,
// dbo.usp_BuildTest and dbo.usp_InsertClientTestResult. Any other statement throws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace StandIns
{
    public class SqlServerStandIn : DbProviderFactory
    {
        /// <summary>
        /// A SELECT runs only in this shape, and its WHERE and ORDER BY text go to a DataView as
        /// row filter and sort, so they follow DataColumn expression syntax instead of the T-SQL
        /// that SQL Server parses.
        /// </summary>
        private static readonly Regex Select_statement = new Regex(
            @"^\s*SELECT\s+(?<columns>.+?)\s+FROM\s+(?<table>(?:\[[^\]]*\]|\w+)(?:\.(?:\[[^\]]*\]|\w+))*)(?:\s+WHERE\s+(?<filter>.+?))?(?:\s+ORDER\s+BY\s+(?<order>.+?))?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Last_update_statement = new Regex(
            @"^\s*SELECT\s+MAX\(last_user_update\)\s+FROM\s+sys\.dm_db_index_usage_stats\s+WHERE\s+database_id\s*=\s*DB_ID\(\)\s+AND\s+object_id\s*=\s*OBJECT_ID\((?<parameter>@\w+)\)\s*$",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// Tables are named "catalog.name".
        /// </summary>
        private readonly DataSet Database = new DataSet();
        private readonly Dictionary<DataTable, DateTime> Last_update = new Dictionary<DataTable, DateTime>();
        /// <summary>
        /// A stopped server refuses every connection.
        /// </summary>
        public bool Running = true;

        public void Add_table(string catalog, DataTable table)
        {
            lock (Database)
            {
                table.TableName = catalog + "." + table.TableName;
                Database.Tables.Add(table);
                Last_update[table] = DateTime.Now;
            }
        }

        public DataTable Table(string catalog, string name)
        {
            DataTable table = Database.Tables[catalog + "." + name];
            if (table == null)
                throw new InvalidOperationException("Invalid object name '" + name + "' in " + catalog + ".");
            return table;
        }

        /// <summary>
        /// [db].[dbo].[name] and db.dbo.name name their catalog; a bare name is in the
        /// connection's catalog.
        /// </summary>
        private DataTable Resolve_table(string name, string catalog)
        {
            string[] parts = Regex.Matches(name, @"\[([^\]]*)\]|(\w+)").Cast<Match>().Select(part => part.Groups[1].Success ? part.Groups[1].Value : part.Groups[2].Value).ToArray();
            return parts.Length == 3 ? Table(parts[0], parts[2]) : Table(catalog, parts.Last());
        }

        private static string Literal(object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return "NULL";
                case string text:
                    return "'" + text.Replace("'", "''") + "'";
                case DateTime date_time:
                    return "#" + date_time.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#";
                case bool flag:
                    return flag ? "true" : "false";
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private static object Convert_value(object value, Type type)
        {
            if (value == null || value is DBNull || (value is string empty && empty == "" && type != typeof(string)))
                return DBNull.Value;
            if (type == typeof(TimeSpan))
                return TimeSpan.Parse(value.ToString(), CultureInfo.CurrentCulture);
            return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
        }

        private static int Next_id(DataTable table, string column)
        {
            return table.Columns.Contains(column) ? table.Rows.Cast<DataRow>().Select(row => row[column]).Where(id => !(id is DBNull)).Select(Convert.ToInt32).DefaultIfEmpty(0).Max() + 1 : 1;
        }

        /// <summary>
        /// Adds each row of a table-valued parameter to the table, column by matching column, with
        /// the given values in place of the row's own.
        /// </summary>
        private void Insert_rows(DataTable source, DataTable target, Dictionary<string, object> set_values)
        {
            foreach (DataRow source_row in source.Rows)
            {
                DataRow row = target.NewRow();
                foreach (DataColumn column in target.Columns)
                {
                    if (set_values.ContainsKey(column.ColumnName))
                        row[column] = Convert_value(set_values[column.ColumnName], column.DataType);
                    else if (source.Columns.Contains(column.ColumnName))
                        row[column] = Convert_value(source_row[column.ColumnName], column.DataType);
                }
                target.Rows.Add(row);
            }
            Last_update[target] = DateTime.Now;
        }

        /// <summary>
        /// Runs one statement and returns its rows; a stored procedure also sets its output
        /// parameters.
        /// </summary>
        internal DataTable Execute(Command command)
        {
            lock (Database)
            {
                string catalog = ((Connection)command.Connection).Database;
                Dictionary<string, Parameter> parameters = command.Parameters.Cast<Parameter>().ToDictionary(parameter => parameter.ParameterName, StringComparer.OrdinalIgnoreCase);
                if (command.CommandType == CommandType.StoredProcedure)
                    return Run_procedure(command.CommandText, catalog, parameters);

                Match last_update = Last_update_statement.Match(command.CommandText);
                if (last_update.Success)
                {
                    DataTable result = new DataTable();
                    result.Columns.Add("", typeof(DateTime));
                    // The time comes only from Add_table and the procedures' inserts, so rows
                    // changed directly in a DataTable leave it unchanged; SQL Server reads it from
                    // index usage statistics, which any update moves.
                    result.Rows.Add(Last_update.TryGetValue(Resolve_table((string)parameters[last_update.Groups["parameter"].Value].Value, catalog), out DateTime changed) ? (object)changed : DBNull.Value);
                    return result;
                }

                Match select = Select_statement.Match(command.CommandText);
                if (!select.Success)
                    throw new NotSupportedException("The SQL Server stand-in does not run: " + command.CommandText);
                DataTable table = Resolve_table(select.Groups["table"].Value, catalog);
                // Each @name is written into the filter text as a DataColumn expression literal
                // (quotes doubled, dates between # signs), whereas SqlClient sends parameter
                // values apart from the statement text.
                string filter = Regex.Replace(select.Groups["filter"].Value, @"@\w+", name => Literal(parameters[name.Value].Value));
                DataView view = new DataView(table, filter, select.Groups["order"].Value, DataViewRowState.CurrentRows);
                string columns = select.Groups["columns"].Value.Trim();
                DataTable rows = columns == "*" ? view.ToTable() : view.ToTable(false, columns.Split(',').Select(column => column.Trim().Trim('[', ']')).ToArray());
                rows.TableName = table.TableName.Substring(table.TableName.IndexOf('.') + 1);
                return rows;
            }
        }

        private DataTable Run_procedure(string name, string catalog, Dictionary<string, Parameter> parameters)
        {
            switch (name)
            {
                case "dbo.usp_GetTest":
                    return Table(catalog, "Test").Copy();
                case "dbo.usp_BuildTest":
                    {
                        DataTable test = Table(catalog, "Test");
                        Dictionary<string, object> test_id = new Dictionary<string, object> { { "TestID", Next_id(test, "TestID") } };
                        Insert_rows((DataTable)parameters["@TVP_Test"].Value, test, test_id);
                        Insert_rows((DataTable)parameters["@TVP_TestDevice"].Value, Table(catalog, "TestDevice"), test_id);
                        Insert_rows((DataTable)parameters["@TVP_TestCommand"].Value, Table(catalog, "TestCommand"), test_id);
                        Insert_rows((DataTable)parameters["@TVP_TestCommandParams"].Value, Table(catalog, "TestCommandParams"), test_id);
                        parameters["@TestID"].Value = test_id["TestID"];
                        return new DataTable();
                    }
                case "dbo.usp_InsertClientTestResult":
                    {
                        DataTable test_results = Table(catalog, "TestResults");
                        DataTable command_results = Table(catalog, "CommandResults");
                        Dictionary<string, object> result_id = new Dictionary<string, object> { { "ClientTestResultID", Next_id(test_results, "ClientTestResultID") }, { "ClientID", parameters["@ClientID"].Value } };
                        Insert_rows((DataTable)parameters["@TVP_ClientTestResult"].Value, test_results, result_id);
                        // Detail ids come from the table itself, as from an identity column.
                        Insert_rows((DataTable)parameters["@TVP_ClientTestResultDetails"].Value, command_results, result_id);
                        parameters["@ClientTestResultID"].Value = result_id["ClientTestResultID"];
                        parameters["@ClientTestResultDetailID"].Value = Next_id(command_results, "ClientTestResultDetailID") - 1;
                        return new DataTable();
                    }
                default:
                    throw new NotSupportedException("The SQL Server stand-in has no procedure " + name);
            }
        }

        #region ADO.NET objects
        public override DbConnection CreateConnection() { return new Connection(this); }
        public override DbCommand CreateCommand() { return new Command(); }
        public override DbParameter CreateParameter() { return new Parameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new DataAdapter(); }

        internal class Connection : DbConnection
        {
            private readonly SqlServerStandIn Server;
            private ConnectionState Connection_state = ConnectionState.Closed;
            private string Catalog = "";

            public Connection(SqlServerStandIn server) { Server = server; }

            public override string ConnectionString { get; set; }
            public override string Database { get { return Catalog; } }
            public override string DataSource { get { return new DbConnectionStringBuilder { ConnectionString = ConnectionString }["Data Source"].ToString(); } }
            /// <summary>
            /// A fixed text, whereas SqlConnection reports the version of the server it reached.
            /// </summary>
            public override string ServerVersion { get { return "stand-in"; } }
            public override ConnectionState State { get { return Connection_state; } }
            internal SqlServerStandIn Stand_in { get { return Server; } }

            public override void Open()
            {
                // Only Running is checked here; the data source and credentials are not, whereas
                // SqlConnection logs in to the named server and fails on a wrong one.
                if (!Server.Running)
                    throw new InvalidOperationException("A network-related error occurred: the server " + DataSource + " was not found.");
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
                Catalog = builder.ContainsKey("Initial Catalog") ? builder["Initial Catalog"].ToString() : "";
                Connection_state = ConnectionState.Open;
            }

            public override void Close() { Connection_state = ConnectionState.Closed; }
            public override void ChangeDatabase(string database_name) { Catalog = database_name; }
            /// <summary>
            /// Transactions throw here, whereas SqlConnection begins one on the server.
            /// </summary>
            protected override DbTransaction BeginDbTransaction(IsolationLevel isolation_level) { throw new NotSupportedException(); }
            protected override DbCommand CreateDbCommand() { return new Command { Connection = this }; }
        }

        internal class Command : DbCommand
        {
            private readonly ParameterCollection Command_parameters = new ParameterCollection();

            public override string CommandText { get; set; }
            /// <summary>
            /// Kept but never applied, so no command here times out; SqlCommand defaults to 30
            /// seconds and fails a command that runs longer.
            /// </summary>
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; } = CommandType.Text;
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            protected override DbConnection DbConnection { get; set; }
            protected override DbParameterCollection DbParameterCollection { get { return Command_parameters; } }
            protected override DbTransaction DbTransaction { get; set; }

            private DataTable Run()
            {
                if (Connection == null || Connection.State != ConnectionState.Open)
                    throw new InvalidOperationException("The connection is not open.");
                return ((Connection)Connection).Stand_in.Execute(this);
            }

            public override void Cancel() { }
            public override void Prepare() { }
            /// <summary>
            /// Gives the row count of the result, so 0 after dbo.usp_BuildTest or
            /// dbo.usp_InsertClientTestResult, whereas SqlCommand gives the rows that inserts,
            /// updates and deletes affected and -1 for other statements.
            /// </summary>
            public override int ExecuteNonQuery() { return Run().Rows.Count; }
            public override object ExecuteScalar() { DataTable rows = Run(); return rows.Rows.Count > 0 ? rows.Rows[0][0] : null; }
            protected override DbParameter CreateDbParameter() { return new Parameter(); }
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Run().CreateDataReader(); }
        }

        internal class Parameter : DbParameter
        {
            public override DbType DbType { get; set; }
            public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
            public override bool IsNullable { get; set; }
            public override string ParameterName { get; set; }
            public override int Size { get; set; }
            public override string SourceColumn { get; set; }
            public override bool SourceColumnNullMapping { get; set; }
            public override object Value { get; set; }
            public override void ResetDbType() { DbType = DbType.String; }
        }

        internal class ParameterCollection : DbParameterCollection
        {
            private readonly List<DbParameter> Items = new List<DbParameter>();

            public override int Count { get { return Items.Count; } }
            public override object SyncRoot { get { return Items; } }
            public override int Add(object value) { Items.Add((DbParameter)value); return Items.Count - 1; }
            public override void AddRange(Array values) { foreach (object value in values) Add(value); }
            public override void Clear() { Items.Clear(); }
            public override bool Contains(object value) { return Items.Contains(value); }
            public override bool Contains(string value) { return IndexOf(value) >= 0; }
            public override void CopyTo(Array array, int index) { ((ICollection)Items).CopyTo(array, index); }
            public override IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
            public override int IndexOf(object value) { return Items.IndexOf((DbParameter)value); }
            public override int IndexOf(string parameter_name) { return Items.FindIndex(item => string.Equals(item.ParameterName, parameter_name, StringComparison.OrdinalIgnoreCase)); }
            public override void Insert(int index, object value) { Items.Insert(index, (DbParameter)value); }
            public override void Remove(object value) { Items.Remove((DbParameter)value); }
            public override void RemoveAt(int index) { Items.RemoveAt(index); }
            public override void RemoveAt(string parameter_name) { Items.RemoveAt(IndexOf(parameter_name)); }
            protected override DbParameter GetParameter(int index) { return Items[index]; }
            protected override DbParameter GetParameter(string parameter_name) { return Items[IndexOf(parameter_name)]; }
            protected override void SetParameter(int index, DbParameter value) { Items[index] = value; }
            protected override void SetParameter(string parameter_name, DbParameter value) { Items[IndexOf(parameter_name)] = value; }
        }

        internal class DataAdapter : DbDataAdapter { }
        #endregion ADO.NET objects
    }
}

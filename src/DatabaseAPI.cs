using System;
using System.Collections.Generic;
using System.Data;

namespace Server
{
    /// <summary>
    /// What Manager needs of a database: Manager.Database_api holds one, and the table loaders and
    /// reference-table reads go through it.
    /// </summary>
    public abstract class DatabaseAPI
    {
        /// <summary>
        /// The catalog that the next connection uses; callers switch it before each read.
        /// </summary>
        public string Database_initial_catalog;

        public abstract bool Connect(string connect_timeout);

        /// <summary>
        /// Runs the query with its parameters and returns its rows, or null on failure (the
        /// failure is logged).
        /// </summary>
        public abstract DataTable Send_query(string query, int timeout, Dictionary<string, object> parameters = null);

        public abstract DataTable Get_table(string table_name, List<string> column_name_for_sorting = null);

        public abstract DateTime Get_last_updated_date_time(string table_name);
    }
}

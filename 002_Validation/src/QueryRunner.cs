using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using MySql.Data.MySqlClient;

namespace Validation
{
    /// <summary>
    /// Runs the program's queries on its MySQL/MariaDB database through one shared connection,
    /// opened on first use from the connection string setting. Failures are kept in
    /// StateHolder.ErrorMessages when the caller asks for it.
    /// </summary>
    public static class QueryRunner
    {
        /// <summary>The connection string setting name in the application configuration.</summary>
        public const string SettingName = "Validation";

        /// <summary>
        /// The connection string; null until set, then read from the application configuration.
        /// </summary>
        public static string ConnectionString;

        public static MySqlConnection Connection;

        /// <summary>
        /// Opens the shared connection when it is not open yet.
        /// </summary>
        public static void Open()
        {
            if (ConnectionString == null)
            {
                ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[SettingName];
                ConnectionString = setting == null ? "" : setting.ConnectionString;
            }
            if (Connection == null)
            {
                Connection = new MySqlConnection(ConnectionString);
            }
            if (Connection.State != ConnectionState.Open)
            {
                Connection.Open();
            }
        }

        /// <summary>
        /// Runs a query and hands its reader back; errors reach the caller.
        /// </summary>
        public static void Execute(string sql, ref MySqlDataReader reader)
        {
            Open();
            reader = new MySqlCommand(sql, Connection).ExecuteReader();
        }

        /// <summary>
        /// Runs a query and hands its reader back. Returns false when it fails: the connection is
        /// opened only when openConnection is set, and the error is kept with its source when
        /// logErrors is set.
        /// </summary>
        public static bool ExecuteReader(string sql, ref MySqlDataReader reader, string source, bool openConnection, bool logErrors)
        {
            try
            {
                if (openConnection)
                {
                    Open();
                }
                reader = new MySqlCommand(sql, Connection).ExecuteReader();
                return true;
            }
            catch (Exception ex)
            {
                if (logErrors)
                {
                    LogError(source, ex);
                }
                return false;
            }
        }

        /// <summary>
        /// Runs a query into a table and gives each column's number by its name, so that callers
        /// read a row's ItemArray by name. Returns false when it fails, as ExecuteReader does.
        /// </summary>
        public static bool ExecuteQuery(string sql, ref DataTable table, out Dictionary<string, object> columns, string source, bool openConnection, bool logErrors)
        {
            columns = new Dictionary<string, object>();
            try
            {
                if (openConnection)
                {
                    Open();
                }
                table = new DataTable();
                using (MySqlDataAdapter adapter = new MySqlDataAdapter(new MySqlCommand(sql, Connection)))
                {
                    adapter.Fill(table);
                }
                foreach (DataColumn column in table.Columns)
                {
                    columns[column.ColumnName] = column.Ordinal;
                }
                return true;
            }
            catch (Exception ex)
            {
                if (logErrors)
                {
                    LogError(source, ex);
                }
                return false;
            }
        }

        private static void LogError(string source, Exception ex)
        {
            if (StateHolder.ErrorMessages == null)
            {
                StateHolder.ErrorMessages = new List<string>();
            }
            StateHolder.ErrorMessages.Add(source + ": " + ex.Message);
        }
    }
}

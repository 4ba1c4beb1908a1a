using System;
using System.ComponentModel;
using System.Data.SqlClient;

namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// Where a client logs its data: the database server type, the server, the database and
    /// the login.
    /// </summary>
    [Serializable]
    public sealed class DatabaseInformation
    {
        [Description("Type of the database server.")]
        public DatabaseTypes DatabaseType { get; set; } = DatabaseTypes.SqlServer;

        [Description("The server (data source).")]
        public string DataSource { get; set; }

        [Description("The database.")]
        public string Database { get; set; }

        [Description("User name; empty for Windows authentication.")]
        public string Username { get; set; }

        [Description("Password of the user.")]
        public string Password { get; set; }

        /// <summary>
        /// True when the server and the database are named.
        /// </summary>
        public bool IsValid => !string.IsNullOrWhiteSpace(DataSource) && !string.IsNullOrWhiteSpace(Database);

        /// <summary>
        /// True when nothing is set.
        /// </summary>
        public bool IsEmpty => string.IsNullOrWhiteSpace(DataSource) && string.IsNullOrWhiteSpace(Database) &&
                               string.IsNullOrWhiteSpace(Username) && string.IsNullOrWhiteSpace(Password);

        /// <summary>
        /// Connection string for the database of this information.
        /// </summary>
        public string GetDatabaseConnectionString() => GetDatabaseConnectionString(Database);

        /// <summary>
        /// Connection string for the given database on this server (e.g. "master" to create the
        /// database); null when the information is not valid.
        /// </summary>
        public string GetDatabaseConnectionString(string database)
        {
            if (string.IsNullOrWhiteSpace(DataSource) || string.IsNullOrWhiteSpace(database))
                return null;

            var builder = new SqlConnectionStringBuilder
            {
                DataSource = DataSource,
                InitialCatalog = database
            };

            if (string.IsNullOrWhiteSpace(Username))
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = Username;
                builder.Password = Password ?? string.Empty;
            }

            return builder.ConnectionString;
        }

        public void Clear()
        {
            DatabaseType = DatabaseTypes.SqlServer;
            DataSource = Database = Username = Password = null;
        }

        /// <summary>
        /// Takes over all values of the original.
        /// </summary>
        public void Clone(DatabaseInformation original)
        {
            DatabaseType = original.DatabaseType;
            DataSource = original.DataSource;
            Database = original.Database;
            Username = original.Username;
            Password = original.Password;
        }

        public override string ToString() => DataSource + "/" + Database;
    }
}

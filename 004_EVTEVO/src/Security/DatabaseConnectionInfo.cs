/*
 * Keeps database connection details with the password still protected, and builds a SQL Server
 * connection string on demand, decrypting the password only inside GetConnectionString.
 */
using System;
using System.Data.SqlClient;

namespace EVTEVO.Security
{
    /// <summary>
    /// Where the database is and how to log in; the password is the stored, protected one.
    /// </summary>
    public class DatabaseConnectionInfo
    {
        private string server;
        private ushort port;
        private string userName;
        private string password;
        private string database;

        public DatabaseConnectionInfo(string server, ushort port, string userName, string password, string database)
        {
            this.server = server;
            this.port = port;
            this.userName = userName;
            this.password = password;
            this.database = database;
        }

        public string GetConnectionString()
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            // SQL Server takes the port after a comma in the data source; for example, server db1
            // and port 1433 give "db1,1433".
            builder.DataSource = string.Format("{0},{1}", server, port);
            builder.InitialCatalog = database;
            builder.UserID = userName;
            // Decryption uses the current user's scope, so the stored value must have been
            // protected by the same Windows user; an empty stored value yields an empty password.
            builder.Password = SecurePassword.DecryptPassword(password);
            return builder.ConnectionString;
        }
    }
}

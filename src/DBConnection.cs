using System;
using System.Data.SqlServerCe;
using System.IO;

namespace mobileConnections {
    class DBConnection {
        public SqlCeConnection connection;

        /// <summary>
        /// Opens the favorites database beside the exe, creating it and its table on first use.
        /// </summary>
        public void connect() {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "favorites.sdf");
            bool create = !File.Exists(file);
            connection = new SqlCeConnection("Data Source=" + file);

            if (create) {
                new SqlCeEngine(connection.ConnectionString).CreateDatabase();
            }

            connection.Open();

            if (create) {
                new SqlCeCommand("CREATE TABLE favorites (start NVARCHAR(100), destination NVARCHAR(100))", connection).ExecuteNonQuery();
            }
        }
    }
}

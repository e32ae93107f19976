// Stand-in for SQL Server Compact (System.Data.SqlServerCe): the classes and members the program calls,
// handing on to SQLite through Mono.Data.Sqlite.
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public class SqlCeEngine
	{
		private string connectionString;

		public SqlCeEngine(string connectionString)
		{
			this.connectionString = connectionString;
		}

		public void CreateDatabase()
		{
			// CreateFile leaves an empty SQLite file here, replacing any file already at that
			// path, unlike SQL Server Compact, whose CreateDatabase fails when the file exists.
			SqliteConnection.CreateFile(new SqliteConnectionStringBuilder(connectionString).DataSource);
		}
	}

	public class SqlCeConnection
	{
		internal SqliteConnection connection;

		public SqlCeConnection(string connectionString)
		{
			connection = new SqliteConnection(connectionString);
		}

		public string ConnectionString { get { return connection.ConnectionString; } }

		public ConnectionState State { get { return connection.State; } }

		public void Open()
		{
			connection.Open();
		}

		public void Close()
		{
			connection.Close();
		}
	}

	public class SqlCeCommand
	{
		private SqliteCommand command;

		public SqlCeCommand(string commandText, SqlCeConnection connection)
		{
			command = new SqliteCommand(commandText, connection.connection);
		}

		public SqlCeParameterCollection Parameters { get { return new SqlCeParameterCollection(command.Parameters); } }

		public int ExecuteNonQuery()
		{
			return command.ExecuteNonQuery();
		}

		public SqlCeDataReader ExecuteReader()
		{
			return new SqlCeDataReader(command.ExecuteReader());
		}
	}

	public class SqlCeParameterCollection
	{
		private SqliteParameterCollection parameters;

		internal SqlCeParameterCollection(SqliteParameterCollection parameters)
		{
			this.parameters = parameters;
		}

		public void AddWithValue(string parameterName, object value)
		{
			parameters.AddWithValue(parameterName, value);
		}
	}

	public class SqlCeDataReader : IDisposable
	{
		private SqliteDataReader reader;

		internal SqlCeDataReader(SqliteDataReader reader)
		{
			this.reader = reader;
		}

		public bool Read()
		{
			return reader.Read();
		}

		public string GetString(int ordinal)
		{
			return reader.GetString(ordinal);
		}

		public void Dispose()
		{
			reader.Dispose();
		}
	}
}

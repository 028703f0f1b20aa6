// Stand-in for Mono.Data.Sqlite (SqliteConnection, SqliteCommand, SqliteDataReader): hands each call on to Microsoft.Data.Sqlite, so the SQL runs on a real SQLite file.
using System;
using Ms = Microsoft.Data.Sqlite;

namespace Mono.Data.Sqlite
{
	/// <summary>
	/// Mono's SqliteConnection, SqliteCommand and SqliteDataReader derive from DbConnection,
	/// DbCommand and DbDataReader; these three only implement IDisposable.
	/// </summary>
	public class SqliteConnection : IDisposable
	{
		private readonly Ms.SqliteConnection m_Connection;

		/// <summary>
		/// Takes Mono's "URI=file:path" form as well as "Data Source=path".
		/// </summary>
		public SqliteConnection(string connectionString)
		{
			m_Connection = new Ms.SqliteConnection(ToDataSource(connectionString));
		}

		private static string ToDataSource(string connectionString)
		{
			const string uri = "URI=";
			const string file = "file:";
			string s = connectionString.Trim();
			if (!s.StartsWith(uri, StringComparison.OrdinalIgnoreCase))
			{
				return connectionString;
			}
			string path = s.Substring(uri.Length).TrimEnd(';');
			if (path.StartsWith(file, StringComparison.OrdinalIgnoreCase))
			{
				path = path.Substring(file.Length);
			}
			return new Ms.SqliteConnectionStringBuilder { DataSource = path }.ToString();
		}

		public void Open()
		{
			m_Connection.Open();
		}

		public void Close()
		{
			m_Connection.Close();
		}

		public SqliteCommand CreateCommand()
		{
			return new SqliteCommand(m_Connection.CreateCommand());
		}

		public void Dispose()
		{
			m_Connection.Dispose();
		}
	}

	public class SqliteCommand : IDisposable
	{
		private readonly Ms.SqliteCommand m_Command;

		internal SqliteCommand(Ms.SqliteCommand command)
		{
			m_Command = command;
		}

		public string CommandText {
			get { return m_Command.CommandText; }
			set { m_Command.CommandText = value; }
		}

		/// <summary>
		/// This returns Microsoft.Data.Sqlite's parameter collection, not Mono's
		/// SqliteParameterCollection.
		/// </summary>
		public Ms.SqliteParameterCollection Parameters {
			get { return m_Command.Parameters; }
		}

		public SqliteDataReader ExecuteReader()
		{
			return new SqliteDataReader(m_Command.ExecuteReader());
		}

		public int ExecuteNonQuery()
		{
			return m_Command.ExecuteNonQuery();
		}

		public void Dispose()
		{
			m_Command.Dispose();
		}
	}

	public class SqliteDataReader : IDisposable
	{
		private readonly Ms.SqliteDataReader m_Reader;

		internal SqliteDataReader(Ms.SqliteDataReader reader)
		{
			m_Reader = reader;
		}

		public int FieldCount { get { return m_Reader.FieldCount; } }

		public bool HasRows { get { return m_Reader.HasRows; } }

		public bool Read()
		{
			return m_Reader.Read();
		}

		public string GetName(int i)
		{
			return m_Reader.GetName(i);
		}

		public object GetValue(int i)
		{
			return m_Reader.GetValue(i);
		}

		public string GetString(int i)
		{
			return m_Reader.GetString(i);
		}

		public short GetInt16(int i)
		{
			return m_Reader.GetInt16(i);
		}

		public int GetInt32(int i)
		{
			return m_Reader.GetInt32(i);
		}

		public long GetInt64(int i)
		{
			return m_Reader.GetInt64(i);
		}

		public float GetFloat(int i)
		{
			return m_Reader.GetFloat(i);
		}

		public DateTime GetDateTime(int i)
		{
			return m_Reader.GetDateTime(i);
		}

		public void Dispose()
		{
			m_Reader.Dispose();
		}
	}
}

// Stand-in for System.Data.OleDb (Mono's throws NotImplementedException, see shared PLAN): the
// connection hands the SQL on to SQLite through Mono.Data.Sqlite. The Data Source names a SQL
// script, which Open loads into a new in-memory SQLite database.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// A connection to the demo database. Open runs the script that the Data Source names,
	/// relative to the program's folder, into a fresh in-memory database; Close drops it, so
	/// nothing written survives a close.
	/// </summary>
	public sealed class OleDbConnection : DbConnection
	{
		private string connectionString = "";
		private SqliteConnection sqlite = null;

		public OleDbConnection()
		{
		}

		public OleDbConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		/// <summary>
		/// Kept exactly as set; only its Data Source is read.
		/// </summary>
		public override string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value == null ? "" : value; }
		}

		/// <summary>
		/// The Data Source value of the connection string, as written there.
		/// </summary>
		public override string DataSource
		{
			get
			{
				DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
				builder.ConnectionString = connectionString;
				object value;
				return builder.TryGetValue("Data Source", out value) ? (string)value : "";
			}
		}

		public override string Database
		{
			get { return ""; }
		}

		public override string ServerVersion
		{
			get { return SqliteConnection.SQLiteVersion; }
		}

		public override ConnectionState State
		{
			get { return sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
		}

		/// <summary>
		/// The open SQLite connection the commands run on; null while closed.
		/// </summary>
		internal SqliteConnection Sqlite
		{
			get { return sqlite; }
		}

		/// <summary>
		/// Backslashes in the Data Source are read as folder separators, and a relative path is
		/// taken from the program's folder, not the current one.
		/// </summary>
		public override void Open()
		{
			if (sqlite != null)
				throw new InvalidOperationException("The connection is already open.");

			string path = DataSource.Replace('\\', Path.DirectorySeparatorChar);
			if (path == "")
				throw new InvalidOperationException("The connection string names no Data Source.");
			string script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path));

			SqliteConnection opened = new SqliteConnection("Data Source=:memory:");
			opened.Open();
			using (SqliteCommand command = new SqliteCommand(script, opened))
				command.ExecuteNonQuery();
			sqlite = opened;
		}

		public override void Close()
		{
			if (sqlite != null)
			{
				sqlite.Dispose();
				sqlite = null;
			}
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			throw new NotSupportedException();
		}

		protected override DbCommand CreateDbCommand()
		{
			return new OleDbCommand("", this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}
	}
}

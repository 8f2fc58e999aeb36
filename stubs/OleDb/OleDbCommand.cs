// Stand-in for System.Data.OleDb (Mono's throws NotImplementedException, see shared PLAN): the
// command hands its SQL on to SQLite through Mono.Data.Sqlite, unchanged.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// A SQL statement run on the connection's SQLite database. As with OLE DB, parameters are
	/// positional: each ? in the text takes the next parameter's Value, and names are ignored.
	/// </summary>
	public sealed class OleDbCommand : DbCommand
	{
		private OleDbParameterCollection parameters = new OleDbParameterCollection();

		public OleDbCommand()
		{
			CommandText = "";
			CommandTimeout = 30;
			CommandType = CommandType.Text;
			UpdatedRowSource = UpdateRowSource.Both;
		}

		public OleDbCommand(string cmdText, OleDbConnection connection) : this()
		{
			CommandText = cmdText;
			Connection = connection;
		}

		public override string CommandText { get; set; }

		public override int CommandTimeout { get; set; }

		public override CommandType CommandType { get; set; }

		public override UpdateRowSource UpdatedRowSource { get; set; }

		public override bool DesignTimeVisible { get; set; }

		public new OleDbConnection Connection { get; set; }

		public new OleDbParameterCollection Parameters
		{
			get { return parameters; }
		}

		protected override DbConnection DbConnection
		{
			get { return Connection; }
			set { Connection = (OleDbConnection)value; }
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return parameters; }
		}

		protected override DbTransaction DbTransaction { get; set; }

		/// <summary>
		/// The reader stays on the SQLite statement; CloseConnection is dropped, because closing
		/// the SQLite connection would drop the in-memory database under the OLE DB one.
		/// </summary>
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return CreateSqliteCommand().ExecuteReader(behavior & ~CommandBehavior.CloseConnection);
		}

		public override int ExecuteNonQuery()
		{
			using (SqliteCommand command = CreateSqliteCommand())
				return command.ExecuteNonQuery();
		}

		public override object ExecuteScalar()
		{
			using (SqliteCommand command = CreateSqliteCommand())
				return command.ExecuteScalar();
		}

		public override void Cancel()
		{
		}

		public override void Prepare()
		{
		}

		protected override DbParameter CreateDbParameter()
		{
			return new OleDbParameter();
		}

		/// <summary>
		/// Parameters go across without names, so SQLite binds them to the ? marks in order.
		/// </summary>
		private SqliteCommand CreateSqliteCommand()
		{
			if (Connection == null || Connection.Sqlite == null)
				throw new InvalidOperationException("The command needs an open connection.");

			SqliteCommand command = new SqliteCommand(CommandText, Connection.Sqlite);
			foreach (OleDbParameter parameter in parameters)
			{
				SqliteParameter sqliteParameter = new SqliteParameter();
				sqliteParameter.Value = parameter.Value;
				command.Parameters.Add(sqliteParameter);
			}
			return command;
		}
	}
}

// Stand-in for System.Data.OleDb (Mono's throws NotImplementedException, see shared PLAN): the
// adapter's commands hand their SQL on to SQLite through Mono.Data.Sqlite.
using System.Data.Common;

namespace System.Data.OleDb
{
	/// <summary>
	/// All the work is DbDataAdapter's: Fill opens a closed connection and closes it again, and
	/// leaves an open one open. The commands are kept by DbDataAdapter's IDbDataAdapter.
	/// </summary>
	public sealed class OleDbDataAdapter : DbDataAdapter, IDbDataAdapter
	{
		public OleDbDataAdapter()
		{
		}

		public OleDbDataAdapter(OleDbCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}
	}
}

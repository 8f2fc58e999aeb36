// Stand-in for System.Data.OleDb (Mono's throws NotImplementedException, see shared PLAN), whose
// commands hand their SQL to SQLite: only the type the demo's parameters name, with its OLE DB value.
namespace System.Data.OleDb
{
	/// <summary>
	/// The OLE DB type of a parameter.
	/// </summary>
	public enum OleDbType
	{
		VarWChar = 202,
	}
}

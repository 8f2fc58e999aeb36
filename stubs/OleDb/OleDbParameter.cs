// Stand-in for System.Data.OleDb (Mono's throws NotImplementedException, see shared PLAN): a
// parameter of a command whose SQL goes to SQLite through Mono.Data.Sqlite, which gets only Value.
using System.Data.Common;

namespace System.Data.OleDb
{
	/// <summary>
	/// Keeps what it is given, so the component can save and restore it through
	/// IDbDataParameter. Only Value reaches SQLite.
	/// </summary>
	public sealed class OleDbParameter : DbParameter, IDbDataParameter
	{
		private byte precision;
		private byte scale;

		public OleDbParameter()
		{
			ResetDbType();
			Direction = ParameterDirection.Input;
			ParameterName = "";
			SourceColumn = "";
			SourceVersion = DataRowVersion.Current;
		}

		/// <summary>
		/// The designer's form. VarWChar, the only OleDbType here, is DbType.String, the default.
		/// </summary>
		public OleDbParameter(string name, OleDbType dbType, int size, ParameterDirection direction, bool isNullable, byte precision, byte scale, string srcColumn, DataRowVersion srcVersion, object value) : this()
		{
			ParameterName = name;
			Size = size;
			Direction = direction;
			IsNullable = isNullable;
			this.precision = precision;
			this.scale = scale;
			SourceColumn = srcColumn;
			SourceVersion = srcVersion;
			Value = value;
		}

		public override DbType DbType { get; set; }

		public override ParameterDirection Direction { get; set; }

		public override bool IsNullable { get; set; }

		public override string ParameterName { get; set; }

		public override int Size { get; set; }

		public override string SourceColumn { get; set; }

		public override bool SourceColumnNullMapping { get; set; }

		public override DataRowVersion SourceVersion { get; set; }

		public override object Value { get; set; }

		public override byte Precision
		{
			get { return precision; }
			set { precision = value; }
		}

		public override byte Scale
		{
			get { return scale; }
			set { scale = value; }
		}

		/// <summary>
		/// DbParameter's own IDbDataParameter.Precision and Scale are always 0, and Mono keeps
		/// calling those unless the interface's members are implemented here by name.
		/// </summary>
		byte IDbDataParameter.Precision
		{
			get { return precision; }
			set { precision = value; }
		}

		byte IDbDataParameter.Scale
		{
			get { return scale; }
			set { scale = value; }
		}

		public override void ResetDbType()
		{
			DbType = DbType.String;
		}
	}
}

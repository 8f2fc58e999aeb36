// Stand-in for System.Data.OleDb (Mono's throws NotImplementedException, see shared PLAN): the
// parameters of a command whose SQL goes to SQLite through Mono.Data.Sqlite.
using System.Collections;
using System.Data.Common;

namespace System.Data.OleDb
{
	/// <summary>
	/// An ordered list of OleDbParameter; the order is the order of the ? marks.
	/// </summary>
	public sealed class OleDbParameterCollection : DbParameterCollection
	{
		private ArrayList items = new ArrayList();

		public override int Count
		{
			get { return items.Count; }
		}

		public override object SyncRoot
		{
			get { return items.SyncRoot; }
		}

		public override int Add(object value)
		{
			// A null value passes the cast and is stored here, where the library's
			// OleDbParameterCollection throws ArgumentNullException. A parameter already held by
			// another collection is also taken, where the library throws ArgumentException.
			return items.Add((OleDbParameter)value);
		}

		public override void AddRange(Array values)
		{
			foreach (object value in values)
				Add(value);
		}

		public override void Insert(int index, object value)
		{
			items.Insert(index, (OleDbParameter)value);
		}

		public override void Clear()
		{
			items.Clear();
		}

		public override bool Contains(object value)
		{
			return items.Contains(value);
		}

		public override bool Contains(string value)
		{
			return IndexOf(value) >= 0;
		}

		public override int IndexOf(object value)
		{
			return items.IndexOf(value);
		}

		public override int IndexOf(string parameterName)
		{
			for (int i = 0; i < items.Count; i++)
				if (((OleDbParameter)items[i]).ParameterName == parameterName)
					return i;
			return -1;
		}

		public override void Remove(object value)
		{
			items.Remove(value);
		}

		public override void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		public override void RemoveAt(string parameterName)
		{
			items.RemoveAt(IndexOf(parameterName));
		}

		public override void CopyTo(Array array, int index)
		{
			items.CopyTo(array, index);
		}

		public override IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		protected override DbParameter GetParameter(int index)
		{
			return (DbParameter)items[index];
		}

		protected override DbParameter GetParameter(string parameterName)
		{
			return GetParameter(IndexOf(parameterName));
		}

		protected override void SetParameter(int index, DbParameter value)
		{
			items[index] = (OleDbParameter)value;
		}

		protected override void SetParameter(string parameterName, DbParameter value)
		{
			SetParameter(IndexOf(parameterName), value);
		}
	}
}

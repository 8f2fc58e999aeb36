namespace PelnoNia.Reports
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Windows.Forms;

    /// <summary>
    /// Represents the collection of the parameters linked with the XLReport component.
    /// </summary>
    [
	Editor(typeof(XLRParameterCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
	TypeConverter(typeof(XLRParameterCollectionConverter))
	]
    public sealed class XLRParameterCollection : CollectionBase
    {
		private XLReport report;

		public XLRParameterCollection(XLReport report)
		{
			this.report = report;
		}

		/// <summary>
		/// Gets an XLRParameter at the specified index.
		/// </summary>
		public XLRParameter this[int index] 
		{
			get 
			{
				return (XLRParameter)this.List[index];
			}
		}

		/// <summary>
		/// Gets an XLRParameter with the specified parameter name.
		/// </summary>
		public XLRParameter this[string parameterName] 
		{
			get 
			{
				// The argument is trimmed but the stored names are not, and the match is
				// case-sensitive. A null name throws.
				foreach(XLRParameter parameter in this.List)
					if (parameter.ParameterName == parameterName.Trim())
						return parameter;
				
				return null;
			}
		}

		/// <summary>
		/// Adds a parameter to the collection.
		/// </summary>
		public XLRParameter Add(XLRParameter param)
		{
			// A duplicate instance, or a duplicate non-empty name, shows an error box and returns
			// null instead of throwing, so callers must check for null.
			if(this.List.Contains(param))
			{
				MessageBox.Show("The parameter already exists.", "XL Report.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}

			// Empty names may repeat.
			if (Contains(param.ParameterName) && param.ParameterName != "")
			{
				MessageBox.Show("The parameter with such name already exists.", "XL Report.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}

			this.List.Add(param);
			// This back-reference lets the parameter check renames and remove itself on Dispose.
			param.Collection = this;

			return param;
		}


		/// <summary>
		/// Clears the collection.
		/// </summary>
		public new void Clear()
		{
			// Disposing a parameter removes it from the list, so index 0 is always the next item.
			// The loop ends when Count reaches 0.
			while (this.Count > 0)
				this[0].Dispose();
		}

		/// <summary>
		/// Returns the index of the given parameter.
		/// </summary>
		public int IndexOf(XLRParameter param)
		{
			return this.List.IndexOf(param);
		}


		/// <summary>
		/// Indicates whether the collection contains a parameter with the specified parameter name.
		/// </summary>
		public bool Contains(string parameterName) 
		{
			return this[parameterName] != null;
		}

		/// <summary>
		/// Indicates whether the collection contains the given parameter.
		/// </summary>
		public bool Contains(object param) 
		{
			return this.List.Contains(param);
		}

		/// <summary>
		/// Removes a parameter from the collection.
		/// </summary>
		public new void RemoveAt(int index)
		{
			// The parameter is disposed, not just detached. Its Dispose removes it from the list.
			this[index].Dispose();
		}
	}
}

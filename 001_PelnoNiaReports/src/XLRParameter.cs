/*
 * A design-time parameter component holds a name, a type tag and a value. Renaming is checked
 * against the owning collection, and a runtime value assignment is test-converted to the declared
 * type before it is stored. XLRParameterCollection.Add sets the back-reference through Collection,
 * and Dispose uses it to take the parameter out of that list again. Setting Type clears Value.
 */
namespace PelnoNia.Reports
{
	using System;
	using System.Collections;

	using System.ComponentModel;
	using System.ComponentModel.Design;

	/// <summary>
	/// The param types
	/// </summary>
	public enum ParamTypes
	{
		/// <summary>
		/// Each member picks a Convert method in CheckParameter and XLRParameterNameConverter;
		/// xlrInteger maps to Int64, not Int32.
		/// </summary>
		xlrString, xlrDouble, xlrInteger, xlrBoolean, xlrDateTime, xlrDecimal
	}

	/// <summary>
	/// Represents an XLR parameter.
	/// </summary>
	[
	ToolboxItem(false), 
	Designer(typeof(XLRParameterDesigner)),
	DefaultProperty("ParameterName"),
	DesignTimeVisible(false)
	] 
	public sealed class XLRParameter : System.ComponentModel.Component, ICloneable
	{
		/// <summary>
		/// Back-reference to the owning list, set by XLRParameterCollection.Add; while it is null,
		/// renames are not checked for duplicates.
		/// </summary>
		private XLRParameterCollection collection;
		private IContainer components;
		private string parameterName = "";
		private object parameterValue = null;
		private ParamTypes parameterType = ParamTypes.xlrString;

		public XLRParameter()
		{
            InitializeComponent();
		}

        private void InitializeComponent()
        {
            components = new Container();
        }

		/// <summary>
		/// Gets or sets the parameter name.
		/// </summary>
		[
		Category("XL Parameter"),
		Browsable(true)
		]
		public string ParameterName 
		{
			set
			{
				if (collection != null)
				{
					// The string overload of Contains is chosen here, so the lookup is by trimmed
					// name. On a duplicate, an error box is shown and the old name stays; no
					// exception is thrown. Setting the parameter's own current name again also
					// lands here, because the lookup finds this parameter.
					if (!collection.Contains(value))
						parameterName = value;
					else
						System.Windows.Forms.MessageBox.Show("The parameter's name already exists.", "XL Report.NET", 
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Error);
				}
				else 
					parameterName = value;
			}
			get 
			{
				return parameterName;
			}
		}

		/// <summary>
		/// Gets or sets the parameter type.
		/// </summary>
		[
		RefreshProperties(RefreshProperties.Repaint),
		Browsable(true),
		Category("XL Parameter")
		]
		public ParamTypes Type 
		{
			get
			{
				return parameterType;
			}
			set 
			{
				// Clearing the value keeps a value of the old type from staying under the new type
				// tag.
				parameterValue = null;
				parameterType = value;
			}
		}

		/// <summary>
		/// Gets or sets the parameter value.
		/// </summary>
		[
		Editor(typeof(XLRValueEditor), typeof(System.Drawing.Design.UITypeEditor)),
		Browsable(true),
		Category("XL Parameter"),
		TypeConverter(typeof(XLRParameterNameConverter))
		]
		public object Value 
		{
			set 
			{
				// The value is stored as given, not converted: the string "12" with xlrInteger
				// stays a string. If the check fails, the previous value stays.
				if (DesignMode)
					parameterValue = value;
				else
					if (CheckParameter(value, parameterType))
						parameterValue = value;
			}
			get 
			{
				return parameterValue;
			}
		}

		[
		Browsable(false)
		]
		internal XLRParameterCollection Collection 
		{
			set
			{
				collection = value;
			}
			get 
			{
				return collection;
			}
		}

		public object Clone()
		{
			// The clone has no collection, so its name is not checked for duplicates, and it is
			// not added to any list.
			XLRParameter prm = new XLRParameter();
			// Type first: its setter clears Value.
			prm.Type = parameterType;
			prm.Value = parameterValue;
			prm.ParameterName = parameterName;
			return prm;
		}

		protected override void Dispose( bool disposing )
		{
			// Removing through the IList shrinks the owner's list; XLRParameterCollection.Clear
			// and RemoveAt loop on Count or index and depend on this removal.
			if (disposing && collection != null)
				((IList)collection).Remove(this);
			
			base.Dispose( disposing );
		}

		private bool CheckParameter(object pval, ParamTypes type)
		{
			try
			{
				if (pval == null)
					return true;

				switch (type)
				{
					case ParamTypes.xlrString:
						Convert.ToString(pval);
						break;
					case ParamTypes.xlrDouble:
						Convert.ToDouble(pval);
						break;
					case ParamTypes.xlrInteger:
						Convert.ToInt64(pval);
						break;
					case ParamTypes.xlrBoolean:
						Convert.ToBoolean(pval);
						break;
					case ParamTypes.xlrDateTime:
						Convert.ToDateTime(pval);
						break;
					case ParamTypes.xlrDecimal:
						Convert.ToDecimal(pval);
						break;
				}
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, "XL Report.NET", 
					System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Error);
				return false;
			}

			return true;
		}
	}
}

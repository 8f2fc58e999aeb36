namespace PelnoNia.Reports
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Represents a data source of the report: a DataSet or DataTable, with the data member,
	/// the template range it fills and its master data source.
	/// </summary>
	[
	ToolboxItem(false),
	DefaultProperty("Alias"),
	DesignTimeVisible(false)
	]
	public sealed class XLRDatasource : System.ComponentModel.Component
	{
		/// <summary>
		/// Set by XLRDatasourceCollection.Add, and null while the datasource is not in a collection.
		/// </summary>
		private XLRDatasourceCollection collection;
		private string alias = "";
		private string range = "";
		private bool enabled = true;
		private string macroBefore = "";
		private string macroAfter = "";
		private string dataMember = "";

		/// <summary>
		/// These hold whatever XLReport's deserializing constructor reads back: descriptive
		/// Hashtables for the source and the adapter, and the master's alias until the masters are
		/// resolved.
		/// </summary>
		internal object dataSource = null;
		internal object adapter = null;
		internal object masterSource = null;

		private CurrencyManager currencyManager = null;
		private int masterTimeBookmark = -1;

		public XLRDatasource()
		{
		}

		/// <summary>
		/// Gets or sets the name the engine and the template know the data source by.
		/// </summary>
		[
		Category("XL Datasource"),
		Browsable(true)
		]
		public string Alias
		{
			set
			{
				if (collection != null)
				{
					// As with parameter names, an alias already in the collection is refused and
					// the old one kept.
					if (!collection.Contains(value))
						alias = value;
					else
						MessageBox.Show("The datasource with such alias already exists.", "XL Report.NET",
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
				}
				else
					alias = value;
			}
			get
			{
				return alias;
			}
		}

		/// <summary>
		/// Gets or sets the name of the template range the data source fills.
		/// </summary>
		[
		Category("XL Datasource"),
		DefaultValue(""),
		Browsable(true)
		]
		public string Range
		{
			get{return range;}
			set{range = value;}
		}

		/// <summary>
		/// Gets or sets whether the data source takes part in the report.
		/// </summary>
		[
		Category("XL Datasource"),
		Browsable(true)
		]
		public bool Enabled
		{
			get{return enabled;}
			set{enabled = value;}
		}

		/// <summary>
		/// Executes before the data source range is filled.
		/// </summary>
		[
		Category("XL Datasource"),
		DefaultValue(""),
		Browsable(true)
		]
		public string MacroBefore
		{
			get{return macroBefore;}
			set{macroBefore = value;}
		}

		/// <summary>
		/// Executes after the data source range is filled.
		/// </summary>
		[
		Category("XL Datasource"),
		DefaultValue(""),
		Browsable(true)
		]
		public string MacroAfter
		{
			get{return macroAfter;}
			set{macroAfter = value;}
		}

		/// <summary>
		/// Gets or sets the DataSet or DataTable that holds the data.
		/// </summary>
		[
		Category("Data"),
		DefaultValue(null),
		RefreshProperties(RefreshProperties.Repaint),
		TypeConverter(typeof(XLRDataSourceConverter)),
		Browsable(true)
		]
		public object DataSource
		{
			get{return dataSource;}
			set{dataSource = value;}
		}

		/// <summary>
		/// Gets or sets the table or relation of the DataSource, for example "Customers" or
		/// "Customers.ordersRelation".
		/// </summary>
		[
		Category("Data"),
		DefaultValue(""),
		Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor)),
		Browsable(true)
		]
		public string DataMember
		{
			get{return dataMember;}
			set{dataMember = value;}
		}

		/// <summary>
		/// Gets or sets the data adapter that fills the DataSource.
		/// </summary>
		[
		Category("Data"),
		DefaultValue(null),
		TypeConverter(typeof(XLRDataAdapterConverter)),
		Browsable(true)
		]
		public object DataAdapter
		{
			get{return adapter;}
			set{adapter = value;}
		}

		/// <summary>
		/// Gets or sets the master data source of the same report.
		/// </summary>
		[
		Category("Data"),
		DefaultValue(null),
		TypeConverter(typeof(XLRMasterSourceConverter)),
		Browsable(true)
		]
		public object MasterSource
		{
			get{return masterSource;}
			set{masterSource = value;}
		}

		[
		Browsable(false)
		]
		internal XLRDatasourceCollection Collection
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

		/// <summary>
		/// The currency manager of the copy the engine reports from, set by CreateXLReportObject
		/// for one run.
		/// </summary>
		internal CurrencyManager CurrencyManager
		{
			get{return currencyManager;}
			set{currencyManager = value;}
		}

		/// <summary>
		/// The master's starting position, recorded by CreateXLReportObject; OnAfterMasterMoveNext
		/// resets it to -1 once the first master row has been reached.
		/// </summary>
		internal int MasterTimeBookmark
		{
			get{return masterTimeBookmark;}
			set{masterTimeBookmark = value;}
		}

		/// <summary>
		/// A range whose rows have just come into view starts at its first row; an empty range has
		/// no position to set.
		/// </summary>
		internal void CheckEmptyRange()
		{
			if (currencyManager != null && currencyManager.Count > 0 && currencyManager.Position < 0)
				currencyManager.Position = 0;
		}

		protected override void Dispose( bool disposing )
		{
			// Detaching here is how Clear and RemoveAt remove items.
			if (disposing && collection != null)
				((IList)collection).Remove(this);

			base.Dispose( disposing );
		}
	}

	/// <summary>
	/// The master and detail data sources of an AfterMasterMoveNext event.
	/// </summary>
	public class MasterDetailEventArgs : EventArgs
	{
		private XLRDatasource master;
		private XLRDatasource detail;

		public MasterDetailEventArgs(XLRDatasource master, XLRDatasource detail)
		{
			this.master = master;
			this.detail = detail;
		}

		public XLRDatasource Master
		{
			get{return master;}
		}

		public XLRDatasource Detail
		{
			get{return detail;}
		}

		/// <summary>
		/// The master's currency manager, now on the master row the engine moved to.
		/// </summary>
		public CurrencyManager MasterCurrencyManager
		{
			get{return master.CurrencyManager;}
		}

		/// <summary>
		/// The detail's currency manager; a handler filters its list to the current master row.
		/// </summary>
		public CurrencyManager DetailCurrencyManager
		{
			get{return detail.CurrencyManager;}
		}
	}
}

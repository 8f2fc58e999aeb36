using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Globalization;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.CodeDom;

namespace PelnoNia.Reports
{
	/// <summary>
	/// XLReport is a component that is used to call the XL Report COM object. 
	/// </summary>
	[ToolboxItem(true)]
	[DesignTimeVisible(true)]
	[Designer(typeof(XLReportDesigner))]
	[DesignerSerializer(typeof(XLRCodeDomSerializer), typeof(CodeDomSerializer))]
	[Serializable()]
	[DefaultProperty("Datasources")]
	public sealed partial class XLReport : Component, ISerializable
	{
		#region members XLReport

		private XLRDatasourceCollection xlDatasources = null;
		private XLRParameterCollection xlParameters = null;
		private string template = "";
		private string activeSheet = "";
		private DataExportModeConstants dataExportMode = DataExportModeConstants.xlrExportDDE;
		private bool debug = false;
		private bool displayAlerts = true;
		private ExcelInstanceConstants excelInstance = ExcelInstanceConstants.xlrRunningOrNew;
		private string macroAfter = "";
		private string macroBefore = "";
		private string multisheetColumnName = "";
		private object multisheetSource = null;
		private string reportBookName = "";
		private bool saveClipboard = false;
		private bool isexcelHost = false;
		private BindingContext bindingContext = null;

		#endregion

		#region members XLReport.NET

		private string rootTemplates = "";
		private string workbook = "";

		private ArrayList clonedSources = null;
		private ArrayList arrayClones = null;

		private bool autoFill = true;
		#endregion

		/// <summary>
		/// Default XLReport constructor.
		/// </summary>
		public XLReport()
		{
			InitializeComponent();

			xlDatasources = new XLRDatasourceCollection(this);
			xlParameters = new XLRParameterCollection(this);

			clonedSources = new ArrayList();
			arrayClones = new ArrayList();

			bindingContext = new BindingContext();
		}

		/// <summary>
		/// XLReport constructor with container specification.
		/// </summary>
		/// <param name="container">IContainer</param>
		public XLReport(IContainer container) : this()
		{
			container.Add(this);
		}

		/// <summary>
		/// XLReport constructor with binding context specifcation.
		/// </summary>
		/// <param name="bindingContext">BindingContext</param>
		public XLReport(BindingContext bindingContext) : this()
		{
			this.bindingContext = bindingContext;
		}

		/// <summary>
		/// Deserializing constructor. It reads back exactly the keys GetObjectData writes, so a key
		/// renamed or dropped on one side breaks loading of every saved component. Per-item keys
		/// carry the item index as a suffix, for example "Range0", "Alias0", then "Range1", and the
		/// counts bound the loops.
		/// </summary>
		private XLReport(SerializationInfo info, StreamingContext context) : this()
		{
			// Excel settings

			template = info.GetString("Template");
			activeSheet = info.GetString("ActiveSheet");
			// Enums are saved as their int: Mono's SoapFormatter reads an enum of an ISerializable back as 0.
			dataExportMode = (DataExportModeConstants)info.GetInt32("DataExportMode");
			debug = info.GetBoolean("Debug");
			displayAlerts = info.GetBoolean("DisplayAlerts");
			excelInstance = (ExcelInstanceConstants)info.GetInt32("ExcelInstance");
			macroAfter = info.GetString("MacroAfter");
			macroBefore = info.GetString("MacroBefore");
			multisheetColumnName = info.GetString("MultisheetColumnName");
			reportBookName = info.GetString("ReportBookName");
			saveClipboard = info.GetBoolean("SaveClipboard");
			isexcelHost = info.GetBoolean("IsexcelHost");

			// XLReport.NET settings

			rootTemplates = info.GetString("RootTemplates");
			workbook = info.GetString("Workbook");
			autoFill = info.GetBoolean("AutoFill");

			// datasources

			string multisheetSource = info.GetString("MultisheetSource");

			int countDatasources = info.GetInt32("CountDatasources");
			int i;
			XLRDatasource ds;
			for (i=0; i<countDatasources; i++)
			{
				// Datasources are added in saved order, so index i here matches index i of the
				// saved collection and the per-item key suffixes line up.
				ds = xlDatasources.Add(new XLRDatasource());

				ds.Range = info.GetString("Range" + i.ToString());
				ds.Alias = info.GetString("Alias" + i.ToString());
				
				ds.MacroBefore = info.GetString("MacroBefore" + i.ToString());
				ds.MacroAfter = info.GetString("MacroAfter" + i.ToString());
				
				ds.Enabled = info.GetBoolean("Enabled" + i.ToString());

				ds.DataMember = info.GetString("DataMember" + i.ToString());
				// DataSource and Adapter come back as the descriptive Hashtables built in
				// GetObjectDatasource, not as live objects; they are stored on the internal fields
				// unchanged.
				ds.dataSource = info.GetValue("DataSource" + i.ToString(), typeof(Hashtable));
				// The master is stored as its alias string for now; it can only be resolved to a
				// datasource once every datasource has been loaded, which the masters loop below
				// does.
				ds.masterSource = info.GetString("MasterSource" + i.ToString());
				ds.adapter = info.GetValue("Adapter" + i.ToString(), typeof(Hashtable));
				
				// MultisheetSource was saved as an alias, with "" meaning none. It is matched
				// against each alias as items load. With duplicate aliases, the last matching
				// datasource wins.
				if (multisheetSource!="" && multisheetSource==ds.Alias)
					this.multisheetSource = ds;
			}

			// parameters

			int countParameters = info.GetInt32("CountParameters");

			for (int i2=0;i2<countParameters; i2++)
			{
				XLRParameter p = xlParameters.Add(new XLRParameter());
				p.ParameterName = info.GetString("ParameterName" + i2.ToString());
				// The type is read before the value, because the getter used for the value must
				// match the type it was written with.
				p.Type = (ParamTypes)info.GetInt32("ParameterType" + i2.ToString());
				
				switch (p.Type)
				{
					case ParamTypes.xlrString:
						p.Value = info.GetString("ParameterValue" + i2.ToString());
						break;

					case ParamTypes.xlrDouble:
						p.Value = info.GetDouble("ParameterValue" + i2.ToString());
						break;

					case ParamTypes.xlrInteger:
						// Integer parameters are read as Int64, so they come back as long even if
						// a narrower integer was stored.
						p.Value = info.GetInt64("ParameterValue" + i2.ToString());
						break;

					case ParamTypes.xlrBoolean:
						p.Value = info.GetBoolean("ParameterValue" + i2.ToString());
						break;

					case ParamTypes.xlrDateTime:
						p.Value = new DateTime(info.GetInt64("ParameterValue" + i2.ToString()));
						break;

					case ParamTypes.xlrDecimal:
						p.Value = decimal.Parse(info.GetString("ParameterValue" + i2.ToString()), CultureInfo.InvariantCulture);
						// A ParamTypes member with no case here leaves the value unread and Value
						// at its default.
						break;
				}					
			}

			// masters

			for (int i2=0; i2<xlDatasources.Count; i2++)
				if (xlDatasources[i2].MasterSource is string)
				{	
					string name = (string)xlDatasources[i2].MasterSource;
					if (name=="")
						xlDatasources[i2].MasterSource = null;
					else
					for (int j=0; j<xlDatasources.Count; j++)
						if (xlDatasources[j].Alias==name)
						{	
							xlDatasources[i2].MasterSource = xlDatasources[j];
							break;
						}
				}
		}

		/// <summary>
		/// Required by WinForms Designer.
		/// </summary>
		private void InitializeComponent()
		{
		}

		#region methods

		/// <summary>
		/// Occurs after detail sheet refreshing.
		/// </summary>
		/// <remarks>
		///		<para>
		///			Returns a reference to the 
		///			<see cref="PelnoNia.Reports.XLRDatasource">XLRDatasource</see> object
		///			that is MasterSource in sources arguments.
		///		</para>
		/// </remarks>
		[Category("XLReport Events")]
		public event XLReportEvents_AfterMasterMoveNextEventHandler AfterMasterMoveNext;

		/// <summary>
		/// Called from the engine with its own datasource objects. They are mapped back to this
		/// component's datasources by name, so every datasource name must match an Alias in
		/// Datasources.
		/// </summary>
		internal void OnAfterMasterMoveNext(axlr.XLRDatasource master, axlr.XLRDatasource detail, ref object param)
		{
			if (AfterMasterMoveNext != null)
			{
				MasterDetailEventArgs sources =
					new MasterDetailEventArgs(
					this.xlDatasources[master.Name],
					this.xlDatasources[detail.Name]);

				// The handler and the range checks run only when the master's table has no child
				// relations; otherwise the event is not raised at all. The cast assumes the
				// master's currency list is a DataView.
				if ((sources.MasterCurrencyManager.List as DataView).Table.ChildRelations.Count==0)
				{
					// When the master position equals the stored bookmark, the master is rewound
					// to row 0, its empty range is checked, and the bookmark is reset to -1, which
					// no position can match.
					if (xlDatasources[master.Name].MasterTimeBookmark == sources.MasterCurrencyManager.Position)
					{
						sources.MasterCurrencyManager.Position = 0;

						xlDatasources[master.Name].CheckEmptyRange();
						xlDatasources[master.Name].MasterTimeBookmark = -1;
					}
					
					AfterMasterMoveNext(this, sources);

					// The detail's empty range is checked after the user handler, so a handler
					// that changes the detail's data is taken into account.
					xlDatasources[detail.Name].CheckEmptyRange();
				}
			}
		}

		#endregion

		#region properties XLReport

		/// <summary>
		/// A collection with data sources.
		/// </summary>
		/// <remarks>
		///		<para>
		///			You can bind every detail sheet to its master sheet.
		///		</para>
		/// </remarks>
		[EditorAttribute(typeof(XLRDatasourceCollectionEditor), typeof(UITypeEditor))]
		[Description("Datasources")]
		[Category("Data")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public XLRDatasourceCollection Datasources
		{
			get{return xlDatasources;}
		}

		/// <summary>
		/// A collection of user defined parameters. A parameter can be attached in a cell.
		/// </summary>
		[Description("Parameters")]
		[Category("Data")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[EditorAttribute(typeof(XLRParameterCollectionEditor), typeof(UITypeEditor))]
		public XLRParameterCollection Parameters
		{
			get{return xlParameters;}
		}

		/// <summary>
		/// The filename (including full path) of an Excel template file.
		/// </summary>
		[EditorAttribute("System.Windows.Forms.Design.FileNameEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[Description("Template")]
		[Category("Template")]
		[Browsable(true)]
		public string Template
		{
			get{return template;}
			set{template = value;}
		}

		/// <summary>
		/// Version XLReport.NET. 
		/// When using this property you don't have to create an Excel template. 
		/// Instead, XLReport will create the report for you in a memory from the control settings 
		/// and report of a new workbook (a template) to a workbook defined by this property. 
		/// </summary>
		/// <remarks> 
		///		<para>
		///		    When Workbook is a filename (including full path) of an Excel workbook file, 
		///		    XLReport (in memory) copies an Excel template to a workbook defined by the Workbook property 
		///		    (new another charge file is not created).
		///		</para>
		///	</remarks>
		[EditorAttribute("System.Windows.Forms.Design.FileNameEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[Description("Workbook")]
		[Category("Template")]
		[DefaultValue("")]
		[Browsable(true)]
		public string Workbook
		{
			get{return workbook;}
			set{workbook = value;}
		}

		/// <summary>
		/// The name of the template sheet to load.
		/// </summary>
		/// <remarks>
		///		<para>
		///			When this property is not specified, XLReport loads the sheet closest 
		///			to the data source range you specified in the first cell of the first row 
		///			(before the top left-hand corner of the data source range).
		///		</para>
		///	</remarks>
		[Description("ActiveSheet")]
		[Category("Excel")]
		[DefaultValue("")]
		[Browsable(true)]
		public string ActiveSheet
		{
			get{return activeSheet;}
			set{activeSheet = value;}
		}

		/// <summary>
		/// Data export mode.
		/// </summary>
		/// <remarks>
		///		<para>
		///			Don't use the redefine a value of this property.
		///		</para>
		///	</remarks>
		[Description("DataExportMode")]
		[Category("Excel")]
		[DefaultValue(DataExportModeConstants.xlrExportDDE)]
		[Browsable(true)]
		public DataExportModeConstants DataExportMode
		{
			get{return dataExportMode;}
			set{dataExportMode = value;}
		}

		/// <summary>
		/// Specifies the version of Excel is launched by XL Report.
		/// </summary>
		/// <remarks>
		///		<para>
		///			If the value of ExcelInstanceConstants.xlrRunningOrNew property is specified, and there is already an Excel instance 
		///			started by XL Report, XL Report will simply obtain a reference to the latest instance, 
		///			and it won't launch a new one.
		///		</para>
		/// </remarks>
		[Description("ExcelInstance")]
		[Category("Excel")]
		[DefaultValue(ExcelInstanceConstants.xlrRunningOrNew)]
		[Browsable(true)]
		public ExcelInstanceConstants ExcelInstance
		{
			get{return excelInstance;}
			set{excelInstance = value;}
		}

		/// <summary>
		/// Executes after report creation.
		/// </summary>
		[Description("MacroAfter")]
		[Category("Excel")]
		[DefaultValue("")]
		[Browsable(true)]
		public string MacroAfter
		{
			get{return macroAfter;}
			set{macroAfter = value;}
		}

		/// <summary>
		/// Executes before report creation.
		/// </summary>
		[Description("MacroBefore")]
		[Category("Excel")]
		[DefaultValue("")]
		[Browsable(true)]
		public string MacroBefore
		{
			get{return macroBefore;}
			set{macroBefore = value;}
		}

		/// <summary>
		/// The data source to link the report sheets with.
		/// </summary>
		[Description("MultisheetSource")]
		[Category("Excel")]
		[DefaultValue(null)]
		[TypeConverter(typeof(XLRMultisheetSourceNameConverter))]
		[Browsable(true)]
		public object MultisheetSource
		{
			get
			{
				return multisheetSource;
			}
			set
			{
				// At design time any value is accepted, because the property grid may hand over a
				// name through XLRMultisheetSourceNameConverter. At run time only an XLRDatasource
				// or null is stored; any other value leaves the old value in place and shows an
				// error box.
				if (this.DesignMode)
					multisheetSource = value;
				else
				{
					if (value is XLRDatasource || value==null)
						multisheetSource = value;
					else
						MessageBox.Show("Incorrect data type. Only XLRDatasource.","XL Report.NET",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// The field name to link the report sheets with.
		/// </summary>
		[Description("MultisheetColumnName")]
		[Category("Excel")]
		[DefaultValue("")]
		[Browsable(true)]
		public string MultisheetColumnName
		{
			get{return multisheetColumnName;}
			set{multisheetColumnName = value;}
		}

		/// <summary>
		/// When this property is set to true, XLReport assumes it is the application host 
		/// calling it, and does not quit after the report has been generated.
		/// </summary>
		[Description("IsExcelHost")]
		[Category("Excel")]
		[DefaultValue(false)]
		[Browsable(true)]
		public bool IsExcelHost
		{
			get{return isexcelHost;}
			set{isexcelHost = value;}
		}

		/// <summary>
		/// Specifies whether to regenerate the report file on report error.
		/// </summary>
		[Description("Debug")]
		[Category("Excel")]
		[DefaultValue(false)]
		[Browsable(true)]
		public bool Debug
		{
			get{return debug;}
			set{debug = value;}
		}

		/// <summary>
		/// Specifies whether to display Excel alerts while there is no user interaction.
		/// </summary>
		[Description("DisplayAlerts")]
		[Category("Excel")]
		[DefaultValue(true)]
		[Browsable(true)]
		public bool DisplayAlerts
		{
			get{return displayAlerts;}
			set{displayAlerts = value;}
		}

		/// <summary>
		/// The filename (including full path) to save the report workbook as.
		/// </summary>
		[Description("ReportBookName")]
		[Category("Excel")]
		[DefaultValue("")]
		[Browsable(true)]
		public string ReportBookName
		{
			get{return reportBookName;}
			set{reportBookName = value;}
		}

		/// <summary>
		/// Specifies whether XLReport should save the values being copied to the clipboard.
		/// </summary>
		[Description("SaveClipboard")]
		[Category("Excel")]
		[DefaultValue(false)]
		[Browsable(true)]
		public bool SaveClipboard
		{
			get{return saveClipboard;}
			set{saveClipboard = value;}
		}

		#endregion

		#region properties XLReport.NET

		/// <summary>
		/// Specifies whether XLReport should automatically fill the data source range when saving changes.
		/// </summary>
		[Description("AutoFill")]
		[Category("Data")]
		[DefaultValue(true)]
		[Browsable(true)]
		public bool AutoFill
		{
			get{return autoFill;}
			set{autoFill = value;}
		}
		
		/// <summary>
		/// A reference to the BindingContext object for the control. 
		/// The BindingContext object is required by XL Report when data source is specified as a DataSet or a table name or a view name of a DataSet.
		/// </summary>
		/// <remarks>
		///		<para>
		///			If BindingContext have been not defined when Report/Report2 methods are called, in place of it 
		///			XLReport.NET uses BindingContext object defined for its form. Or if the form had have been not defined any
		///			XLReport.NET creates a temporary BindingContext.
		///		</para>
		///	</remarks>
		[Browsable(false)]
		public BindingContext BindingContext
		{
			get{return bindingContext;}
			set{bindingContext = value;}
		}

		#endregion

		#region ISerializable

		/// <summary>
		/// See .NET Framework.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{		
			// Excel settings

			info.AddValue("Template", template);
			info.AddValue("ActiveSheet", activeSheet);
			// Enums are saved as their int: Mono's SoapFormatter reads an enum of an ISerializable back as 0.
			info.AddValue("DataExportMode", (int)dataExportMode);
			info.AddValue("Debug", debug);
			info.AddValue("DisplayAlerts", displayAlerts);
			info.AddValue("ExcelInstance", (int)excelInstance);
			info.AddValue("MacroAfter", macroAfter);
			info.AddValue("MacroBefore", macroBefore);
			info.AddValue("MultisheetColumnName", multisheetColumnName);
			info.AddValue("ReportBookName", reportBookName);
			info.AddValue("SaveClipboard", saveClipboard);
			info.AddValue("IsexcelHost", isexcelHost);

			// XLReport.NET settings

			info.AddValue("RootTemplates", rootTemplates);
			info.AddValue("Workbook", workbook);
			info.AddValue("AutoFill", autoFill);

			// datasources

			if (multisheetSource is XLRDatasource)
				info.AddValue("MultisheetSource", (multisheetSource as XLRDatasource).Alias);
			else
				info.AddValue("MultisheetSource", "");

			info.AddValue("CountDatasources", xlDatasources.Count);

			for (int i=0; i<xlDatasources.Count; i++)
				GetObjectDatasource(info, context, i);

			// parameters

			info.AddValue("CountParameters", xlParameters.Count);
			
			for (int i=0; i<xlParameters.Count; i++)
			{
				info.AddValue("ParameterName" + i.ToString(), xlParameters[i].ParameterName);
				info.AddValue("ParameterType" + i.ToString(), (int)xlParameters[i].Type);
				// Saved as an object. The deserializing constructor reads it back with a getter
				// chosen by the type, so Value must be convertible to that type.
				object value = xlParameters[i].Value;
				// Mono's SoapFormatter cannot read a DateTime or a Decimal of an ISerializable back: they are saved as Ticks and as text.
				if (value is DateTime) value = ((DateTime)value).Ticks;
				else if (value is decimal) value = ((decimal)value).ToString(CultureInfo.InvariantCulture);
				info.AddValue("ParameterValue" + i.ToString(), value);
			}
		}

		/// <summary>
		/// Writes one datasource under keys suffixed with its index. Live data objects are never
		/// stored: a DataSet keeps only its name, and a DataTable keeps its table name plus its
		/// owning DataSet's name when there is one. Any other source type yields an empty table.
		/// </summary>
		private void GetObjectDatasource(SerializationInfo info, StreamingContext context, int index)
		{
			XLRDatasource ds = xlDatasources[index];

			info.AddValue("Range" + index.ToString(), ds.Range);
			info.AddValue("Alias" + index.ToString(), ds.Alias);
			
			info.AddValue("MacroBefore" + index.ToString(), ds.MacroBefore);
			info.AddValue("MacroAfter" + index.ToString(), ds.MacroAfter);
			
			info.AddValue("Enabled" + index.ToString(), ds.Enabled);

			info.AddValue("DataMember" + index.ToString(), ds.DataMember);
			Hashtable infoDataSource = new Hashtable();
			if (ds.DataSource is DataSet)
			{
				infoDataSource.Add("Type", typeof(DataSet));
				infoDataSource.Add("DataSetName", (ds.DataSource as DataSet).DataSetName);
			}
			else if (ds.DataSource is DataTable)
			{
				infoDataSource.Add("Type", typeof(DataTable));
				infoDataSource.Add("TableName", (ds.DataSource as DataTable).TableName);
				if ((ds.DataSource as DataTable).DataSet != null)
					infoDataSource.Add("DataSetName", (ds.DataSource as DataTable).DataSet.DataSetName);
			}
			info.AddValue("DataSource" + index.ToString(), infoDataSource, typeof(Hashtable));

			// Only the master's alias is stored; the deserializing constructor turns it back into
			// a reference after loading all datasources.
			if (ds.MasterSource is XLRDatasource)
				info.AddValue("MasterSource" + index.ToString(), (ds.MasterSource as XLRDatasource).Alias);
			else
				info.AddValue("MasterSource" + index.ToString(), "");

			Hashtable infoAdapter = new Hashtable();
			// Only DbDataAdapter subclasses are described. For other adapters, an empty table is
			// saved.
			if (ds.DataAdapter is DbDataAdapter)
			{
				DbDataAdapter dbAdapter = ds.DataAdapter as DbDataAdapter;

				infoAdapter.Add("AcceptChangesDuringFill", dbAdapter.AcceptChangesDuringFill);
				infoAdapter.Add("MissingMappingAction", dbAdapter.MissingMappingAction);
				infoAdapter.Add("MissingSchemaAction", dbAdapter.MissingSchemaAction);
				infoAdapter.Add("ContinueUpdateOnError", dbAdapter.ContinueUpdateOnError);
			
				Hashtable mapping = new Hashtable();

				// dataset table mappings

				for (int j=0; j<dbAdapter.TableMappings.Count; j++)
				{
					Hashtable tablemap = new Hashtable();
					DataTableMapping tmap = dbAdapter.TableMappings[j];
					tablemap.Add("DataSetTable", tmap.DataSetTable);
					tablemap.Add("SourceTable", tmap.SourceTable);

					// column mappings

					Hashtable colmap = new Hashtable();
					for (int k=0; k<tmap.ColumnMappings.Count; k++)
					{
						Hashtable fieldmap = new Hashtable();
						DataColumnMapping cmap = tmap.ColumnMappings[k];
						fieldmap.Add("DataSetColumn", cmap.DataSetColumn);
						fieldmap.Add("SourceColumn", cmap.SourceColumn);
						colmap.Add("ColumnMapping"+k.ToString(), fieldmap);
					}
					tablemap.Add("ColumnMappings", colmap);

					// add table map
					mapping.Add("TableMapping"+j.ToString(), tablemap);
				}

				infoAdapter.Add("TableMappings", mapping);

				// commands

				infoAdapter.Add("SelectCommand", GetObjectCommand((ds.DataAdapter as IDbDataAdapter).SelectCommand));
				infoAdapter.Add("DeleteCommand", GetObjectCommand((ds.DataAdapter as IDbDataAdapter).DeleteCommand));
				infoAdapter.Add("UpdateCommand", GetObjectCommand((ds.DataAdapter as IDbDataAdapter).UpdateCommand));
				infoAdapter.Add("InsertCommand", GetObjectCommand((ds.DataAdapter as IDbDataAdapter).InsertCommand));
			}
			info.AddValue("Adapter" + index.ToString(), infoAdapter, typeof(Hashtable));
		}

		/// <summary>
		/// Describes a command as plain values. A null command gives an empty table, and a command
		/// without a connection saves "" as its connection string. The connection string is saved
		/// as stored on the connection.
		/// </summary>
		private Hashtable GetObjectCommand(IDbCommand cmd)
		{
			Hashtable command = new Hashtable();
			if (cmd!=null)
			{
				// connection string

				if (cmd.Connection!=null)
					command.Add("ConnectionString", cmd.Connection.ConnectionString);
				else
					command.Add("ConnectionString", "");
				
				command.Add("UpdatedRowSource", cmd.UpdatedRowSource);
				command.Add("CommandText", cmd.CommandText);
				command.Add("CommandType", cmd.CommandType);
				command.Add("CommandTimeout", cmd.CommandTimeout);
			
				Hashtable param = new Hashtable();
				for (int k=0; k<cmd.Parameters.Count; k++)
				{
					Hashtable fields = new Hashtable();
					// Assumes every parameter implements IDbDataParameter; any other parameter
					// fails when Precision is read.
					IDbDataParameter parameter = cmd.Parameters[k] as IDbDataParameter;
					fields.Add("Precision", parameter.Precision);
					fields.Add("Scale", parameter.Scale);
					fields.Add("Size", parameter.Size);
					
					fields.Add("Direction", parameter.Direction);
					fields.Add("DbType", parameter.DbType);
					fields.Add("SourceColumn", parameter.SourceColumn);
					fields.Add("SourceVersion", parameter.SourceVersion);
					fields.Add("Value", parameter.Value);
					fields.Add("ParameterName", parameter.ParameterName);

					param.Add("Parameter"+k.ToString(), fields);
				}

				command.Add("Parameters", param);
			}
			return command;
		}
		#endregion

		#region Dispose

		/// <summary>
		/// See .NET Framework.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				// Both collections are emptied only on explicit disposal, not when called from a
				// finalizer.
				xlDatasources.Clear();
				xlParameters.Clear();
			}		

			base.Dispose( disposing );
		}

		#endregion

		#region methods

		/// <summary>
		/// Starts Microsoft Excel with the workbook template.
		/// </summary>
		public void Edit()
		{
			// An empty template is still passed on to the engine for editing; only a non-empty
			// name is checked. Relative names are prefixed with RootTemplates; for example
			// RootTemplates "C:\\T" and Template "a.xlt" give "C:\\T\\a.xlt".
			string tfilename = template.Trim();
			if (tfilename!="")
			{
				if (rootTemplates.Trim()!="")
					tfilename = rootTemplates.Trim() + "\\" + tfilename;

				if (!(System.IO.File.Exists(tfilename)))
				{
					MessageBox.Show("'" + System.IO.Path.GetFullPath(tfilename) + "' - file not found.",
							"XL Report.NET",
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
					return;
				}
			}
			
			if (this.DesignMode)
				Cursor.Current = Cursors.WaitCursor;

			try
			{	
				axlr.XLReportClass report = new axlr.XLReportClass();
				report.Template = tfilename;
				// Only the two known instance modes are copied; any other value leaves the
				// engine's default.
				switch (excelInstance)
				{
					case ExcelInstanceConstants.xlrNewInstance:
						report.ExcelInstance = axlr.ExcelInstanceConstants.xlrNewInstance;
						break;
					case ExcelInstanceConstants.xlrRunningOrNew:
						report.ExcelInstance = axlr.ExcelInstanceConstants.xlrRunningOrNew;
						break;
				}
				report.Edit();
			}
			catch (Exception e)
			{
				if (this.DesignMode)
					Cursor.Current = Cursors.Default;

				MessageBox.Show(e.Message,
							"XL Report.NET",
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
				return;
			}

			if (this.DesignMode)
				Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Clones are cleared and disposed after each run, whether it succeeded or failed, so one
		/// run's copies never leak into the next.
		/// </summary>
		private void ClearClones()
		{
			foreach (Object clone in arrayClones)
				if (clone is DataSet)
				{
					(clone as DataSet).Clear();
					(clone as DataSet).Dispose();
				}
				else if (clone is DataTable)
				{
					(clone as DataTable).Clear();
					(clone as DataTable).Dispose();
				}
			arrayClones.Clear();
			clonedSources.Clear();
		}

		/// <summary>
		/// Executes the reporting process.
		/// </summary>
		/// <remarks>
		///		<para>
		///			Don't used if Datasources collection is empty.
		///		</para>
		///	</remarks>
		public void Report()
		{
			if (this.DesignMode)
				Cursor.Current = Cursors.WaitCursor;

			// Reporting needs at least one datasource and a template that exists. Each failure
			// shows a message box and returns, and the wait cursor is restored first in design
			// mode.
			if (xlDatasources.Count==0)
			{
				if (this.DesignMode)
					Cursor.Current = Cursors.Default;

				MessageBox.Show("The Datasources collection is empty.",
					"XL Report.NET",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}

			string tfilename = template.Trim();
			if (tfilename!="")
			{
				if (rootTemplates.Trim()!="")
					tfilename = rootTemplates.Trim() + "\\" + tfilename;

				if (!(System.IO.File.Exists(tfilename)))
				{
					if (this.DesignMode)
						Cursor.Current = Cursors.Default;

					MessageBox.Show("'" + System.IO.Path.GetFullPath(tfilename) + "' - file not found.",
					"XL Report.NET",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
					return;
				}
			}
			else
			{
				if (this.DesignMode)
					Cursor.Current = Cursors.Default;

				MessageBox.Show("The Template property is empty.",
					"XL Report.NET",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return;
			}

			try
			{
				// clones

				ArrayList clones = new ArrayList();

				// CreateXLReportObject fills clones with the objects handed to the engine. Their
				// order is kept when copying to the array.
				object com = this.CreateXLReportObject(ref clones);
				
				if (com is axlr.XLReportClass)
				{
					axlr.XLReportClass report = com as axlr.XLReportClass;

					report.Template = tfilename;

					// With Workbook set, the report goes into that existing file, which must
					// exist; otherwise a new report is made from the template.
					if (workbook.Trim()!="")
					{
						string fname = workbook.Trim();
						if (!System.IO.File.Exists(fname))
						{
							if (this.DesignMode)
								Cursor.Current = Cursors.Default;

							MessageBox.Show("'" + System.IO.Path.GetFullPath(fname) + "' - file not found.",
								"XL Report.NET",
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
							ClearClones();
							return;
						}

						object[] param = new object[clones.Count];
						clones.CopyTo(param);

						report.ReportTo(fname, param);
					}
					else
					{
						object[] param = new object[clones.Count];
						clones.CopyTo(param);
						
						report.Report(param);
					}
				}
			}
			catch (Exception e)
			{
				if (this.DesignMode)
					Cursor.Current = Cursors.Default;
	
				MessageBox.Show(e.Message,
							"XL Report.NET",
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);

				ClearClones();
				return;
			}

			// Reached on success and also when the engine object was not created; in both cases
			// the clones are cleared.
			ClearClones();

			if (this.DesignMode)
				Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Executes the reporting process.
		/// </summary>
		/// <remarks>
		///		<para>
		///			Don't used if Datasources collection is empty.
		///		</para>
		///	</remarks>
		/// <param name="wbook">An open Excel workbook that will be used as the report template or the filename of the workbook.</param>
		/// <param name="excelApp">An Excel instance to work with (Excel.Application).</param>
		public void Report2(object wbook, object excelApp)
		{
			// Unlike Report, this method never changes the cursor.
			if (xlDatasources.Count==0)
			{
				MessageBox.Show("The Datasources collection is empty.",
					"XL Report.NET",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}

			string tfilename = template.Trim();
			if (tfilename!="")
			{
				if (rootTemplates.Trim()!="")
					tfilename = rootTemplates.Trim() + "\\" + tfilename;

				if (!(System.IO.File.Exists(tfilename)))
				{
					MessageBox.Show("'" + System.IO.Path.GetFullPath(tfilename) + "' - file not found.",
					"XL Report.NET",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
					return;
				}
			}
			else
			{
				MessageBox.Show("The Template property is empty.",
					"XL Report.NET",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return;
			}

			try
			{
				// clones

				ArrayList clones = new ArrayList();

				object com = this.CreateXLReportObject(ref clones);

				if (com is axlr.XLReportClass)
				{
					axlr.XLReportClass report = com as axlr.XLReportClass;

					report.Template = tfilename;

					// A string workbook is taken as a file name and must exist. An empty or blank
					// name makes no report at all. Any other object is passed to the engine as an
					// open workbook.
					if (wbook is string)
					{
						string fname = (wbook as string).Trim();
						
						if (fname!="")
						{
							if (!System.IO.File.Exists(fname))
							{
								MessageBox.Show("'" + System.IO.Path.GetFullPath(fname) + "' - file not found.",
									"XL Report.NET",
									MessageBoxButtons.OK,
									MessageBoxIcon.Error);
								ClearClones();
								return;
							}

							object[] param = new object[clones.Count];
							clones.CopyTo(param);
							
							report.Report2(fname, param, excelApp);
						}
					}
					else
					{
						object[] param = new object[clones.Count];
						clones.CopyTo(param);

						report.Report2(wbook, param, excelApp);
					}

				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message,
					"XL Report.NET",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);

				ClearClones();
				return;
			}

			ClearClones();
		}

		#endregion

		/// <summary>
		/// Represents the method that handles the AfterMasterMoveNext event.
		/// </summary>
		public delegate void XLReportEvents_AfterMasterMoveNextEventHandler(XLReport Sender, MasterDetailEventArgs sources);
	}
}

/*
 * A user control that restores a SOAP-serialized DataSet and XLReport from files in the folder of
 * FormMain.Database, binds the customers table to the combo box and their orders to the grid, and
 * rebuilds the report's adapters and data sources from the hashtables they were stored as. The
 * Deserialize button must be used first: it fills dataSet, xlReport and oleDbConnection, and only
 * then enables the Template, Report and Refresh buttons, whose handlers use those fields.
 * GetObjectCommand turns each stored command table into an OleDbCommand that shares the one
 * connection.
 */
using System;
using System.Drawing;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using System.Data.OleDb;

namespace PelnoNia.Reports.Demo
{
	/// <summary>
	/// Summary description for SerializeData.
	/// </summary>
	public class SerializeData : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panel1;
		protected System.Windows.Forms.Button reportButton;
		private System.Windows.Forms.Button templateButton;
		private System.Windows.Forms.ComboBox customerComboBox;
		private System.Windows.Forms.DataGrid ordersDataGrid;
		private System.Windows.Forms.Button refreshButton;
		private System.Windows.Forms.Button deserializeButton;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Null until deserializeButton_Click reads it from xlreport.xml; the template, report and
		/// refresh handlers use it unchecked, and their buttons stay disabled until then.
		/// </summary>
		private XLReport xlReport = null;
		/// <summary>
		/// Read from dataset.xml; refreshButton_Click clears and refills this same object, so the
		/// combo box and grid bindings keep pointing at it.
		/// </summary>
		private DataSet dataSet = null;
		/// <summary>
		/// Created anew on each deserialize and shared by every command GetObjectCommand builds.
		/// </summary>
		private OleDbConnection oleDbConnection = null;

		public SerializeData()
		{
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.deserializeButton = new System.Windows.Forms.Button();
			this.customerComboBox = new System.Windows.Forms.ComboBox();
			this.reportButton = new System.Windows.Forms.Button();
			this.templateButton = new System.Windows.Forms.Button();
			this.ordersDataGrid = new System.Windows.Forms.DataGrid();
			this.refreshButton = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.refreshButton,
																				 this.deserializeButton,
																				 this.customerComboBox,
																				 this.reportButton,
																				 this.templateButton});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(672, 40);
			this.panel1.TabIndex = 6;
			// 
			// deserializeButton
			// 
			this.deserializeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.deserializeButton.Location = new System.Drawing.Point(489, 8);
			this.deserializeButton.Name = "deserializeButton";
			this.deserializeButton.TabIndex = 9;
			this.deserializeButton.Text = "Deserialize";
			this.deserializeButton.Click += new System.EventHandler(this.deserializeButton_Click);
			// 
			// customerComboBox
			// 
			this.customerComboBox.BackColor = System.Drawing.SystemColors.Window;
			this.customerComboBox.DisplayMember = "Customers.Company";
			this.customerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.customerComboBox.Location = new System.Drawing.Point(16, 9);
			this.customerComboBox.Name = "customerComboBox";
			this.customerComboBox.Size = new System.Drawing.Size(264, 21);
			this.customerComboBox.TabIndex = 8;
			this.customerComboBox.ValueMember = "Customers.CustNo";
			// 
			// reportButton
			// 
			this.reportButton.Enabled = false;
			this.reportButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.reportButton.Location = new System.Drawing.Point(384, 8);
			this.reportButton.Name = "reportButton";
			this.reportButton.TabIndex = 6;
			this.reportButton.Text = "Report";
			this.reportButton.Click += new System.EventHandler(this.reportButton_Click);
			// 
			// templateButton
			// 
			this.templateButton.Enabled = false;
			this.templateButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.templateButton.Location = new System.Drawing.Point(296, 8);
			this.templateButton.Name = "templateButton";
			this.templateButton.TabIndex = 5;
			this.templateButton.Text = "Template";
			this.templateButton.Click += new System.EventHandler(this.templateButton_Click);
			// 
			// ordersDataGrid
			// 
			this.ordersDataGrid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.ordersDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ordersDataGrid.CaptionBackColor = System.Drawing.SystemColors.Control;
			this.ordersDataGrid.CaptionForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.ordersDataGrid.CaptionText = "Data Grid";
			this.ordersDataGrid.DataMember = "Customers.ordersRelation";
			this.ordersDataGrid.FlatMode = true;
			this.ordersDataGrid.GridLineColor = System.Drawing.SystemColors.ControlDarkDark;
			this.ordersDataGrid.HeaderBackColor = System.Drawing.SystemColors.ActiveCaption;
			this.ordersDataGrid.HeaderForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ordersDataGrid.Location = new System.Drawing.Point(40, 56);
			this.ordersDataGrid.Name = "ordersDataGrid";
			this.ordersDataGrid.ReadOnly = true;
			this.ordersDataGrid.RowHeadersVisible = false;
			this.ordersDataGrid.Size = new System.Drawing.Size(248, 96);
			this.ordersDataGrid.TabIndex = 8;
			// 
			// refreshButton
			// 
			this.refreshButton.Enabled = false;
			this.refreshButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.refreshButton.Location = new System.Drawing.Point(576, 8);
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.TabIndex = 10;
			this.refreshButton.Text = "Refresh";
			this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
			// 
			// SerializeData
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ordersDataGrid,
																		  this.panel1});
			this.Name = "SerializeData";
			this.Size = new System.Drawing.Size(672, 184);
			this.Resize += new System.EventHandler(this.SerializeData_Resize);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ordersDataGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Opens the restored report for editing; the finally resets the cursor even if Edit
		/// throws.
		/// </summary>
		private void templateButton_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				this.xlReport.Edit();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Runs the restored report, with the same cursor handling as templateButton_Click.
		/// </summary>
		private void reportButton_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
                xlReport.Report();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void deserializeButton_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				// One formatter reads both files; each holds a single serialized root object.
				SoapFormatter formatter = new SoapFormatter(); 
				// A missing or unreadable file throws out of the handler before the buttons
				// change, so only the cursor is reset.
				using (FileStream stream = File.OpenRead(Path.GetDirectoryName(FormMain.Database) + @"\dataset.xml"))
					dataSet = (DataSet)formatter.Deserialize(stream); 

				if (dataSet != null)
				{
					// Setting the table itself as the source makes the member a plain column name,
					// replacing the designer's "Customers.Company".
					this.customerComboBox.DataSource = dataSet.Tables["Customers"];
					this.customerComboBox.DisplayMember = "Company";
					// The member first: Mono's grid binds at once and, unlike .NET's, keeps the
					// designer's "Customers.ordersRelation", which the table does not have.
					this.ordersDataGrid.DataMember = "ordersRelation";
					this.ordersDataGrid.DataSource = dataSet.Tables["Customers"];
				}
			
				using (FileStream stream = File.OpenRead(Path.GetDirectoryName(FormMain.Database) + @"\xlreport.xml"))
					xlReport = (XLReport)formatter.Deserialize(stream); 

				if (xlReport != null)
				{
					// The report gets this control's BindingContext, the one holding the combo box
					// and grid positions on the Customers table.
					xlReport.BindingContext = this.BindingContext;
					// Only the stored file name is kept and appended to FormMain.Templates, e.g. a
					// stored C:\old\orders.xls becomes FormMain.Templates + "orders.xls", so
					// Templates must end with a separator.
					xlReport.Template = FormMain.Templates + Path.GetFileName(xlReport.Template);
					this.oleDbConnection = new OleDbConnection();

					// Adapters and data sources stored as hashtables of property values are
					// rebuilt into live objects; any other stored value is left as it is.
					foreach(XLRDatasource datasource in xlReport.Datasources)
					{
						if (datasource.DataAdapter is Hashtable)
						{
							Hashtable hashTable = datasource.DataAdapter as Hashtable;
							OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter();
							// The new adapter is attached first; the properties set below still
							// reach it because it is the same object.
							datasource.DataAdapter = oleDbDataAdapter;

							IDictionaryEnumerator enumerator = hashTable.GetEnumerator();
							while(enumerator.MoveNext())
							{	
								// Unlisted keys are ignored; a stored value of another type makes
								// its cast throw.
								switch(enumerator.Key.ToString())
								{
									case "AcceptChangesDuringFill":
										oleDbDataAdapter.AcceptChangesDuringFill = (bool)enumerator.Value;
										break;
									case "MissingMappingAction":
										oleDbDataAdapter.MissingMappingAction = (MissingMappingAction)enumerator.Value;
										break;
									case "MissingSchemaAction":
										oleDbDataAdapter.MissingSchemaAction = (MissingSchemaAction)enumerator.Value;
										break;
									case "ContinueUpdateOnError":
										oleDbDataAdapter.ContinueUpdateOnError = (bool)enumerator.Value;
										break;
									// A hashtable of per-table hashtables; only its values are
									// read, its keys are not used.
									case "TableMappings":
									{
										Hashtable tableMappings = (Hashtable)enumerator.Value;
										IDictionaryEnumerator tableMappingsEnumerator = tableMappings.GetEnumerator();
										while(tableMappingsEnumerator.MoveNext())
										{
											DataTableMapping dataTableMapping = new DataTableMapping();
											Hashtable tableMapping = (Hashtable)tableMappingsEnumerator.Value;
											IDictionaryEnumerator tableMappingEnumerator = tableMapping.GetEnumerator();
											while(tableMappingEnumerator.MoveNext())
											{	
												switch(tableMappingEnumerator.Key.ToString())
												{
													case "DataSetTable":
														dataTableMapping.DataSetTable = Convert.ToString(tableMappingEnumerator.Value);
														break;
													case "SourceTable":
														dataTableMapping.SourceTable = Convert.ToString(tableMappingEnumerator.Value);
														break;
													// A single column mapping is built per table
													// mapping, from one hashtable holding DataSetColumn
													// and SourceColumn.
													case "ColumnMappings":
													{
														DataColumnMapping dataColumnMapping = new DataColumnMapping();
														Hashtable columnMapping = (Hashtable)tableMappingEnumerator.Value;
														IDictionaryEnumerator columnMappingEnumerator = columnMapping.GetEnumerator();
														while(columnMappingEnumerator.MoveNext())
														{	
															switch(columnMappingEnumerator.Key.ToString())
															{
																case "DataSetColumn":
																	dataColumnMapping.DataSetColumn = Convert.ToString(columnMappingEnumerator.Value);
																	break;
																case "SourceColumn":
																	dataColumnMapping.SourceColumn = Convert.ToString(columnMappingEnumerator.Value);
																	break;
															}
														}
														dataTableMapping.ColumnMappings.Add(dataColumnMapping);
														break;
													}
												}
											}
											oleDbDataAdapter.TableMappings.Add(dataTableMapping);
										}
										break;
									}
									case "SelectCommand":
										// Every rebuilt command gets its own OleDbCommand but all
										// share oleDbConnection.
										oleDbDataAdapter.SelectCommand = this.GetObjectCommand((Hashtable)enumerator.Value);
										break;
									case "DeleteCommand":
										oleDbDataAdapter.DeleteCommand = this.GetObjectCommand((Hashtable)enumerator.Value);
										break;
									case "UpdateCommand":
										oleDbDataAdapter.UpdateCommand = this.GetObjectCommand((Hashtable)enumerator.Value);
										break;
									case "InsertCommand":
										oleDbDataAdapter.InsertCommand = this.GetObjectCommand((Hashtable)enumerator.Value);
										break;
								}
							}
						}

						// A stored data source names its Type plus a DataSet and table name,
						// resolved against the dataSet just loaded.
						if (datasource.DataSource is Hashtable)
						{
							Hashtable hashTable = datasource.DataSource as Hashtable;
							IDictionaryEnumerator enumerator = hashTable.GetEnumerator();
							Type type = null;
							string tableName = "";
							string dataSetName = "";
							while(enumerator.MoveNext())
							{
								switch(enumerator.Key.ToString())
								{
									case "Type":
										type = (Type)enumerator.Value;
										break;
									case "DataSetName":
										dataSetName = (string)enumerator.Value;
										break;
									case "TableName":
										tableName = (string)enumerator.Value;
										break;
								}
							}

							// A DataSet type maps to the whole dataSet; a DataTable maps to
							// dataSet.Tables[tableName] only when the DataSet names match; any
							// other type leaves the hashtable in place.
							if (type == typeof(DataSet))
								datasource.DataSource = dataSet;
							else
							if ((type == typeof(DataTable)) && (dataSet.DataSetName == dataSetName))
								datasource.DataSource = dataSet.Tables[tableName];
						}
					}
				}

				// Reached only when nothing above threw: deserializing is allowed once, and the
				// buttons that need xlReport become usable.
				this.deserializeButton.Enabled = false;
				this.templateButton.Enabled = true;
				this.reportButton.Enabled = true;
				this.refreshButton.Enabled = true;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Builds an OleDbCommand from a stored hashtable; a null table yields an empty command
		/// with no connection.
		/// </summary>
		private OleDbCommand GetObjectCommand(Hashtable commandTable)
		{
			OleDbCommand oleDbCommand = new OleDbCommand();
			if (commandTable != null)
			{
				oleDbCommand.Connection = this.oleDbConnection;
				IDictionaryEnumerator enumerator = commandTable.GetEnumerator();
				while(enumerator.MoveNext())
				{	
					switch(enumerator.Key.ToString())
					{
						case "ConnectionString":
							// This sets the shared connection, so the last command read fixes the
							// connection string for all of them.
							this.oleDbConnection.ConnectionString = enumerator.Value.ToString();
							break;
						case "UpdatedRowSource":
							oleDbCommand.UpdatedRowSource = (UpdateRowSource)enumerator.Value;
							break;
						case "CommandText":
							oleDbCommand.CommandText = enumerator.Value.ToString();
							break;
						case "CommandType":
							oleDbCommand.CommandType = (CommandType)enumerator.Value;
							break;
						case "CommandTimeout":
							oleDbCommand.CommandTimeout = (int)enumerator.Value;
							break;
						case "Parameters":
						{
							Hashtable parameters = (Hashtable)enumerator.Value;
							IDictionaryEnumerator parametersEnumerator = parameters.GetEnumerator();
							while(parametersEnumerator.MoveNext())
							{
								OleDbParameter parameter = new OleDbParameter();
								// Each value is one parameter's property table; unlisted keys are
								// skipped and the parameter is added even if it has no name.
								Hashtable parameterTable = (Hashtable)parametersEnumerator.Value;
								IDictionaryEnumerator parameterEnumerator = parameterTable.GetEnumerator();
								while(parameterEnumerator.MoveNext())
								{	
									switch(parameterEnumerator.Key.ToString())
									{
										case "Precision":
											parameter.Precision = (byte)parameterEnumerator.Value;
											break;
										case "Scale":
											parameter.Scale = (byte)parameterEnumerator.Value;
											break;
										case "Size":
											parameter.Size = (int)parameterEnumerator.Value;
											break;
										case "Direction":
											parameter.Direction = (ParameterDirection)parameterEnumerator.Value;
											break;
										case "DbType":
											parameter.DbType = (DbType)parameterEnumerator.Value;
											break;
										case "SourceColumn":
											parameter.SourceColumn = (string)parameterEnumerator.Value;
											break;
										case "SourceVersion":
											parameter.SourceVersion = (DataRowVersion)parameterEnumerator.Value;
											break;
										case "Value":
											parameter.Value = parameterEnumerator.Value;
											break;
										case "ParameterName":
											parameter.ParameterName = (string)parameterEnumerator.Value;
											break;
									}
								}
								oleDbCommand.Parameters.Add(parameter);
							}
							break;
						}
					}
				}
			}
			return oleDbCommand;
		}

		/// <summary>
		/// Fits the grid below the panel with a small margin, e.g. a 672x184 control and a 40-high
		/// panel give a grid at top 41, 670 wide and 140 high.
		/// </summary>
		private void SerializeData_Resize(object sender, System.EventArgs e)
		{
			this.ordersDataGrid.Left = 1;
			this.ordersDataGrid.Top = this.panel1.Height + 1;
			this.ordersDataGrid.Width = this.Width - 2;
			this.ordersDataGrid.Height = this.Height - this.panel1.Height - 4;
		}

		/// <summary>
		/// Empties every table, then refills through the restored adapters, taking data source 0 as
		/// the customers adapter and 1 as the orders adapter; customers are filled first so order
		/// rows find their parent rows.
		/// </summary>
		private void refreshButton_Click(object sender, System.EventArgs e)
		{
			// Clear the DataSet.
			dataSet.Clear();

			// Refill the DataSet of customers.
			(this.xlReport.Datasources[0].DataAdapter as OleDbDataAdapter).Fill(dataSet, "Customers");

			// Refill the DataSet of orders.
			(this.xlReport.Datasources[1].DataAdapter as OleDbDataAdapter).Fill(dataSet, "Orders");
		}

	}
}

using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Microsoft.CSharp;

namespace PelnoNia.Reports.DesignerHost
{
	/// <summary>
	/// Does the forms designer's part for XLReport: a design surface holds a form with a report, its
	/// datasources, a parameter and a DataSet; the property grid shows the component picked in the
	/// list (so the Datasources and Parameters dialogs and the Value drop-downs open from it), the
	/// buttons above it are the verbs of that component's designer, and Code shows what XLReport's
	/// serializer writes into InitializeComponent.
	/// </summary>
	public partial class DesignerForm : System.Windows.Forms.Form
	{
		private DesignSurface surface;
		private IDesignerHost host;

		public DesignerForm()
		{
			InitializeComponent();

			surface = new DesignSurface();
			surface.BeginLoad(new HostLoader());
			host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));

			// Components the dialogs add or remove (new datasources, parameters) join the list too.
			IComponentChangeService changeService = (IComponentChangeService)surface.GetService(typeof(IComponentChangeService));
			changeService.ComponentAdded += new ComponentEventHandler(changeService_ComponentAddedOrRemoved);
			changeService.ComponentRemoved += new ComponentEventHandler(changeService_ComponentAddedOrRemoved);

			SiteReport();
			ListComponents();
			componentsListBox.SelectedItem = "xlReport";
		}

		/// <summary>
		/// Sites what a form with a report holds: a DataSet of customers and their orders, the report
		/// over it with the datasources Customers and Orders (Orders under Customers by MasterSource)
		/// and a parameter. The DataSet has no DataRelation and the parameter is an integer because
		/// Mono's CodeDom serializers cannot write a DataRelation, a DateTime or a decimal (the Code
		/// button then shows the error). The report's template is a blank placeholder file in the temp
		/// folder, so that the Edit Template and Report verbs find it.
		/// </summary>
		private void SiteReport()
		{
			DataSet dataSet = new DataSet("dataSet");
			DataTable customers = dataSet.Tables.Add("Customers");
			customers.Columns.Add("CustNo", typeof(int));
			customers.Columns.Add("Company", typeof(string));
			DataTable orders = dataSet.Tables.Add("Orders");
			orders.Columns.Add("OrderNo", typeof(int));
			orders.Columns.Add("CustNo", typeof(int));
			orders.Columns.Add("Amount", typeof(decimal));
			customers.Rows.Add(1221, "Kauai Dive Shoppe");
			customers.Rows.Add(1231, "Unisco");
			orders.Rows.Add(1023, 1221, 4674.00m);
			orders.Rows.Add(1076, 1221, 17781.00m);
			orders.Rows.Add(1123, 1231, 13945.00m);
			host.Container.Add(dataSet, "dataSet");

			string template = Path.Combine(Path.GetTempPath(), "DesignerHost.xls");
			File.WriteAllBytes(template, new byte[0]);

			XLReport report = (XLReport)host.CreateComponent(typeof(XLReport), "xlReport");
			report.Template = template;

			XLRDatasource customersDatasource = (XLRDatasource)host.CreateComponent(typeof(XLRDatasource), "customersDatasource");
			customersDatasource.Alias = "Customers";
			customersDatasource.Range = "CustomersRange";
			customersDatasource.DataSource = dataSet;
			customersDatasource.DataMember = "Customers";
			report.Datasources.Add(customersDatasource);

			XLRDatasource ordersDatasource = (XLRDatasource)host.CreateComponent(typeof(XLRDatasource), "ordersDatasource");
			ordersDatasource.Alias = "Orders";
			ordersDatasource.Range = "OrdersRange";
			ordersDatasource.DataSource = dataSet;
			ordersDatasource.DataMember = "Orders";
			ordersDatasource.MasterSource = customersDatasource;
			report.Datasources.Add(ordersDatasource);

			XLRParameter amountParameter = (XLRParameter)host.CreateComponent(typeof(XLRParameter), "amountParameter");
			amountParameter.ParameterName = "MinAmount";
			amountParameter.Type = ParamTypes.xlrInteger;
			amountParameter.Value = 1000L;
			report.Parameters.Add(amountParameter);
		}

		private void ListComponents()
		{
			componentsListBox.Items.Clear();
			foreach (IComponent component in host.Container.Components)
				componentsListBox.Items.Add(component.Site.Name);
		}

		private void changeService_ComponentAddedOrRemoved(object sender, ComponentEventArgs e)
		{
			ListComponents();
		}

		/// <summary>
		/// The grid shows the component picked in the list, and the verb buttons are its designer's
		/// verbs. The list selects by itself rather than through the surface's ISelectionService,
		/// which under Mono (the form's root designer) takes only controls.
		/// </summary>
		private void componentsListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			IComponent component = host.Container.Components[(string)componentsListBox.SelectedItem];
			propertyGrid.SelectedObject = component;

			verbsPanel.Controls.Clear();
			IDesigner designer = component != null ? host.GetDesigner(component) : null;
			if (designer != null && designer.Verbs != null)
				foreach (DesignerVerb verb in designer.Verbs)
				{
					Button button = new Button();
					button.AutoSize = true;
					button.Text = verb.Text;
					button.Tag = verb;
					button.Click += new EventHandler(verbButton_Click);
					verbsPanel.Controls.Add(button);
				}
		}

		private void verbButton_Click(object sender, EventArgs e)
		{
			((DesignerVerb)((Button)sender).Tag).Invoke();
		}

		/// <summary>
		/// Writes the report's part of InitializeComponent as the form's root serializer has it
		/// written: within a session of the surface's DesignerSerializationManager, with the form as
		/// "this" and the report as the component being written, by the serializer XLReport names
		/// (XLRCodeDomSerializer).
		/// </summary>
		private void codeButton_Click(object sender, EventArgs e)
		{
			IComponent report = host.Container.Components["xlReport"];
			DesignerSerializationManager manager = (DesignerSerializationManager)surface.GetService(typeof(IDesignerSerializationManager));
			StringWriter writer = new StringWriter();
			try
			{
				using (manager.CreateSession())
				{
					IDesignerSerializationManager session = manager;
					session.Context.Push(new RootContext(new CodeThisReferenceExpression(), host.RootComponent));
					session.Context.Push(new ExpressionContext(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "xlReport"), typeof(XLReport), host.RootComponent, report));

					CodeDomSerializer serializer = (CodeDomSerializer)manager.GetSerializer(typeof(XLReport), typeof(CodeDomSerializer));
					CSharpCodeProvider provider = new CSharpCodeProvider();
					foreach (CodeStatement statement in (CodeStatementCollection)serializer.Serialize(manager, report))
						provider.GenerateCodeFromStatement(statement, writer, new CodeGeneratorOptions());
				}
			}
			catch (Exception ex)
			{
				writer.WriteLine("The serializers failed: " + ex.Message);
			}
			codeTextBox.Text = writer.ToString();
			Console.Write(writer.ToString());
		}
	}
}

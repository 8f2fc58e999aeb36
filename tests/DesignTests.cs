/*
 * Hosts the XLReport component on a DesignSurface loaded with an empty Form by a CodeDom loader,
 * then exercises its design-time parts directly. These parts are the designer verbs, the CodeDom
 * serializer, the two collection editors' SetItems, and the XLRValueEditor drop-down with its
 * XLRCalculator. GridRow serves as both the type-descriptor context and the editor service,
 * driving a drop-down by clicking buttons by caption; Calculate does the same for a bare
 * calculator. ConsoleOf captures what the component writes, and MessageBoxCloser collects message
 * boxes. Each test instance gets its own temporary folder, removed in Dispose after the surface.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.CSharp;
using Xunit;

namespace PelnoNia.Reports.Tests
{
	/// <summary>
	/// The component's design-time parts as a forms designer uses them, on a DesignSurface: the
	/// designer's verbs, the serializer, what the collection dialogs keep, and the Value drop-down
	/// with its calculator.
	/// </summary>
	public class DesignTests : IDisposable
	{
		private readonly string folder;
		private readonly DesignSurface surface;
		private readonly IDesignerHost host;

		public DesignTests()
		{
			folder = Path.Combine(Path.GetTempPath(), "DesignTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			surface = new DesignSurface();
			surface.BeginLoad(new FormLoader());
			// The host is taken after BeginLoad, so CreateComponent adds components to the
			// container whose root is Form1.
			host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
		}

		public void Dispose()
		{
			surface.Dispose();
			Directory.Delete(folder, true);
		}

		#region helpers

		/// <summary>
		/// Loads a new, empty form onto the surface. Being a CodeDomDesignerLoader, it gives the
		/// surface a DesignerSerializationManager that knows the CodeDom serializers.
		/// </summary>
		private class FormLoader : CodeDomDesignerLoader
		{
			protected override CodeDomProvider CodeDomProvider
			{
				// A new C# provider is returned on each request; the loader offers no type
				// resolution service.
				get { return new CSharpCodeProvider(); }
			}

			protected override ITypeResolutionService TypeResolutionService
			{
				get { return null; }
			}

			protected override void PerformLoad(IDesignerSerializationManager manager)
			{
				// Loading creates Form1 instead of parsing source, which is why Parse returns null
				// and Write does nothing.
				LoaderHost.CreateComponent(typeof(Form), "Form1");
				SetBaseComponentClassName("Form1");
			}

			protected override CodeCompileUnit Parse()
			{
				return null;
			}

			protected override void Write(CodeCompileUnit unit)
			{
			}
		}

		/// <summary>
		/// A property grid's row for one instance and its drop-down: DropDownControl shows the
		/// editor's control on a form and clicks the buttons with the given captions, as the user
		/// would, and returns without closing unless the control calls CloseDropDown.
		/// </summary>
		private class GridRow : ITypeDescriptorContext, IWindowsFormsEditorService
		{
			private readonly object instance;
			/// <summary>
			/// The captions are clicked in the given order inside DropDownControl.
			/// </summary>
			private readonly string[] clicks;

			public GridRow(object instance, params string[] clicks)
			{
				this.instance = instance;
				this.clicks = clicks;
			}

			public Control Shown { get; private set; }
			public bool Closed { get; private set; }

			public IContainer Container { get { return null; } }
			public object Instance { get { return instance; } }
			/// <summary>
			/// The descriptor is always the instance's Value property, the one XLRValueEditor
			/// edits.
			/// </summary>
			public PropertyDescriptor PropertyDescriptor { get { return TypeDescriptor.GetProperties(instance)["Value"]; } }
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }

			public object GetService(Type serviceType)
			{
				// Only the editor service is offered; every other service request gets null.
				return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
			}

			public void DropDownControl(Control control)
			{
				Shown = control;
				using (Form form = new Form())
				{
					form.Controls.Add(control);
					form.Show();
					Click(control, clicks);
					// Removing the control before the form is disposed keeps it alive for the
					// editor, because disposing a form disposes its child controls.
					form.Controls.Remove(control);
				}
			}

			public void CloseDropDown()
			{
				// Only the call is recorded; Closed tells a test whether the control asked to
				// close.
				Closed = true;
			}

			public DialogResult ShowDialog(Form dialog)
			{
				// Modal dialogs are outside these tests, so any call fails the test with an
				// exception.
				throw new NotSupportedException();
			}
		}

		private static void Click(Control control, params string[] captions)
		{
			foreach (string caption in captions)
				control.Controls.OfType<Button>().Single(b => b.Text == caption).PerformClick();
		}

		/// <summary>
		/// A calculator of the given type, shown, after the user clicks the given keys.
		/// </summary>
		private static object Calculate(Type type, params string[] captions)
		{
			string display;
			return Calculate(type, out display, captions);
		}

		private static object Calculate(Type type, out string display, params string[] captions)
		{
			using (Form form = new Form())
			using (XLRCalculator calculator = new XLRCalculator(type))
			{
				form.Controls.Add(calculator);
				form.Show();
				Click(calculator, captions);
				// The display and Value are both read before the using block disposes the
				// calculator.
				display = calculator.Controls.OfType<TextBox>().Single().Text;
				return calculator.Value;
			}
		}

		/// <summary>
		/// What a collection dialog's OK does with the items it lists (SetItems is protected).
		/// </summary>
		private static object SetItems(CollectionEditor editor, object collection, params object[] items)
		{
			// SetItems is protected, so it is found by reflection among CollectionEditor's
			// non-public instance methods.
			MethodInfo setItems = typeof(CollectionEditor).GetMethod("SetItems", BindingFlags.Instance | BindingFlags.NonPublic);
			return setItems.Invoke(editor, new object[] { collection, items });
		}

		private static string ConsoleOf(Action action)
		{
			TextWriter old = Console.Out;
			StringWriter writer = new StringWriter();
			Console.SetOut(writer);
			try
			{
				action();
			}
			finally
			{
				// Console.Out is restored even when the action throws, and everything written is
				// returned.
				Console.SetOut(old);
			}
			return writer.ToString();
		}

		#endregion

		[Fact]
		public void VerbsEditTheTemplateMakeTheReportAndShowTheAboutBox()
		{
			string template = Path.Combine(folder, "Template.xls");
			// The template is created empty, just so the file exists for the Edit Template verb.
			File.WriteAllText(template, "");
			string book = Path.Combine(folder, "Report.txt");
			DataTable customers = new DataTable("Customers");
			customers.Columns.Add("Company", typeof(string));
			customers.Rows.Add("Acme");

			XLReport report = (XLReport)host.CreateComponent(typeof(XLReport), "xlReport");
			report.Template = template;
			report.ReportBookName = book;
			XLRDatasource source = report.Datasources.Add(new XLRDatasource());
			source.Alias = "Customers";
			source.DataSource = customers;

			DesignerVerbCollection verbs = host.GetDesigner(report).Verbs;
			// The verbs must be exactly these three in this order, since the indices 0 to 2 below
			// rely on it.
			Assert.Equal(new[] { "Edit Template", "Report", "About" }, verbs.Cast<DesignerVerb>().Select(v => v.Text));

			Assert.Contains("'" + template + "'", ConsoleOf(verbs[0].Invoke));
			Assert.Contains("report saved to " + book, ConsoleOf(verbs[1].Invoke));
			Assert.Contains("Acme", File.ReadAllText(book));
			using (MessageBoxCloser closer = new MessageBoxCloser("About XL Report.NET"))
			{
				verbs[2].Invoke();
				Assert.Equal(new[] { "About XL Report.NET" }, closer.Texts);
			}
		}

		[Fact]
		public void SerializerEndsTheComponentsCodeWithTheFormsBindingContext()
		{
			XLReport report = (XLReport)host.CreateComponent(typeof(XLReport), "xlReport");
			report.Template = "Orders.xls";

			// As the form's root serializer has it written: the form is "this" and the report the
			// component being written.
			DesignerSerializationManager manager = (DesignerSerializationManager)surface.GetService(typeof(IDesignerSerializationManager));
			StringWriter code = new StringWriter();
			// The manager's Context is only usable inside a session, so both pushes and Serialize
			// run within the CreateSession block.
			using (manager.CreateSession())
			{
				IDesignerSerializationManager session = manager;
				session.Context.Push(new RootContext(new CodeThisReferenceExpression(), host.RootComponent));
				session.Context.Push(new ExpressionContext(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "xlReport"), typeof(XLReport), host.RootComponent, report));

				CodeDomSerializer serializer = (CodeDomSerializer)manager.GetSerializer(typeof(XLReport), typeof(CodeDomSerializer));
				Assert.IsType<XLRCodeDomSerializer>(serializer);
				foreach (CodeStatement statement in (CodeStatementCollection)serializer.Serialize(manager, report))
					new CSharpCodeProvider().GenerateCodeFromStatement(statement, code, new CodeGeneratorOptions());
			}

			string[] lines = code.ToString().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			// The Template assignment must be followed last by binding to the form's own
			// BindingContext, and Single ensures BindingContext is written only once.
			Assert.Equal(new[] { "this.xlReport.Template = \"Orders.xls\";", "this.xlReport.BindingContext = this.BindingContext;" }, lines.Skip(lines.Length - 2));
			Assert.Single(lines, l => l.Contains("BindingContext"));
		}

		[Fact]
		public void CollectionDialogsAddOnlyNewItemsAndKeepTheCollectionsRefusals()
		{
			XLReport report = new XLReport();
			XLRDatasource customers = report.Datasources.Add(new XLRDatasource());
			customers.Alias = "Customers";
			XLRDatasource orders = new XLRDatasource();
			orders.Alias = "Orders";
			XLRDatasource otherCustomers = new XLRDatasource();
			otherCustomers.Alias = "Customers";
			XLRParameter title = report.Parameters.Add(new XLRParameter());
			title.ParameterName = "Title";
			XLRParameter date = new XLRParameter();
			date.ParameterName = "Date";
			XLRParameter otherTitle = new XLRParameter();
			otherTitle.ParameterName = "Title";

			CollectionEditor datasourcesDialog = new XLRDatasourceCollectionEditor(typeof(XLRDatasourceCollection));
			CollectionEditor parametersDialog = new XLRParameterCollectionEditor(typeof(XLRParameterCollection));
			using (MessageBoxCloser closer = new MessageBoxCloser())
			{
				// The collection itself is returned, and the duplicate alias and name are refused
				// with one box each. The later calls list only items already present. Because
				// exactly two texts arrive, these items are neither added again nor reported as
				// duplicates.
				Assert.Same(report.Datasources, SetItems(datasourcesDialog, report.Datasources, customers, orders, otherCustomers));
				Assert.Same(report.Parameters, SetItems(parametersDialog, report.Parameters, title, date, otherTitle));
				// Items the dialog no longer lists stay in the collection.
				SetItems(datasourcesDialog, report.Datasources, orders);
				SetItems(parametersDialog, report.Parameters, date);
				Assert.Equal(new[] { "The datasource with such alias already exists.", "The parameter with such name already exists." }, closer.Texts);
			}
			// The originals stay first, each new item follows, and the refused duplicates are
			// absent.
			Assert.Equal(new[] { customers, orders }, report.Datasources.Cast<XLRDatasource>());
			Assert.Equal(new[] { title, date }, report.Parameters.Cast<XLRParameter>());
		}

		[Fact]
		public void ValueDropDownTakesTheCalculatorsValueOnlyAfterOK()
		{
			XLRParameter parameter = new XLRParameter();
			parameter.Type = ParamTypes.xlrInteger;
			XLRValueEditor editor = new XLRValueEditor();
			Assert.Equal(UITypeEditorEditStyle.DropDown, editor.GetEditStyle(null));

			GridRow row = new GridRow(parameter, "7", "OK");
			// For xlrInteger, clicking 7 and OK replaces 5L with 7L, and OK is what calls
			// CloseDropDown.
			Assert.Equal(7L, editor.EditValue(row, row, 5L));
			Assert.IsType<XLRCalculator>(row.Shown);
			Assert.True(row.Closed);

			// Dismissed without OK, the drop-down leaves the value as it was.
			row = new GridRow(parameter, "7");
			// Without OK, the incoming value comes back unchanged.
			Assert.Equal(5L, editor.EditValue(row, row, 5L));
			Assert.False(row.Closed);
		}

		[Fact]
		public void CalculatorParsesItsDisplayByItsTypeAndLeavesOtherTypesAlone()
		{
			// The display's decimal separator is the comma, whatever the current culture.
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			XLRParameter parameter = new XLRParameter();
			parameter.Type = ParamTypes.xlrDouble;
			try
			{
				// Both cultures use a dot as decimal separator, yet the display is typed and shown
				// with a comma.
				foreach (CultureInfo current in new[] { CultureInfo.InvariantCulture, new CultureInfo("en-US") })
				{
					Thread.CurrentThread.CurrentCulture = current;
					// For long, the fraction is dropped rather than rounded: 12,7 gives 12. In
					// contrast, 0,4 gives null rather than 0.
					Assert.Equal(12L, Calculate(typeof(long), "1", "2", ",", "7", "OK"));
					Assert.Null(Calculate(typeof(long), "0", ",", "4", "OK"));
					GridRow row = new GridRow(parameter, "2", ",", "5", "OK");
					Assert.Equal(2.5, new XLRValueEditor().EditValue(row, row, null));
					// The sign key negates the display before OK, so 2,25 becomes -2.25m.
					Assert.Equal(-2.25m, Calculate(typeof(decimal), "2", ",", "2", "5", "+/-", "OK"));
					Assert.Null(Calculate(typeof(string), "4", "OK"));
					string display;
					// With no OK, 2,5 + 1 = only updates the display to 3,5.
					Calculate(typeof(decimal), out display, "2", ",", "5", "+", "1", "=");
					Assert.Equal("3,5", display);
				}

				// Division by zero and an integer beyond Int64 are reported, not thrown out of the click.
				using (MessageBoxCloser closer = new MessageBoxCloser())
				{
					string display;
					Calculate(typeof(decimal), out display, "5", "/", "0", "=");
					Assert.Equal("0,", display);
					// Twenty nines exceed Int64's 19 digits, so Value is null. Together with the
					// division by zero, this gives two boxes.
					Assert.Null(Calculate(typeof(long), Enumerable.Repeat("9", 20).Concat(new[] { "OK" }).ToArray()));
					Assert.Equal(2, closer.Texts.Count);
				}
			}
			finally
			{
				// The culture is restored even if an assertion fails inside the loop.
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}
	}
}

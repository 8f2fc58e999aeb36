/*
 * Exercises the XLReport component through its public members. A report built in code goes through
 * SoapFormatter and back, and its collections are fed duplicate objects and names. A parameter's
 * Value is set against its Type, and the converters TypeDescriptor gives are called with a
 * hand-made ITypeDescriptorContext. GridContext plays the property grid: it carries the edited
 * instance and a Container of the components a converter may offer. Inside a MessageBoxCloser
 * block, the tests compare its Texts with the messages each refused input is expected to give.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Soap;
using Xunit;

namespace PelnoNia.Reports.Tests
{
	/// <summary>
	/// The component's own rules: saving and loading, its collections, parameter values and the
	/// converters the property grid uses.
	/// </summary>
	public class ComponentTests
	{
		/// <summary>
		/// A property grid's context over one instance, with the design container's components.
		/// </summary>
		private class GridContext : ITypeDescriptorContext
		{
			private readonly object instance;
			private readonly IContainer container;

			public GridContext(object instance, params IComponent[] components)
			{
				this.instance = instance;
				// Each context gets a fresh Container. Container.Add sites each component, and
				// takes a component already sited elsewhere out of its old container. So every
				// GridContext in ReferenceConvertersOfferOnlyAllowedComponents re-sites all eight
				// components into its own container.
				container = new Container();
				foreach (IComponent c in components)
					container.Add(c);
			}

			public IContainer Container { get { return container; } }
			public object Instance { get { return instance; } }
			/// <summary>
			/// No descriptor and no services: the converters under test can only use Instance and
			/// Container.
			/// </summary>
			public PropertyDescriptor PropertyDescriptor { get { return null; } }
			public object GetService(Type serviceType) { return null; }
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }
		}

		/// <summary>
		/// A DataAdapter that is not a DbDataAdapter, so it has no commands. The reference test
		/// expects the DataAdapter converter to leave it out.
		/// </summary>
		private class PlainAdapter : DataAdapter
		{
		}

		/// <summary>
		/// Drops the nulls but keeps the converter's order, which Assert.Equal then compares item
		/// by item.
		/// </summary>
		private static object[] StandardValues(TypeConverter converter, GridContext context)
		{
			// The grid's list also holds a null entry for "(none)".
			return converter.GetStandardValues(context).Cast<object>().Where(v => v != null).ToArray();
		}

		/// <summary>
		/// The string indexer gives null for a property name that does not exist, so a misspelled
		/// name fails here with a NullReferenceException.
		/// </summary>
		private static TypeConverter ConverterOf(object component, string property)
		{
			return TypeDescriptor.GetProperties(component)[property].Converter;
		}

		[Fact]
		public void SavedReportLoadsBackWithItsDatasourcesMastersAndParameters()
		{
			DataSet data = new DataSet("Shop");
			DataTable orders = data.Tables.Add("Orders");
			DataTable loose = new DataTable("Loose");
			SqlDataAdapter adapter = new SqlDataAdapter(new SqlCommand("SELECT * FROM orders"));
			// Maps the default source table "Table" to Orders and its OrderNo column to Number.
			// The loaded adapter info is expected to hold these as TableMapping0 and
			// ColumnMapping0.
			adapter.TableMappings.Add("Table", "Orders").ColumnMappings.Add("OrderNo", "Number");
			adapter.MissingMappingAction = MissingMappingAction.Ignore;
			adapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;

			XLReport report = new XLReport();
			report.Template = "Orders.xls";
			report.DataExportMode = DataExportModeConstants.xlrExportVariant;
			report.ExcelInstance = ExcelInstanceConstants.xlrNewInstance;
			XLRDatasource customers = report.Datasources.Add(new XLRDatasource());
			customers.Alias = "Customers";
			customers.DataSource = data;
			customers.DataMember = "Orders";
			XLRDatasource detail = report.Datasources.Add(new XLRDatasource());
			detail.Alias = "Orders";
			detail.Range = "OrdersRange";
			detail.DataSource = orders;
			detail.DataAdapter = adapter;
			// The loaded Orders must point at the loaded Customers object itself, which
			// Assert.Same checks further down.
			detail.MasterSource = customers;
			detail.Enabled = false;
			XLRDatasource other = report.Datasources.Add(new XLRDatasource());
			other.Alias = "Loose";
			// Loose belongs to no DataSet, so its loaded info is expected to have no DataSetName
			// key.
			other.DataSource = loose;
			report.MultisheetSource = customers;

			// values[i] goes with the i-th member Enum.GetValues returns, in order of the members'
			// underlying values. The six values must match that order and count.
			object[] values = { "text", 1.5, 42L, true, new DateTime(2024, 2, 29), 12.25m };
			ParamTypes[] types = (ParamTypes[])Enum.GetValues(typeof(ParamTypes));
			for (int i = 0; i < types.Length; i++)
			{
				XLRParameter p = report.Parameters.Add(new XLRParameter());
				p.ParameterName = types[i].ToString();
				p.Type = types[i];
				p.Value = values[i];
			}

			MemoryStream stream = new MemoryStream();
			new SoapFormatter().Serialize(stream, report);
			// The stream must be rewound before reading, or Deserialize starts at its end.
			stream.Position = 0;
			XLReport loaded = (XLReport)new SoapFormatter().Deserialize(stream);

			Assert.Equal("Orders.xls", loaded.Template);
			Assert.Equal(DataExportModeConstants.xlrExportVariant, loaded.DataExportMode);
			Assert.Equal(ExcelInstanceConstants.xlrNewInstance, loaded.ExcelInstance);
			Assert.Equal(3, loaded.Datasources.Count);
			Assert.Same(loaded.Datasources["Customers"], loaded.Datasources["Orders"].MasterSource);
			Assert.Null(loaded.Datasources["Customers"].MasterSource);
			Assert.Same(loaded.Datasources["Customers"], loaded.MultisheetSource);
			Assert.Equal("OrdersRange", loaded.Datasources["Orders"].Range);
			Assert.False(loaded.Datasources["Orders"].Enabled);

			// After loading, DataSource holds a Hashtable describing the object rather than the
			// object. For a DataSet it gives Type and DataSetName; for a table it gives TableName
			// and the name of its DataSet.
			Hashtable dataSetInfo = (Hashtable)loaded.Datasources["Customers"].DataSource;
			Assert.Equal(typeof(DataSet), dataSetInfo["Type"]);
			Assert.Equal("Shop", dataSetInfo["DataSetName"]);
			Hashtable tableInfo = (Hashtable)loaded.Datasources["Orders"].DataSource;
			Assert.Equal("Orders", tableInfo["TableName"]);
			Assert.Equal("Shop", tableInfo["DataSetName"]);
			Assert.False(((Hashtable)loaded.Datasources["Loose"].DataSource).ContainsKey("DataSetName"));

			// The adapter comes back as a Hashtable too, with each command as a nested Hashtable.
			// An unset InsertCommand gives an empty one, and so does Customers, which had no
			// adapter at all.
			Hashtable adapterInfo = (Hashtable)loaded.Datasources["Orders"].DataAdapter;
			Assert.Equal(MissingMappingAction.Ignore, adapterInfo["MissingMappingAction"]);
			Assert.Equal(MissingSchemaAction.AddWithKey, adapterInfo["MissingSchemaAction"]);
			Assert.Equal("SELECT * FROM orders", ((Hashtable)adapterInfo["SelectCommand"])["CommandText"]);
			Assert.Empty((Hashtable)adapterInfo["InsertCommand"]);
			Hashtable tableMap = (Hashtable)((Hashtable)adapterInfo["TableMappings"])["TableMapping0"];
			Hashtable columnMap = (Hashtable)((Hashtable)tableMap["ColumnMappings"])["ColumnMapping0"];
			Assert.Equal("Number", columnMap["DataSetColumn"]);
			Assert.Empty((Hashtable)loaded.Datasources["Customers"].DataAdapter);

			Assert.Equal(types.Length, loaded.Parameters.Count);
			for (int i = 0; i < types.Length; i++)
			{
				// Each parameter is looked up by its name, which is its ParamTypes member's name.
				Assert.Equal(types[i], loaded.Parameters[types[i].ToString()].Type);
				Assert.Equal(values[i], loaded.Parameters[types[i].ToString()].Value);
			}
		}

		[Fact]
		public void DatasourceCollectionRefusesDuplicatesAndRemovesThroughDispose()
		{
			XLReport report = new XLReport();
			XLRDatasource first = new XLRDatasource();
			XLRDatasource second = new XLRDatasource();
			XLRDatasource third = new XLRDatasource();
			using (MessageBoxCloser closer = new MessageBoxCloser())
			{
				report.Datasources.AddRange(new XLRDatasource[] { first, second });
				Assert.Equal(2, report.Datasources.Count);

				// Adding an object already in the collection is refused with null.
				Assert.Null(report.Datasources.Add(first));
				first.Alias = "Customers";
				// Renaming second to an alias first already has is expected to leave second's
				// alias empty.
				second.Alias = "Customers";
				Assert.Equal("", second.Alias);
				third.Alias = "Customers";
				Assert.Null(report.Datasources.Add(third));

				// The three refusals, in order: the same object, the renamed alias and the Add of
				// third.
				Assert.Equal(new[] { "The datasource already exists.",
					"The datasource with such alias already exists.",
					"The datasource with such alias already exists." }, closer.Texts);
			}

			// Removing first shifts second to index 0. This and Clear run outside the closer's
			// block.
			report.Datasources.RemoveAt(0);
			Assert.Same(second, report.Datasources[0]);
			// With first gone, no datasource holds the alias Customers, so third, refused before,
			// is now added.
			report.Datasources.Add(third);
			report.Datasources.Clear();
			Assert.Empty(report.Datasources);
		}

		[Fact]
		public void ParameterCollectionRefusesDuplicatesAndRemovesThroughDispose()
		{
			XLReport report = new XLReport();
			XLRParameter first = report.Parameters.Add(new XLRParameter());
			// Two parameters with empty names are both taken, so an empty name does not count as a
			// duplicate here.
			XLRParameter second = report.Parameters.Add(new XLRParameter());
			XLRParameter third = new XLRParameter();
			using (MessageBoxCloser closer = new MessageBoxCloser())
			{
				Assert.Null(report.Parameters.Add(first));
				first.ParameterName = "Start";
				second.ParameterName = "Start";
				Assert.Equal("", second.ParameterName);
				third.ParameterName = "Start";
				Assert.Null(report.Parameters.Add(third));

				// The texts differ by case: the same object, a rename, and an Add of a parameter
				// with a taken name.
				Assert.Equal(new[] { "The parameter already exists.",
					"The parameter's name already exists.",
					"The parameter with such name already exists." }, closer.Texts);
			}

			report.Parameters.RemoveAt(0);
			Assert.Same(second, report.Parameters[0]);
			report.Parameters.Clear();
			Assert.Empty(report.Parameters);
		}

		[Fact]
		public void ParameterValueIsCheckedAgainstItsType()
		{
			XLRParameter p = new XLRParameter();
			p.Type = ParamTypes.xlrInteger;
			// For xlrInteger a string that parses is accepted and kept as given, as the string
			// "5".
			p.Value = "5";
			Assert.Equal("5", p.Value);

			using (MessageBoxCloser closer = new MessageBoxCloser())
			{
				// An integer value that does not parse is refused, and the earlier "5" stays.
				p.Value = "five";
				Assert.Equal("5", p.Value);
				p.Type = ParamTypes.xlrDateTime;
				p.Value = "not a date";
				// The Type change itself may already clear Value, as the switch to xlrBoolean
				// below shows. The block as a whole is expected to give exactly two messages.
				Assert.Null(p.Value);
				Assert.Equal(2, closer.Texts.Count);
			}

			p.Value = new DateTime(2024, 1, 1);
			// The clone is expected to carry both Type and Value.
			XLRParameter clone = (XLRParameter)p.Clone();
			Assert.Equal(ParamTypes.xlrDateTime, clone.Type);
			Assert.Equal(new DateTime(2024, 1, 1), clone.Value);
			p.Type = ParamTypes.xlrBoolean;
			Assert.Null(p.Value);
		}

		[Fact]
		public void ValueConverterParsesByTypeAndShowsOnlyConvertibleValues()
		{
			XLRParameter p = new XLRParameter();
			p.Type = ParamTypes.xlrInteger;
			TypeConverter converter = ConverterOf(p, "Value");
			GridContext context = new GridContext(p);

			// xlrInteger text parses to a long, so 12L rather than 12.
			Assert.Equal(12L, converter.ConvertFrom(context, null, "12"));
			Assert.Null(converter.ConvertFrom(context, null, ""));
			// ThrowsAny also passes for a subclass of FormatException.
			Assert.ThrowsAny<FormatException>(() => converter.ConvertFrom(context, null, "twelve"));

			p.Value = 7L;
			Assert.Equal("7", converter.ConvertTo(context, null, p.Value, typeof(string)));
			Assert.Equal("", converter.ConvertTo(context, null, null, typeof(string)));
			// A value that does not fit the type shows as an empty string. Afterwards p.Value, 7L
			// before, is expected to be null.
			Assert.Equal("", converter.ConvertTo(context, null, "seven", typeof(string)));
			Assert.Null(p.Value);
		}

		[Fact]
		public void ReferenceConvertersOfferOnlyAllowedComponents()
		{
			DataSet data = new DataSet();
			DataTable table = new DataTable();
			DataView view = new DataView(table);
			SqlDataAdapter sqlAdapter = new SqlDataAdapter();
			PlainAdapter plainAdapter = new PlainAdapter();

			XLReport report = new XLReport();
			XLRDatasource master = report.Datasources.Add(new XLRDatasource());
			XLRDatasource detail = report.Datasources.Add(new XLRDatasource());
			// A datasource of another report, which none of the converters should offer.
			XLRDatasource foreign = new XLReport().Datasources.Add(new XLRDatasource());
			IComponent[] all = { data, table, view, sqlAdapter, plainAdapter, master, detail, foreign };

			// DataSet and DataTable are offered, but not the DataView.
			Assert.Equal(new object[] { data, table },
				StandardValues(ConverterOf(detail, "DataSource"), new GridContext(detail, all)));
			// Only the SqlDataAdapter is offered; PlainAdapter, a bare DataAdapter, is left out.
			Assert.Equal(new object[] { sqlAdapter },
				StandardValues(ConverterOf(detail, "DataAdapter"), new GridContext(detail, all)));
			// A detail's master list holds this report's other datasources only, not the detail
			// itself or foreign.
			Assert.Equal(new object[] { master },
				StandardValues(ConverterOf(detail, "MasterSource"), new GridContext(detail, all)));
			// MultisheetSource offers every datasource of this report, in the order they were
			// added.
			Assert.Equal(new object[] { master, detail },
				StandardValues(ConverterOf(report, "MultisheetSource"), new GridContext(report, all)));
		}
	}
}

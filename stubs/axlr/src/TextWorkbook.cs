// Stand-in for Excel (see shared PLAN): the report engine fills an Excel workbook; here the
// workbook is a plain UTF-8 text file, written by this class. It keeps the data, never Excel's
// formatting, formulas or macros.
//
// The format, line by line:
//
//   ; XL Report stand-in workbook           comment lines (only at the top of the file)
//   ; template: /path/to/Template.xls
//   ; data export mode: xlrExportDDE
//   [Sheet1]                                a sheet starts; one [name] block per sheet
//   Title = Sales by customer               a parameter, "name = value" (every sheet starts with them)
//   #Customers	range=CustRange               a datasource's range starts: # alias, then tab-separated
//                                           range=... and, for a detail, master=...
//   CustNo	Company                         the header: the column names, tab-separated
//   3051	Acme                                a data row, tab-separated, in view order (without a
//                                           range, the datasource's current row only)
//   #Orders	range=OrdersRange	master=Customers
//   OrderNo	CustNo
//   >Customers	3051	Acme                    a master row (> master alias, then its values): the data
//   1001	3051                                rows up to the next > or # line are its details
//
// Values are written culture-invariantly; null and DBNull are empty; tabs and line breaks inside a
// value become spaces.
namespace axlr
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Text;

	internal sealed class TextWorkbook
	{
		private readonly StringBuilder text = new StringBuilder();
		private readonly List<string> sheetNames = new List<string>();

		internal TextWorkbook(string template, DataExportModeConstants dataExportMode)
		{
			text.Append("; XL Report stand-in workbook (a text file in place of an Excel workbook)\n");
			text.Append("; template: ").Append(Clean(template)).Append('\n');
			text.Append("; data export mode: ").Append(dataExportMode).Append('\n');
		}

		/// <summary>
		/// Starts a sheet. As in Excel, a name is at most 31 characters without []:*?/\ and unique
		/// in the workbook ("Name (2)" for the second one).
		/// </summary>
		internal string AddSheet(string name)
		{
			name = Clean(name).Trim();
			foreach (char c in "[]:*?/\\")
				name = name.Replace(c, '_');
			if (name.Length > 31)
				name = name.Substring(0, 31);
			if (name == "")
				name = "Sheet" + (sheetNames.Count + 1).ToString(CultureInfo.InvariantCulture);

			string unique = name;
			for (int n = 2; sheetNames.Exists(s => string.Equals(s, unique, StringComparison.OrdinalIgnoreCase)); n++)
				unique = name + " (" + n.ToString(CultureInfo.InvariantCulture) + ")";
			sheetNames.Add(unique);

			text.Append('[').Append(unique).Append("]\n");
			return unique;
		}

		internal void Parameter(string name, object value)
		{
			text.Append(Clean(name)).Append(" = ").Append(Format(value)).Append('\n');
		}

		internal void BeginRange(string alias, string range, string master)
		{
			text.Append('#').Append(Clean(alias)).Append("\trange=").Append(Clean(range));
			if (master != "")
				text.Append("\tmaster=").Append(Clean(master));
			text.Append('\n');
		}

		internal void MasterRow(string alias, IEnumerable<object> values)
		{
			text.Append('>').Append(Clean(alias));
			foreach (object value in values)
				text.Append('\t').Append(Format(value));
			text.Append('\n');
		}

		internal void Row(IEnumerable<object> values)
		{
			bool first = true;
			foreach (object value in values)
			{
				if (!first)
					text.Append('\t');
				text.Append(Format(value));
				first = false;
			}
			text.Append('\n');
		}

		/// <summary>
		/// Overwrites the file with the workbook and returns its full path.
		/// </summary>
		internal string Save(string fileName)
		{
			string path = Path.GetFullPath(fileName);
			File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
			return path;
		}

		internal static string Format(object value)
		{
			if (value == null || value is DBNull)
				return "";
			IFormattable formattable = value as IFormattable;
			return Clean(formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString());
		}

		private static string Clean(string s)
		{
			return (s ?? "").Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
		}
	}
}

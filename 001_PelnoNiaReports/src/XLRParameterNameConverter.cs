/*
 * Converts Value text in the property grid. It reads the parameter's Type through TypeDescriptor,
 * parses input text into that type, and renders stored values back as text. Empty text means null.
 * When a stored value no longer converts to the declared type, rendering clears Value and shows
 * empty text.
 */
namespace PelnoNia.Reports
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	internal sealed class XLRParameterNameConverter : TypeConverter
	{
		public XLRParameterNameConverter()
		{
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context,
			Type sourceType) 
		{
			// Claims support for every source type; only strings are handled here, and everything
			// else goes to the base class.
			return true;
		}

		public override object ConvertFrom(ITypeDescriptorContext context, 
			System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
			{
				if ((string)value == "")
					return null;
				
				// context.Instance is the parameter being edited. Convert is called without the
				// culture argument, so the current culture applies. For example, "3.5" with
				// xlrDouble gives the double 3.5, and a parse failure throws back to the grid.
				switch ((ParamTypes)TypeDescriptor.GetProperties(context.Instance)["Type"].GetValue(context.Instance))
				{
					case ParamTypes.xlrString:
						return Convert.ToString(value);
					case ParamTypes.xlrDouble:
						return Convert.ToDouble(value);
					case ParamTypes.xlrInteger:
						return Convert.ToInt64(value);
					case ParamTypes.xlrBoolean:
						return Convert.ToBoolean(value);
					case ParamTypes.xlrDateTime:
						return Convert.ToDateTime(value);
					case ParamTypes.xlrDecimal:
						return Convert.ToDecimal(value);
				}
			}

			// The base TypeConverter throws NotSupportedException for non-string input.
			return base.ConvertFrom(context, culture, value);
		}



		public override bool CanConvertTo(ITypeDescriptorContext context,
			Type destinationType) 
		{
			return true;
		}

		public override object ConvertTo(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, 
			object value, Type destinationType) 
		{

			if (destinationType == typeof(string)) 
			{
				if (value == null)
					return "";
				else
				{
					try
					{
						// As in CheckParameter, only whether a conversion throws matters; the
						// results are discarded.
						switch ((ParamTypes)TypeDescriptor.GetProperties(context.Instance)["Type"].GetValue(context.Instance))
						{
							case ParamTypes.xlrString:
								Convert.ToString(value);
								break;
							case ParamTypes.xlrDouble:
								Convert.ToDouble(value);
								break;
							case ParamTypes.xlrInteger:
								Convert.ToInt64(value);
								break;
							case ParamTypes.xlrBoolean:
								Convert.ToBoolean(value);
								break;
							case ParamTypes.xlrDateTime:
								Convert.ToDateTime(value);
								break;
							case ParamTypes.xlrDecimal:
								Convert.ToDecimal(value);
								break;
						}
					}
					catch
					{
						// The failing value is wiped through the property descriptor, so the grid
						// then shows an empty cell.
						TypeDescriptor.GetProperties(context.Instance)["Value"].SetValue(context.Instance, null);
						return "";
					}

					// Shown text is the value's own ToString, not the converted result.
					return value.ToString();
				}
			} 
			else 
				return base.ConvertTo(context, culture, value, destinationType);
		}

	}
}

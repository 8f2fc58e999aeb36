/*
 * Design-time editing support for XLRParameterCollection. SetItems passes each edited item that is
 * not yet in the list through Add, so Add's duplicate checks apply. CreateCollectionForm reshapes
 * the standard editor dialog by control name: help and cancel are hidden, OK becomes Close, and
 * the members label becomes Parameters. The converter shows the whole collection in the property
 * grid as the fixed text "(Parameters)".
 */
namespace PelnoNia.Reports
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Collections;
	

	internal sealed class XLRParameterCollectionEditor : System.ComponentModel.Design.CollectionEditor
	{
		public XLRParameterCollectionEditor(Type type) : base(type)
		{
		}

		/// <summary>
		/// editValue is the live collection, and the same instance is returned; items already
		/// present, found by reference, are skipped.
		/// </summary>
		protected override object SetItems(Object editValue, Object[] value)
		{
            foreach ( XLRParameter parameter in value )
				if ( ((XLRParameterCollection)editValue).IndexOf(parameter) == -1 )
							((XLRParameterCollection)editValue).Add(parameter);

			return editValue;
		}

		protected override CollectionEditor.CollectionForm CreateCollectionForm()
		{
			CollectionEditor.CollectionForm frm = base.CreateCollectionForm();
			frm.Text = "Parameter Collection Editor";

			// The names match controls built by the base CollectionForm; names that match no case
			// are left untouched.
			foreach ( Control c in frm.Controls )
			{
				switch ( c.Name )
				{
					case "helpButton":
						c.Visible = false;
						break;
					case "cancelButton":
						c.Visible = false;
						break;
					case "okButton":
						c.Text = "Close";
						c.Left += 130;
						break;

					case "groupBox1":
						break;

					case "addDownButton":
						break;

					case "removeButton":
						break;

					case "addButton":
						break;

					case "propertyBrowser":
						break;

					case "propertiesLabel":
						break;
					case "downButton":
						break;

					case "upButton":
						break;

					case "listbox":
						break;

					case "membersLabel":
						c.Text = "Parameters";
						break;
				}
			}
			frm.FormBorderStyle = FormBorderStyle.FixedDialog;
			return frm;
		}
    }

    internal sealed class XLRParameterCollectionConverter : CollectionConverter 
    {
        public XLRParameterCollectionConverter()
        {
        }

        /// <summary>
        /// Any ICollection rendered to string gives the fixed label; every other conversion uses
        /// the default behaviour.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) 
        {
            if (destinationType == typeof(string) && value is System.Collections.ICollection)
                return "(Parameters)";
            else 
                return base.ConvertTo(context, culture, value, destinationType);
        }
    }

}

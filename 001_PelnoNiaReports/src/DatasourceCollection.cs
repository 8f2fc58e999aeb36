using System;
using System.Collections;
using System.Data;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Data.Common;
using System.Globalization;

namespace PelnoNia.Reports
{
	internal sealed class XLRDataAdapterConverter : ReferenceConverter 
	{
		public XLRDataAdapterConverter():
								base(typeof(DataAdapter)){}
		
		protected override bool IsValueAllowed(ITypeDescriptorContext context,
			object value)
		{
			// Only adapters that are both DbDataAdapter and IDbDataAdapter are offered as choices.
			if(value is DbDataAdapter && value is IDbDataAdapter)
				return true;
			else
				return false;
		}
	}
    
	internal sealed class XLRDatasourceCollectionEditor:CollectionEditor
	{
		public XLRDatasourceCollectionEditor(Type type):base(type){}

		protected override object SetItems(object editValue, object[] value)
		{
			// Only adds items not yet in the collection. Items left out of the edited array are
			// not removed here, and the same collection instance is returned.
			foreach(XLRDatasource source in value)
				if(((XLRDatasourceCollection)editValue).IndexOf(source) == -1)
					((XLRDatasourceCollection)editValue).Add(source);
			return editValue;
		}
		protected override CollectionForm CreateCollectionForm()
		{
			//	Hashtable to store the names of controls and associate them with integers.
			//
			System.Collections.Hashtable controlNames = new Hashtable(26, .5f);
			controlNames.Add("helpButton",0);
			controlNames.Add("cancelButton",1);
			controlNames.Add("okButton",2);
			controlNames.Add("groupBox1",3);
			controlNames.Add("addDownButton",4);
			controlNames.Add("removeButton",5);
			controlNames.Add("addButton",6);
			controlNames.Add("propertyBrowser",7);
			controlNames.Add("propertiesLabel",8);
			controlNames.Add("downButton",9);
			controlNames.Add("upButton",10);
			controlNames.Add("listbox",11);
			controlNames.Add("membersLabel",12);

			CollectionForm form = base.CreateCollectionForm();

			Form dlg = form as Form;		//Don't want to cast twice.
			dlg.Text = "Datasource Collection Editor";

			foreach(Control c in dlg.Controls)	//Cycle throug controls.
			{
				string controlName = c.Name;
				// Names missing from the table give null and fall to default. Only direct children
				// of the dialog are visited, not controls nested inside containers.
				switch(controlNames[controlName])	//Compare control name to those in Hashtable.
				{
					case(0):	//helpButton -- not used, no place to link to.
						c.Visible = false;
						break;
					case(1):	//cancelButton
						c.Visible = false;		//Do not want a cancel button.
						break;
					case(2):	//okButton --- now a close button.
						c.Text    = "Close";  //Change the text.
						c.Left   += 130;      //Move the button over.
						break;
					case(3):	//groupBox1 Leave as is.
						break;
					case(4):	//addDownButton Leave as is.
						break;
					case(5):	//removeButton Leave as is.
						break;
					case(6):	//addButton Leave as is.
						break;
					case(7):	//propertyBrowser Leave as is.
						break;
					case(8):	//propertiesLabel Leave as is.
						break;
					case(9):	//downButton Leave as is.
						break;
					case(10):	//upButton	Leave as is.
						break;
					case(11):	//listbox Leave as is.
						break;
					case(12):	//membersLabel
						c.Text = "Datasources";
						break;
					default:	//Unknown controls are left as they are.
						break;
				}
			}
			dlg.FormBorderStyle = FormBorderStyle.SizableToolWindow;	//Disable maxing and mining, but KEEP control box.
			return form;
		}
	}

	internal sealed class XLRDatasourceCollectionConverter: CollectionConverter
	{
		public XLRDatasourceCollectionConverter(){}
		public override object ConvertTo(ITypeDescriptorContext context, 
			CultureInfo culture, 
			object value, 
			Type destinationType)
		{
			// Any collection shows this fixed text, whatever its count.
			if(destinationType == typeof(string) && value is ICollection)
				return "(Datasources)";
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
      
	[TypeConverter(typeof(XLRDatasourceCollectionConverter)),
	Editor(typeof(XLRDatasourceCollectionEditor), typeof(UITypeEditor))]
	public sealed class XLRDatasourceCollection:CollectionBase
	{
		private XLReport report;

		public XLRDatasourceCollection(XLReport report)
		{
			this.report = report;
		}
	
		internal XLReport Report
		{
			get
			{
				return this.report;
			}
		}
        
		public XLRDatasource this[int index]
		{
			get
			{
				return (XLRDatasource)List[index];
			}
		}
      
		public XLRDatasource this[string alias]
		{
			get
			{
				// Only the argument is trimmed, not the stored alias; a null alias throws.
				foreach(XLRDatasource ds in List)
					if(ds.Alias == alias.Trim())
						return ds;
				return null;
			}
		}

		public XLRDatasource Add(XLRDatasource datasource)
		{
			if(List.Contains(datasource))
			{
				MessageBox.Show("The datasource already exists.",
					"XL Report.NET", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				return null;
			}

			// Empty aliases are exempt, so several datasources may share an empty alias.
			// Duplicates are reported by a message box and a null return, not an exception.
			if(Contains(datasource.Alias) && datasource.Alias != "")
			{
				MessageBox.Show("The datasource with such alias already exists.",
					"XL Report.NET", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				return null;
			}

			List.Add(datasource);
			// Set only after the add succeeds, so rejected sources keep their previous Collection.
			datasource.Collection = this;
			return datasource;
		}

		public void AddRange(XLRDatasource[] datasources)
		{
			foreach(XLRDatasource datasource in datasources)
				Add(datasource);
		}

		public void Clear()
		{
			// Each Dispose must take its item out of this list; otherwise Count never drops and
			// the loop never ends.
			while(List.Count>0)
				this[0].Dispose();
		}
        
		public void RemoveAt(int index)
		{
			// Removal happens through Dispose, so the item must remove itself from the list.
			this[index].Dispose();
		}
        
		public int IndexOf(XLRDatasource datasource)
		{
			return List.IndexOf(datasource);
		}
        
		public bool Contains(string alias)
		{
			return (this[alias] != null);
		}
        
		public bool Contains(object datasource)
		{
			return List.Contains(datasource);
		}
	}
}

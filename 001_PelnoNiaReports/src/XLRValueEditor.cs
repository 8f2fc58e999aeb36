/*
 * A drop-down editor for XLRParameter.Value that picks its control by the parameter's Type:
 * MonthCalendar for dates, XLRCalculator for decimal, double and long. DropDownControl blocks
 * until the drop-down closes. The MouseUp and ClickOK handlers set the shared update flag before
 * closing it, and only then is the returned value replaced. For string and boolean types, no
 * control is shown and the value comes back unchanged.
 */
namespace PelnoNia.Reports
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing.Design;
	using System.Windows.Forms.Design;
	using System.Windows.Forms.Design.Behavior;

	/// <summary>
	/// Used to set parameter's value.
	/// </summary>
	internal class XLRValueEditor : System.Drawing.Design.UITypeEditor
	{
		/// <summary>
		/// Shared between EditValue and the handlers, which call CloseDropDown on it.
		/// </summary>
		private IWindowsFormsEditorService edSvc = null;
		/// <summary>
		/// Reset at the start of each edit, so closing the drop-down any other way keeps the old
		/// value.
		/// </summary>
		private bool update = false;

		public XLRValueEditor()
		{
		}

		/// <summary>
		/// Get the service required to draw the UI.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, 
			IServiceProvider provider, object value)
		{
			edSvc = (IWindowsFormsEditorService)
				provider.GetService(typeof(IWindowsFormsEditorService));

			if (edSvc != null)
			{
				update = false;

				// Assumes the editor is attached to a property of an XLRParameter.
				switch(((XLRParameter)context.Instance).Type)
				{
					case ParamTypes.xlrDateTime:
					{
						MonthCalendar mCalendar = new MonthCalendar();
						mCalendar.MouseUp += new MouseEventHandler(MouseUp);
						// Preselects the existing date only when the stored value is already a
						// DateTime.
						if (((XLRParameter)context.Instance).Value is DateTime)
							mCalendar.SetDate((DateTime)((XLRParameter)context.Instance).Value);
						
						edSvc.DropDownControl(mCalendar);
						
						if (update)
							value = mCalendar.SelectionStart;

						mCalendar.MouseUp -= new MouseEventHandler(MouseUp);
						mCalendar.Dispose();
						break;
					}
					case ParamTypes.xlrDecimal:
					{
						// Each numeric case is the same except for the Type passed to
						// XLRCalculator; handlers are detached before the control is disposed.
						XLRCalculator calc = new XLRCalculator(typeof(decimal));
						calc.OnClickOK += new XLRCalculator.XLRClickOK(ClickOK);
						if (value != null)
							calc.Value = value;
						edSvc.DropDownControl(calc);
						
						if (update)
							value = calc.Value;

						calc.OnClickOK -= new XLRCalculator.XLRClickOK(ClickOK);
						calc.Dispose();
						break;
					}
					case ParamTypes.xlrDouble:
					{
						XLRCalculator calc = new XLRCalculator(typeof(double));
						calc.OnClickOK += new XLRCalculator.XLRClickOK(ClickOK);
						if (value != null)
							calc.Value = value;
						edSvc.DropDownControl(calc);
						
						if (update)
							value = calc.Value;

						calc.OnClickOK -= new XLRCalculator.XLRClickOK(ClickOK);
						calc.Dispose();
						break;
					}
					case ParamTypes.xlrInteger:
					{
						XLRCalculator calc = new XLRCalculator(typeof(long));
						calc.OnClickOK += new XLRCalculator.XLRClickOK(ClickOK);
						if (value != null)
							calc.Value = value;
						edSvc.DropDownControl(calc);
						
						if (update)
							value = calc.Value;

						calc.OnClickOK -= new XLRCalculator.XLRClickOK(ClickOK);
						calc.Dispose();
						break;
					}
				}

			}

			return value;
		}

		/// <summary>
		/// Indicates whether the UITypeEditor provides a form-based (modal) dialog,
		/// drop-down dialog box.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
		{
				// A drop-down for every type, including string and boolean, for which EditValue
				// shows nothing.
				return UITypeEditorEditStyle.DropDown;
		}

		private void MouseUp(Object sender, MouseEventArgs e)
		{
			// Only a left-button release inside this fixed rectangle commits a date; releases
			// elsewhere leave the drop-down open.
			if (e.Button == MouseButtons.Left && 
				e.X >= 1 && e.X <= 189 &&
				e.Y >= 46 && e.Y <= 135)
			{
				update = true;
				edSvc.CloseDropDown ();
			}
		}

		private void ClickOK(Object sender, EventArgs e)
		{
			update = true;
			edSvc.CloseDropDown ();
		}
	}
}

using System;
using System.Windows.Forms;

namespace PelnoNia.Reports.DesignerHost
{
	/// <summary>
	/// Starts the designer host.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.Run(new DesignerForm());
		}
	}
}

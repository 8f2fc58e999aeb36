using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using Microsoft.CSharp;

namespace PelnoNia.Reports.DesignerHost
{
	/// <summary>
	/// The designer loader of the design surface: it loads a new, empty form, ReportForm, and writes
	/// nothing back. Being a CodeDomDesignerLoader, it gives the surface a DesignerSerializationManager
	/// that knows the CodeDom serializers (which the Code button uses) and names the components the
	/// collection dialogs add.
	/// </summary>
	internal class HostLoader : CodeDomDesignerLoader
	{
		private CSharpCodeProvider provider = new CSharpCodeProvider();

		protected override CodeDomProvider CodeDomProvider
		{
			get{return provider;}
		}

		protected override ITypeResolutionService TypeResolutionService
		{
			get{return null;}
		}

		protected override void PerformLoad(IDesignerSerializationManager manager)
		{
			LoaderHost.CreateComponent(typeof(Form), "ReportForm");
			SetBaseComponentClassName("PelnoNia.Reports.DesignerHost.ReportForm");
		}

		/// <summary>
		/// There is no source file: the form is made by PerformLoad.
		/// </summary>
		protected override CodeCompileUnit Parse()
		{
			return null;
		}

		protected override void Write(CodeCompileUnit unit)
		{
		}
	}
}

using System;
using System.CodeDom;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;

namespace PelnoNia.Reports
{
	/// <summary>
	/// Designer for XLReport. Edit and Report are offered as designer verbs, since both
	/// change the cursor only in design mode, beside the About box.
	/// </summary>
	internal class XLReportDesigner : ComponentDesigner
	{
		private DesignerVerbCollection verbs = null;

		public override DesignerVerbCollection Verbs
		{
			get
			{
				if (verbs == null)
				{
					verbs = new DesignerVerbCollection();
					verbs.Add(new DesignerVerb("Edit Template", new EventHandler(OnEdit)));
					verbs.Add(new DesignerVerb("Report", new EventHandler(OnReport)));
					verbs.Add(new DesignerVerb("About", new EventHandler(OnAbout)));
				}
				return verbs;
			}
		}

		private void OnEdit(object sender, EventArgs e)
		{
			(Component as XLReport).Edit();
		}

		private void OnReport(object sender, EventArgs e)
		{
			(Component as XLReport).Report();
		}

		private void OnAbout(object sender, EventArgs e)
		{
			using (About about = new About())
			{
				about.Version = typeof(XLReport).Assembly.GetName().Version.ToString();
				about.Edition = "Standard";
				about.ShowDialog();
			}
		}
	}

	/// <summary>
	/// Serializes XLReport as a component does, then assigns the form's BindingContext, which
	/// is not browsable, so that the report binds as the form does:
	/// this.xlReport.BindingContext = this.BindingContext;
	/// </summary>
	internal class XLRCodeDomSerializer : CodeDomSerializer
	{
		private CodeDomSerializer GetBaseSerializer(IDesignerSerializationManager manager)
		{
			return (CodeDomSerializer)manager.GetSerializer(typeof(Component), typeof(CodeDomSerializer));
		}

		public override object Deserialize(IDesignerSerializationManager manager, object codeObject)
		{
			return GetBaseSerializer(manager).Deserialize(manager, codeObject);
		}

		public override object Serialize(IDesignerSerializationManager manager, object value)
		{
			object codeObject = GetBaseSerializer(manager).Serialize(manager, value);

			CodeStatementCollection statements = codeObject as CodeStatementCollection;
			if (statements != null)
			{
				CodeExpression target = SerializeToExpression(manager, value);
				if (target != null)
					statements.Add(new CodeAssignStatement(
						new CodePropertyReferenceExpression(target, "BindingContext"),
						new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "BindingContext")));
			}
			return codeObject;
		}
	}
}

namespace PelnoNia.Reports
{
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing.Design;
	using System.Windows.Forms.Design;
	using System.Windows.Forms.Design.Behavior;

	/// <summary>
	/// Designer for XLRParameter. It listens for component changes until it is disposed.
	/// </summary>
	internal class XLRParameterDesigner : ComponentDesigner
	{
		private IComponentChangeService iComponentChangeService=null;
       
		public XLRParameterDesigner()
		{
		}
		
       // we use this to hook into the designer infrastructure
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
			// we'll need to get a IComponentChangeService to
			// be notified when the component is changed
			iComponentChangeService=(IComponentChangeService)GetService(typeof(IComponentChangeService));
			// The service can be missing outside a design host. In that case no handler is
			// attached.
			if (iComponentChangeService!=null){
				iComponentChangeService.ComponentChanged+=new ComponentChangedEventHandler(ComponentPropertyChanged);
			}
        }

        public void ComponentPropertyChanged(object sender, ComponentChangedEventArgs e) 
        {
		}
		protected override void Dispose(bool disposing)
		{
			// Detaching before base.Dispose stops the service from calling a disposed designer. A
			// new delegate with the same target and method removes the one added earlier.
			if (iComponentChangeService!=null) {
					iComponentChangeService.ComponentChanged-= new ComponentChangedEventHandler(ComponentPropertyChanged);
			}
			base.Dispose (disposing);
		}
	}
}

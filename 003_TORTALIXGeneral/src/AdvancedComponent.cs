using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace TORTALIX.General
{
	/// <summary>
	/// Provides a base class for components that support parent controls
	/// </summary>
	public abstract class AdvancedComponent : Component
	{
		private ContainerControl _ParentControl;
		/// <summary>
		/// Gets or sets the parent control
		/// </summary>
		[Browsable(false)]
		public ContainerControl ParentControl
		{
			get { return _ParentControl; }
			set 
			{ 
				// The hook runs on every assignment, including null and the same value again, so
				// overrides must tolerate repeated calls.
				_ParentControl = value;
				this.OnParentControlAssigned();
			}
		}

		/// <summary>
		/// Called after ParentControl has been assigned
		/// </summary>
		protected virtual void OnParentControlAssigned()
		{
		}

		/// <summary>
		/// Sets site property by gathering enclosing control from the designer host services
		/// </summary>
		public override ISite Site
		{
			set
			{
				base.Site = value;
				if(value == null)
				{
					return;
				}
				// At design time the designer host's root component is the form or user control
				// being edited, which becomes the parent; outside a designer there is no host and
				// ParentControl stays unset.
				IDesignerHost Host = value.GetService(typeof(IDesignerHost)) as IDesignerHost;
				if(Host == null)
				{
					return;
				}
				IComponent RootComponent = Host.RootComponent;
				ParentControl = RootComponent as ContainerControl;
			}
		}
	}
}

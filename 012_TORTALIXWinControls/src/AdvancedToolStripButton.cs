using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using TORTALIX.General;
using System;

namespace TORTALIX.WinControls
{
	/// <summary>
	/// An advanced version of the toolstrip button. This toolstrip acts slightly differently in
	/// that it will ignore unwanted events if the application is busy.
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.ToolStripButton))]
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
	public class AdvancedToolStripButton : ToolStripButton, IAdvancedButtonCommon
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="AdvancedToolStripButton"/> class.
		/// </summary>
		public AdvancedToolStripButton() : base()
		{

		}
		#endregion

		#region Private Fields

		private bool _IgnoreClickWhenBusy = true;

		#endregion

		#region Public Properties

		[DefaultValue(true)]
		public bool IgnoreClickWhenBusy
		{
			get{return _IgnoreClickWhenBusy;}
			set{_IgnoreClickWhenBusy = value;}
		}

		#endregion

		#region Method Overrides

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.ToolStripItem.Click"></see> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
		protected override void OnClick(EventArgs e)
		{
			// Clicks while AppStatus.Busy are dropped before the Click event is raised, so
			// handlers never run then.
			if (this.IgnoreClickWhenBusy && AppStatus.Busy)
				return;

			base.OnClick (e);
		}

		#endregion
		
		#region Public Methods

		/// <summary>
		/// Returns the Rectangle occupied by the current button, expressed in screen coordinates.
		/// </summary>
		[Browsable(false)]
		public Rectangle ButtonScreenRectangle
		{
			get
			{
				Rectangle R = Bounds;
				// Bounds are relative to the owning strip; Parent must be set, so this is only
				// valid once the item is on a strip.
				R.Location = Parent.PointToScreen(R.Location);
				return R;
			}
		}

		#endregion

		#region IAdvancedButtonCommon Members

		/// <summary>
		/// Explicit interface members forward to the inherited properties and event so code can
		/// treat this and the split button alike.
		/// </summary>
		bool IAdvancedButtonCommon.Visible
		{
			get
			{
				return Visible;
			}
			set
			{
				Visible=value;
			}
		}

		bool IAdvancedButtonCommon.Checked
		{
			get
			{
				return base.Checked;
			}
			set
			{
				base.Checked = value;
			}
		}

		event EventHandler IAdvancedButtonCommon.Click
		{
			add
			{
				Click += value;
			}
			remove
			{
				Click -= value;
			}
		}
		#endregion
	}

}

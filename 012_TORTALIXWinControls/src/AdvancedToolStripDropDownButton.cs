/*
 * Drop-down tool strip button that checks the shared busy flag in AppStatus. While the flag is
 * set, the drop-down does not open and clicks on its items are dropped. A click on the button
 * itself is dropped only when IgnoreClickWhenBusy is also true.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Drawing;
using System.ComponentModel;

namespace TORTALIX.WinControls
{
	/// <summary>
	/// Summary description for AdvancedToolStripDropDownButton.
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.ToolStripDropDownButton))]
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
	public class AdvancedToolStripDropDownButton : ToolStripDropDownButton
	{
		#region Private Definitions and Variables

		private bool _IgnoreClickWhenBusy=true;

		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="AdvancedToolStripDropDownButton"/> class.
		/// </summary>
		public AdvancedToolStripDropDownButton() : base()
		{
			
		}
		#endregion
		
		#region Public Properties

		[DefaultValue(true)]
		public bool IgnoreClickWhenBusy
		{
			get{return _IgnoreClickWhenBusy;}
			set{_IgnoreClickWhenBusy = value;}
		}

		protected override void OnClick(EventArgs e)
		{
			// Only this check depends on IgnoreClickWhenBusy; the two checks below block the
			// action whenever the application is busy.
			if (IgnoreClickWhenBusy && TORTALIX.General.AppStatus.Busy) return;

			base.OnClick(e);
		}

		protected override void OnDropDownShow(EventArgs e)
		{
			if (TORTALIX.General.AppStatus.Busy) return;

			base.OnDropDownShow(e);
		}

		protected override void OnDropDownItemClicked(ToolStripItemClickedEventArgs e)
		{
			if (TORTALIX.General.AppStatus.Busy) return;

			base.OnDropDownItemClicked(e);
		}

		/// <summary>
		/// Returns the Rectangle occupied by the current button, expressed in screen coordinates.
		/// </summary>
		public Rectangle ButtonScreenRectangle
		{
			get
			{
				Rectangle R = Bounds;
				// Bounds is relative to the parent strip, so only the location is converted to
				// screen coordinates and the size is kept; this needs Parent to be set.
				R.Location = Parent.PointToScreen(R.Location);
				return R;
			}
		}

		#endregion
	}
}

using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing;

namespace TORTALIX.WinControls
{
	/// <summary>
	/// Summary description for AdvancedToolStripSplitButton.
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.ToolStripSplitButton))]
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
	public class AdvancedToolStripSplitButton : ToolStripSplitButton, IAdvancedButtonCommon
	{

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="AdvancedToolStripSplitButton"/> class.
		/// </summary>
		public AdvancedToolStripSplitButton() : base()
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
			// Only the click is governed by IgnoreClickWhenBusy; the drop-down overrides below
			// always block while busy.
			if (this.IgnoreClickWhenBusy && TORTALIX.General.AppStatus.Busy)
				return;

			base.OnClick (e);
		}

		protected override void OnDropDownShow(EventArgs e)
		{
			// Blocks the drop-down part regardless of IgnoreClickWhenBusy.
			if (TORTALIX.General.AppStatus.Busy) return;

			base.OnDropDownShow(e);
		}

		protected override void OnDropDownItemClicked(ToolStripItemClickedEventArgs e)
		{
			if (TORTALIX.General.AppStatus.Busy) return;

			base.OnDropDownItemClicked(e);
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Returns the Rectangle occupied by the current button, expressed in screen coordinates.
		/// </summary>
		public Rectangle ButtonScreenRectangle
		{
			get
			{
				// Requires Parent, as Bounds are in strip coordinates.
				Rectangle R = Bounds;
				R.Location = Parent.PointToScreen(R.Location);
				return R;
			}
		}
		#endregion

		/// <summary>
		/// Forwards to the inherited Visible so callers through IAdvancedButtonCommon see the real
		/// state.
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

		/// <summary>
		/// Dummy property to mimic AdvancedToolStripButton.
		/// </summary>
		public bool Checked
		{
			get
			{
				return false;
			}
			set
			{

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
	}
}

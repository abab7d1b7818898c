/*
 * Lets a tool strip button react to the first click even while its window is inactive, by
 * rewriting the mouse-activation reply once the base handler has produced it.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace TORTALIX.WinControls
{
	[ToolboxBitmap(typeof(System.Windows.Forms.ToolStrip))]
	public class AdvancedToolStrip : System.Windows.Forms.ToolStrip
	{
		private bool _ClickWhenNoFocus = true;

		private const uint WM_MOUSEACTIVATE = 0x21;
		private const uint MA_ACTIVATE = 1;
		private const uint MA_ACTIVATEANDEAT = 2;
		private const uint MA_NOACTIVATE = 3;
		private const uint MA_NOACTIVATEANDEAT = 4;

		[DefaultValue(true), Description("If true the tool button click will work when the form has not got the focus like normal buttons")]
		public bool ClickWhenNoFocus
		{
			get
			{
				return _ClickWhenNoFocus;
			}
			set
			{
				_ClickWhenNoFocus = value;
			}
		}
	
		protected override void WndProc(ref Message m)
		{
			// The base handler must run first so that m.Result already holds its reply when it is
			// checked below.
			base.WndProc(ref m);
			if (ClickWhenNoFocus && m.Msg == WM_MOUSEACTIVATE)
			{
				// Only the activate-and-discard reply is turned into plain activate, so the click
				// also reaches the button; every other reply is left as it is.
				if (m.Result == (System.IntPtr) MA_ACTIVATEANDEAT)
					m.Result = (System.IntPtr) MA_ACTIVATE;
			}
		}
	}
}

using System.Windows.Forms;
using System.ComponentModel.Design;

namespace TORTALIX.WinControls
{
	/// <summary>
	/// A vertical scroll bar that can be set up from a row count.
	/// </summary>

	public class AdvancedVScrollBar : VScrollBar
	{
		/// <summary>
		/// Enables and sizes the scroll bar for the given number of rows.
		/// </summary>
		/// <param name="TotalNoRows">The total number of rows.</param>
		/// <param name="NoVisibleRows">The number of visible rows.</param>
		public void Setup(int TotalNoRows, int NoVisibleRows)
		{
			// Only when rows exceed the visible count; e.g. 100 rows, 20 visible gives Maximum 99
			// and LargeChange 20.
			if (TotalNoRows > NoVisibleRows)
			{
				this.Enabled = true;
				this.Maximum = TotalNoRows-1;

				this.LargeChange = NoVisibleRows;
		
			}
			else
			{
				// Reset to the top before disabling so no stale offset remains when everything
				// fits.
				this.Value = 0;
				this.Enabled = false;
			}
		}
	}
}

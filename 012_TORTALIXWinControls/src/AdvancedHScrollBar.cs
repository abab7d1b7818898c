/*
 * A scroll bar for moving across columns: with 10 columns and 4 visible, Setup sets Maximum 9 and
 * LargeChange 4; when none are hidden it resets to 0 and disables itself.
 */
namespace TORTALIX.WinControls
{
    using System.Windows.Forms;

    public class AdvancedHScrollBar : HScrollBar
    {


        public void Setup( int TotalNoColumns, int NoVisibleColumns)
        {

            if (TotalNoColumns > NoVisibleColumns)
            {
                Enabled = true;
                Maximum = TotalNoColumns - 1;
                LargeChange = NoVisibleColumns;

            }
            else
            {
                Value = 0;
                Enabled = false;

            }
        }
    }
}

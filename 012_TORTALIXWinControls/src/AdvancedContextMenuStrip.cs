/*
 * Provides a context menu that opens at the mouse pointer's current screen position and shows the
 * standard context menu toolbox icon.
 */
using System.Windows.Forms;
using System.Drawing;

namespace TORTALIX.WinControls
{
    [ToolboxBitmap(typeof(ContextMenuStrip))]
    public class AdvancedContextMenuStrip
        : ContextMenuStrip
    {

        #region Methods
        public void ShowAtCursorPosition()
        {
            Show(Cursor.Position);
        }
        #endregion
    }
}

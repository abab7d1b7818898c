/*
 * A help provider whose help file is taken from ProgramInfo.HelpFile when the provider is created.
 */
namespace TORTALIX.WinControls
{
    using System.Windows.Forms;
    using TORTALIX.General;
    [global::System.Drawing.ToolboxBitmapAttribute(typeof(HelpProvider))]

    public class AdvancedHelpProvider : HelpProvider

    {
        public AdvancedHelpProvider()
        {
            HelpNamespace = ProgramInfo.HelpFile;
        }
    }
}

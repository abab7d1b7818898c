/*
 * Opens the help file named by ProgramInfo.HelpFile at its contents, at its index or at a numeric
 * topic, with Parent as the owning control.
 */
using TORTALIX.General;
using System.Windows.Forms;

namespace TORTALIX.WinControls
    {
    public static class HelpTools
        {
        public static void ShowContents(Control Parent)
            {
            Help.ShowHelp(Parent, ProgramInfo.HelpFile);
            }

        public static void ShowIndex(Control Parent)
            {
            Help.ShowHelpIndex(Parent, ProgramInfo.HelpFile);
            }

        public static void ShowTopic(Control Parent, int TopicId)
            {
            Help.ShowHelp(Parent, ProgramInfo.HelpFile, HelpNavigator.TopicId, TopicId.ToString());
            }
        }
    }

/*
 * Declares three enumerations nested in the sync plan form: one naming a change direction, and two
 * naming the kinds of announcement made while a plan is created or while it runs.
 */
using System.Threading;
using System.Windows.Forms;
using TORTALIX.DotNetBar;
using TORTALIX.General;
using TORTALIX.RevisionArchiveApp;
using TORTALIX.WinControls;
using TORTALIX.WinTree;
using LorneTor;
using Infralution.Controls.VirtualTree;
using Microsoft.Win32;
using Monitor = System.Threading.Monitor;


namespace TorteNor
{
    /// <summary>
    /// The sync plan form is for creating and executing sync plans.
    /// </summary>
    public partial class SyncPlanForm : SubForm
    {
        /// <summary>
        /// Internal, unlike the two private enums below, so other types in the assembly can refer
        /// to it.
        /// </summary>
        internal enum ChangeDirectionType
        {
            Swap,
            LeftToRight,
            RightToLeft
        }

        private enum CreatePlanAnnounceType
        {
            ProgressMessage,
            ItemAdded,
            ReportLineAdded
        }

        /// <summary>
        /// Mirrors the plan-creation kinds, with ItemFinished in place of ItemAdded.
        /// </summary>
        private enum SyncRunAnnounceType
        {
            ProgressMessage,
            ItemFinished,
            ReportLineAdded
        }
    }
}

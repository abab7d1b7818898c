/*
 * A spanning row widget for the virtual tree that keeps the revision item it was built for.
 * Painting adds nothing and passes straight through to the base widget.
 */
using System.Drawing;
using System.Windows.Forms;
using Infralution.Controls.VirtualTree;
using TORTALIX.General;

namespace TORTALIX.RevisionArchiveApp
    {
    public class RevisionRowWidget : SpanningRowWidget
        {
        private RevisionArchiveItem _Revision;

        /// <summary>
        /// The base widget is built with the panel and row first, then the revision is stored as
        /// given.
        /// </summary>
        public RevisionRowWidget(PanelWidget PanelWidget, Row Row,  RevisionArchiveItem Revision) : base(PanelWidget, Row)
            {
            _Revision = Revision;
            }

        public override void OnPaint(Graphics graphics)
            {
            base.OnPaint(graphics);
            }
        }
    }

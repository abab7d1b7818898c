// Stands in for DevComponents DotNetBar's PanelEx, ButtonX, RibbonForm and Controls.ProgressBarX,
// built on the WinForms Panel, Button, Form and ProgressBar.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// A panel drawn with the colours, gradient and border of its Style.
    /// </summary>
    [ToolboxItem(true)]
    public class PanelEx : Panel
    {
        private ItemStyle _Style = new ItemStyle();

        public PanelEx()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        [Browsable(false)]
        public ItemStyle Style
        {
            get { return _Style; }
        }

        public Color CanvasColor { get; set; } = SystemColors.Control;
        public eDotNetBarStyle ColorSchemeStyle { get; set; } = eDotNetBarStyle.Office2007;
        public Color DisabledBackColor { get; set; } = Color.Empty;

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Color oBack1 = _Style.BackColor1.Resolve(Color.Empty);
            if (oBack1.IsEmpty)
            {
                base.OnPaintBackground(e);
                return;
            }

            if (!Enabled && !DisabledBackColor.IsEmpty)
                oBack1 = DisabledBackColor;
            Color oBack2 = _Style.BackColor2.Resolve(oBack1);
            Rectangle oBounds = ClientRectangle;
            if (oBounds.Width <= 0 || oBounds.Height <= 0)
                return;
            using (LinearGradientBrush oBrush = new LinearGradientBrush(oBounds, oBack1, oBack2, _Style.GradientAngle))
                e.Graphics.FillRectangle(oBrush, oBounds);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_Style.Border != eBorderType.None)
            {
                using (Pen oPen = new Pen(_Style.BorderColor.Resolve(SystemColors.ControlDark)))
                    e.Graphics.DrawRectangle(oPen, 0, 0, Width - 1, Height - 1);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Color oFore = _Style.ForeColor.Resolve(Color.Empty);
            if (!oFore.IsEmpty)
                ForeColor = oFore;
        }
    }

    /// <summary>
    /// A push button that can show a checked (pressed) state.
    /// </summary>
    [ToolboxItem(true)]
    public class ButtonX : Button
    {
        private bool _Checked = false;

        public ButtonX()
        {
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        public eButtonColor ColorTable { get; set; } = eButtonColor.Default;

        /// <summary>A checked button is drawn pressed.</summary>
        [DefaultValue(false)]
        public bool Checked
        {
            get { return _Checked; }
            set
            {
                _Checked = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Clicks the button from code.
        /// </summary>
        public new virtual void PerformClick()
        {
            base.PerformClick();
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (_Checked)
            {
                using (Pen oPen = new Pen(SystemColors.Highlight, 2))
                    pevent.Graphics.DrawRectangle(oPen, 1, 1, Width - 3, Height - 3);
            }
        }
    }

    /// <summary>
    /// The form the ribbon windows derive from.
    /// </summary>
    public class RibbonForm : Form
    {
        /// <summary>Glass frame of the window; plain frames are drawn here.</summary>
        [DefaultValue(true)]
        public bool EnableGlass { get; set; } = true;
    }
}

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// Stands in for DevComponents' ProgressBarX: a progress bar.
    /// </summary>
    [ToolboxItem(true)]
    public class ProgressBarX : ProgressBar
    {
    }
}

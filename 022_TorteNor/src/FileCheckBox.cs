/*
 * Draws a checkbox control as one of four resource images, chosen by CheckedStatus, and adds a
 * gold outline while the mouse is over it. The CheckedStatus and MouseOverButton setters repaint
 * only when the value actually changes. Mouse movement sets the hover flag and leaving the control
 * clears it. OnPaint reads both values, so the hover flag picks the image draw mode as well as
 * whether the outline is drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.WinTree;
using Infralution.Controls.VirtualTree;
using LorneTor;
using TORTALIX.General;

namespace TorteNor
{
    public class FileCheckBox : Control
    {
        /// <summary>
        /// Backing field for CheckedStatus; OnPaint switches on it to choose the image.
        /// </summary>
        private FileCheckedStatus _CheckedStatus;
        private bool _MouseOverButton;

        [System.ComponentModel.DefaultValue(typeof(FileCheckedStatus), "UnChecked")]
        public FileCheckedStatus CheckedStatus
        {
            get
            {
                return this._CheckedStatus;
            }
            set
            {
                // Returning early on an unchanged value avoids a needless Invalidate and repaint.
                if (_CheckedStatus == value)
                {
                    return;
                }
                _CheckedStatus = value;
                Invalidate();
            }
        }

        protected bool MouseOverButton
        {
            get
            {
                return this._MouseOverButton;
            }
            set
            {
                if (_MouseOverButton == value)
                {
                    return;
                }
                _MouseOverButton = value;
                Invalidate();
            }
        }

        /// <summary>
        /// This fires on every movement inside the control, but the setter repaints only on the
        /// first move after the mouse enters.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            MouseOverButton = true;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            MouseOverButton = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Draw checkbox
            ImageDrawMode Mode;
            // The hover flag selects Rollover mode, so the image itself changes as well as the
            // outline drawn below.
            if (MouseOverButton)
            {
                Mode = ImageDrawMode.Rollover;
            }
            else
            {
                Mode = ImageDrawMode.Normal;
            }
            switch (CheckedStatus)
            {
                case FileCheckedStatus.UnChecked:

                    DrawTools.DrawImage(e.Graphics, Properties.Resources.CheckBoxCross13, 0,0, Mode);
                    break;

                case FileCheckedStatus.UnCheckedPartially:

                    DrawTools.DrawImage(e.Graphics, Properties.Resources.CheckBoxCrossGray13, 0, 0, Mode);
                    break;

                case FileCheckedStatus.Checked:

                    DrawTools.DrawImage(e.Graphics, Properties.Resources.CheckBoxTick13, 0, 0, Mode);
                    break;

                case FileCheckedStatus.CheckedPartially:

                    DrawTools.DrawImage(e.Graphics, Properties.Resources.CheckBoxTickGray13, 0, 0, Mode);
                    break;

                default:

                    // A status value outside the four handled members makes painting fail instead
                    // of leaving the control blank.
                    throw new Exception("Unhandled state");
            }
            // The outline is drawn after the image so it sits on top of it.
            if (MouseOverButton)
            { 
                using (Brush brush = new SolidBrush(Color.Gold))
                {
                    using (Pen pen = new Pen(brush))
                    {
                        pen.Width = 2;
                        // The rectangle is inset by 2 pixels on each edge, so for a 17x17 client
                        // area it spans 2..15, keeping the 2-pixel pen inside the control.
                        e.Graphics.DrawRectangle(pen, new Rectangle(2, 2, ClientSize.Width - 4, ClientSize.Height - 4));
                    }
                }
            }
        }
    }
}

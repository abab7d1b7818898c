using TORTALIX.General;
using LorneTor;
using Infralution.Controls;
using Infralution.Controls.VirtualTree;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace TorteNor
{
    /// <summary>
    /// Static renderer for a sync pair: left location icon, direction arrow, right location icon,
    /// then paths, description and status text inside the given rectangle.
    /// </summary>
    public static class DrawSyncPair
    {
        static DrawSyncPair()
        {
            _LeftColor = Color.Red;
            _RightColor = Color.Green;
            _StatusImageIndex = 0;
        }

        private static Color _LeftColor = Color.Red;
        public static Color LeftColor
        {
            get { return _LeftColor; }
            set { _LeftColor = value; }
        }

        private static Color _RightColor = Color.Green;
        public static Color RightColor
        {
            get { return _RightColor; }
            set { _RightColor = value; }
        }

        private static int _StatusImageIndex = 0;
        /// <summary>
        /// Advances the animation frame used by GetStatusImage; it cycles 0,1,2,3,0 so the frame
        /// switches below always find a matching case.
        /// </summary>
        public static void IncStatusImageIndex()
        {
            _StatusImageIndex++;
            if (_StatusImageIndex > 3)
                _StatusImageIndex = 0;
        }

        /// <summary>
        /// Returns null for SyncPairStatus.None so nothing is drawn; PreparingPlan and
        /// Synchronizing pick one of four frames from _StatusImageIndex, and any other status
        /// throws.
        /// </summary>
        private static Image GetStatusImage(SyncPairStatus Status)
        {
            switch (Status)
            {
                case SyncPairStatus.None:
                    return null;
                case SyncPairStatus.PreparingPlan:
                    switch (_StatusImageIndex)
                    {
                        case 0:
                            return Properties.Resources.SyncPlanning1;
                        case 1:
                            return Properties.Resources.SyncPlanning2;
                        case 2:
                            return Properties.Resources.SyncPlanning3;
                        case 3:
                            return Properties.Resources.SyncPlanning4;
                        default:
                            throw new Exception("DrawStatusImage: Unrecognized Case");
                    }
                case SyncPairStatus.Synchronizing:
                    switch (_StatusImageIndex)
                    {
                        case 0:
                            return Properties.Resources.SyncRunning1;
                        case 1:
                            return Properties.Resources.SyncRunning2;
                        case 2:
                            return Properties.Resources.SyncRunning3;
                        case 3:
                            return Properties.Resources.SyncRunning4;
                        default:
                            throw new Exception("DrawStatusImage: Unrecognized Case");
                    }
                default:
                    throw new Exception("DrawStatusImage: Unrecognized Case");
            }
        }

        /// <summary>
        /// NoItems is not read in this method. The left icon's size sets the height used for every
        /// vertical position below, so leftImage must not be null.
        /// </summary>
        public static void Draw(SyncPair SyncPair,
                                SyncPairImageSize Size, 
                                Graphics DrawingSurface, 
                                Rectangle Rect, 
                                Font Font,
                                bool ShowDescription,
                                bool ShowLogic,
                                bool ShowStatus,
                                bool Enabled,
                                int NoItems,
                                SyncLogic CustomSyncLogic,
                                string LeftFileName,
                                string RightFileName)
        {
            // With status shown, a pair that is disabled or unlicensed is drawn greyed even if the
            // caller passed Enabled as true.
            if (ShowStatus)
            {
                if (!SyncPair.Enabled || !SyncPair.Licensed)
                    Enabled = false;
            }

            ImageDrawMode imageDrawMode;
            Color foreColor;
            if (Enabled)
            {
                imageDrawMode = ImageDrawMode.Normal;
                foreColor = SystemColors.WindowText;
            }
            else
            {
                imageDrawMode = ImageDrawMode.Disabled;
                foreColor = SystemColors.GrayText;
            }

            // The true/false argument selects the left or right variant of the location image.
            Image leftImage = SyncLocationImage.GetImage(SyncPair.LeftSyncLocation.ImageType, Size, true);

            // Each side's icon is greyed on its own when status is shown and that location is
            // NotAvailable.
            if (Enabled)
                if (!ShowStatus || (SyncPair.LeftSyncLocation.Status != SyncLocationStatus.NotAvailable))
                    imageDrawMode = ImageDrawMode.Normal;
                else
                    imageDrawMode = ImageDrawMode.Disabled;
            else
                imageDrawMode = ImageDrawMode.Disabled;

            // The left icon is drawn at x = 0, not at Rect.Left, so it assumes a rectangle that
            // starts at the left edge of the surface.
            DrawTools.DrawImage(DrawingSurface, leftImage, 0, Rect.Top, imageDrawMode);

            Image leftTransformImage;
            if (SyncPair.HaveTransforms)
            {
                leftTransformImage = TransformsUI.GetLocationImage(SyncPair.SyncTransforms, Size, true);
                if (leftTransformImage != null)
                    DrawTools.DrawImage(DrawingSurface, leftTransformImage, 0, Rect.Top + leftImage.Height - leftTransformImage.Height, imageDrawMode);
            }

            Image rightImage = SyncLocationImage.GetImage(SyncPair.RightSyncLocation.ImageType, Size, false);

            if (Enabled)
                if (!ShowStatus || (SyncPair.RightSyncLocation.Status != SyncLocationStatus.NotAvailable))
                    imageDrawMode = ImageDrawMode.Normal;
                else
                    imageDrawMode = ImageDrawMode.Disabled;
            else
                imageDrawMode = ImageDrawMode.Disabled;

            DrawTools.DrawImage(DrawingSurface, rightImage, Rect.Right - rightImage.Width, Rect.Top, imageDrawMode);

            if (SyncPair.HaveTransforms)
            {
                leftTransformImage = TransformsUI.GetLocationImage(SyncPair.SyncTransforms, Size, false);
                if (leftTransformImage != null)
                    DrawTools.DrawImage(DrawingSurface, leftTransformImage, Rect.Right - rightImage.Width, Rect.Top + leftImage.Height - leftTransformImage.Height, imageDrawMode);
            }

            if (ShowLogic)
            {
                Image syncIcon;
                SyncLogic SyncLogic;

                // A non-null CustomSyncLogic overrides the pair's own logic, so the arrow can show
                // a direction other than the stored one.
                if (CustomSyncLogic != null)
                    SyncLogic = CustomSyncLogic;
                else
                    SyncLogic = SyncPair.SyncLogic;

                switch (SyncLogic.SyncDirection)
                {
                    case SyncDirectionType.None:
                        syncIcon = null;
                        break;

                    case SyncDirectionType.Both:
                        if (SyncPair.HaveTransforms)
                            syncIcon = Properties.Resources.ArrowSyncBothTransform;
                        else
                            syncIcon = Properties.Resources.ArrowSyncBoth;
                        break;

                    case SyncDirectionType.LeftToRight:
                        if (SyncPair.HaveTransforms)
                            syncIcon = Properties.Resources.ArrowSyncRightTransform;
                        else
                            syncIcon = Properties.Resources.ArrowSyncRight;
                        break;

                    case SyncDirectionType.RightToLeft:
                        if (SyncPair.HaveTransforms)
                            syncIcon = Properties.Resources.ArrowSyncLeftTransform;
                        else
                            syncIcon = Properties.Resources.ArrowSyncLeft;
                        break;

                    default:
                        throw new Exception("DrawSyncPair 'Draw': Unrecognized Case");
                }

                if (leftImage != null && syncIcon != null)
                {
                    // Centres the arrow across the full width and within the icon row's height.
                    Point pos = DrawTools.CalcAlignPosition(new Size(Rect.Width, leftImage.Height), syncIcon.Size, ContentAlignment.MiddleCenter);
                    // The arrow stays normal while the pair is being checked, even before it is
                    // known to be available.
                    if (Enabled)
                        if (SyncPair.Available || SyncPair.Checking)
                            imageDrawMode = ImageDrawMode.Normal;
                        else
                            imageDrawMode = ImageDrawMode.Disabled;
                    else
                        imageDrawMode = ImageDrawMode.Disabled;

                    DrawTools.DrawImage(DrawingSurface, syncIcon, pos.X, Rect.Top + pos.Y, imageDrawMode);
                }
            }

            Image statusImage = GetStatusImage(SyncPair.Status);
            if (statusImage != null)
            {
                // The status animation is centred in the same spot as the arrow and drawn over it,
                // with no disabled mode.
                Point pos = DrawTools.CalcAlignPosition(new Size(Rect.Width, leftImage.Height), statusImage.Size, ContentAlignment.MiddleCenter);
                DrawTools.DrawImage(DrawingSurface, statusImage, pos.X, Rect.Top + pos.Y);
            }

            int textOffsetX = leftImage.Width;

            int margin = 5;

            // The space between the two icons, less two margins, is split into thirds: left path,
            // description, right path. Example: width 400 with 48px icons gives (400-96-10)/3 =
            // 98.
            int textWidth = (Rect.Width - leftImage.Width * 2 - margin * 2) / 3;

            int textHeight = leftImage.Height - margin * 2;

            // The description is drawn only for the large size.
            if ((ShowDescription) && (Size == SyncPairImageSize.Large))
            {
                string Text = SyncPair.Description;
                if (!Enabled)
                    Text += " (Not Enabled)";

                using (Brush brush = new SolidBrush(foreColor))
                {
                    StringFormat format = new StringFormat();
                    format.Alignment = StringAlignment.Center;
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    // The description is narrowed by four margins so it does not touch the path
                    // columns; NoWrap keeps it on one line.
                    int descriptionWidth = textWidth - (margin * 4);
                    int descriptionStartX = DrawTools.CalcAlignPosition(Rect.Size, new Size(descriptionWidth, 0), ContentAlignment.TopCenter).X;
                    DrawingSurface.DrawString(Text, Font, brush, new RectangleF(descriptionStartX, Rect.Top + margin, descriptionWidth, textHeight), format);
                }
            }

            if (Enabled)
            {
                if (!ShowStatus || (SyncPair.LeftSyncLocation.Status != SyncLocationStatus.NotAvailable))
                {
                    foreColor = LeftColor;
                }
                else
                {
                    foreColor = SystemColors.GrayText;
                }
            }
            else
            {
                foreColor = SystemColors.GrayText;
            }

            int statusHeight = Font.Height;

            using (Brush brush = new SolidBrush(foreColor))
            {
                string fileDisplay = SyncPair.LeftSyncLocation.Path;
                // An empty path shows a placeholder; otherwise a non-empty LeftFileName replaces
                // the path.
                if (fileDisplay == string.Empty)
                    fileDisplay = "(Location Not Set)";
                else if (LeftFileName != string.Empty)
                    fileDisplay = LeftFileName;

                DrawingSurface.DrawString(fileDisplay,
                                          Font,
                                          brush,
                                          new RectangleF(textOffsetX + margin, Rect.Top + margin, textWidth, textHeight));
            }

            if (Enabled)
            {
                if (!ShowStatus || (SyncPair.RightSyncLocation.Status != SyncLocationStatus.NotAvailable))
                {
                    foreColor = RightColor;
                }
                else
                {
                    foreColor = SystemColors.GrayText;
                }
            }
            else
            {
                foreColor =  SystemColors.GrayText;
            }
                
                
            using (Brush brush = new SolidBrush(foreColor))
            {
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Far;
                // Right path text is right-aligned in a column that ends one margin before the
                // right icon.
                string fileDisplay = SyncPair.RightSyncLocation.Path;
                if (fileDisplay == string.Empty)
                    fileDisplay = "(Location Not Set)";
                else if (RightFileName != string.Empty)
                    fileDisplay = RightFileName;

                
                DrawingSurface.DrawString(fileDisplay,
                                          Font,
                                          brush,
                                          new RectangleF(Rect.Right - rightImage.Width - margin - textWidth, Rect.Top + margin, textWidth, textHeight),
                                          format);
                
            }

            // Everything below is status text, so it is skipped when ShowStatus is false.
            if (!ShowStatus)
                return;

            if (Size == SyncPairImageSize.Large)
            {
                // When disabled, foreColor still holds GrayText from the right path step.
                if (Enabled)
                {
                    foreColor = SystemColors.ControlDarkDark;
                }
                using (Brush brush = new SolidBrush(foreColor))
                {
                    DrawingSurface.DrawString(SyncPair.LeftSyncLocation.StatusDisplay,
                                              Font,
                                              brush,
                                              new RectangleF(textOffsetX + margin, Rect.Bottom - margin - statusHeight, textWidth, statusHeight));

                    StringFormat format = new StringFormat();
                    format.Alignment = StringAlignment.Far;
                    DrawingSurface.DrawString(SyncPair.RightSyncLocation.StatusDisplay,
                                              Font,
                                              brush,
                                              new RectangleF(Rect.Right - rightImage.Width - margin - textWidth, Rect.Bottom - margin - statusHeight, textWidth, statusHeight),
                                              format);

                    string Text = SyncPair.StatusText;
                    // With no explicit status text, the line falls back to the last run's start
                    // time and successful item count, and stays empty if there is no run.
                    if (Text == string.Empty)
                    {
                        SyncRunPair LastSync = SyncPair.GetLastSync();
                        if (LastSync != null)
                            Text = "Last Synchronized at " + DateTools.ToString(LastSync.RunStarted) + " with " + LastSync.ItemsSuccessful.ToString();
                    }

                    if (Text != string.Empty)
                    {
                        format = new StringFormat();
                        format.Alignment = StringAlignment.Center;
                        // This line spans the full width along the bottom and can overlap the two
                        // location status strings.
                        DrawingSurface.DrawString(Text,
                                                  Font,
                                                  brush,
                                                  new RectangleF(0, Rect.Bottom - margin - statusHeight, Rect.Width, statusHeight),
                                                  format);
                    }
                }
            }
            
        }

        public static void Draw(SyncPair SyncPair,
                        SyncPairImageSize Size,
                        Graphics DrawingSurface,
                        Rectangle Rect,
                        Font Font,
                        bool ShowDescription,
                        bool ShowLogic,
                        bool ShowStatus)
        {
            // These overloads pass Enabled = true, no custom logic and empty file names, so the
            // stored paths are shown.
            DrawSyncPair.Draw(SyncPair, Size, DrawingSurface, Rect, Font, ShowDescription, ShowLogic, ShowStatus, true, 0, null, string.Empty, string.Empty);
        }

        public static void Draw(SyncPair SyncPair,
                        SyncPairImageSize Size,
                        Graphics DrawingSurface,
                        Rectangle Rect,
                        Font Font,
                        bool ShowDescription,
                        bool ShowLogic,
                        bool ShowStatus,
                        int NoItems)
        {
            DrawSyncPair.Draw(SyncPair, Size, DrawingSurface, Rect, Font, ShowDescription, ShowLogic, ShowStatus, true, NoItems, null, string.Empty, string.Empty);
        }

        private static SyncPairTreeTypeEditor _TreeTypeEditor = null;
        /// <summary>
        /// Created on first access and shared after that.
        /// </summary>
        public static SyncPairTreeTypeEditor TreeTypeEditor
        {
            get
            {
                if (_TreeTypeEditor == null)
                    _TreeTypeEditor = new SyncPairTreeTypeEditor();
                return _TreeTypeEditor;
            }
        }
    }

    /// <summary>
    /// Grid cell editor that paints a SyncPair value using the large layout with description and
    /// arrow.
    /// </summary>
    public class SyncPairTreeTypeEditor : StandardValueEditor
    {
        private bool _ShowStatus = true;

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public bool ShowStatus
        {
            get { return _ShowStatus; }
            set { _ShowStatus = value; }
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            // The context is expected to be a virtual tree CellWidget; the tree's font is used for
            // the text.
            CellWidget cell = (CellWidget)e.Context;
            DrawSyncPair.Draw((SyncPair)e.Value, 
                              SyncPairImageSize.Large, 
                              e.Graphics, 
                              e.Bounds, 
                              cell.Tree.Font,
                              true,
                              true,
                              this.ShowStatus);
        }
    }
}

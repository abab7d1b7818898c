using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace TORTALIX.General
{
    /// <summary>
    /// Drawing helpers: placing objects, measuring text, shapes, image effects and colours.
    /// </summary>
    public static class DrawTools
    {
        #region Positions

        /// <summary>
        /// Top left position of an object of ObjectSize aligned within a container of
        /// ContainerSize, inside its padding, moved by OffsetX and OffsetY.
        /// </summary>
        public static Point CalcAlignPosition(Size ContainerSize, Padding Padding, Size ObjectSize, ContentAlignment Alignment, int OffsetX, int OffsetY)
        {
            int Left = Padding.Left;
            int Top = Padding.Top;
            int Width = ContainerSize.Width - Padding.Horizontal;
            int Height = ContainerSize.Height - Padding.Vertical;
            int X, Y;

            switch (Alignment)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    X = Left + (Width - ObjectSize.Width) / 2;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    X = Left + Width - ObjectSize.Width;
                    break;
                default:
                    X = Left;
                    break;
            }
            switch (Alignment)
            {
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    Y = Top + (Height - ObjectSize.Height) / 2;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    Y = Top + Height - ObjectSize.Height;
                    break;
                default:
                    Y = Top;
                    break;
            }
            return new Point(X + OffsetX, Y + OffsetY);
        }

        public static Point CalcAlignPosition(Size ContainerSize, Padding Padding, Size ObjectSize, ContentAlignment Alignment)
        {
            return CalcAlignPosition(ContainerSize, Padding, ObjectSize, Alignment, 0, 0);
        }

        public static Point CalcAlignPosition(Size ContainerSize, Size ObjectSize, ContentAlignment Alignment)
        {
            return CalcAlignPosition(ContainerSize, Padding.Empty, ObjectSize, Alignment, 0, 0);
        }

        /// <summary>
        /// Moves (and if need be shrinks) Bounds so that it lies wholly inside Container.
        /// </summary>
        public static Rectangle MoveObjectToBeInContainer(Rectangle Bounds, Rectangle Container)
        {
            Rectangle Result = Bounds;
            if (Result.Width > Container.Width) Result.Width = Container.Width;
            if (Result.Height > Container.Height) Result.Height = Container.Height;
            if (Result.Right > Container.Right) Result.X = Container.Right - Result.Width;
            if (Result.Bottom > Container.Bottom) Result.Y = Container.Bottom - Result.Height;
            if (Result.Left < Container.Left) Result.X = Container.Left;
            if (Result.Top < Container.Top) Result.Y = Container.Top;
            return Result;
        }

        public static void MovePath(GraphicsPath Path, int X, int Y)
        {
            using (Matrix M = new Matrix())
            {
                M.Translate(X, Y);
                Path.Transform(M);
            }
        }

        /// <summary>
        /// Rotates the path about the centre of its bounds.
        /// </summary>
        public static void RotatePath(GraphicsPath Path, float Angle)
        {
            RectangleF Bounds = Path.GetBounds();
            using (Matrix M = new Matrix())
            {
                M.RotateAt(Angle, new PointF(Bounds.Left + Bounds.Width / 2, Bounds.Top + Bounds.Height / 2));
                Path.Transform(M);
            }
        }

        #endregion

        #region Text

        /// <summary>
        /// Average width of a character of the font, in pixels.
        /// </summary>
        public static int StandardCharWidth(Graphics Graphics, Font Font)
        {
            const string Sample = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
            SizeF Size = Graphics.MeasureString(Sample, Font);
            return (int)Math.Round(Size.Width / Sample.Length);
        }

        /// <summary>
        /// How many characters of Text, from its start, fit on one line of MaxWidth pixels.
        /// </summary>
        public static int CharactersFit(string Text, Graphics Graphics, Font Font, int MaxWidth)
        {
            if (string.IsNullOrEmpty(Text)) return 0;
            using (StringFormat Format = new StringFormat(StringFormat.GenericTypographic))
            {
                Format.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.MeasureTrailingSpaces;
                Format.Trimming = StringTrimming.Character;
                int Chars, Lines;
                Graphics.MeasureString(Text, Font, new SizeF(MaxWidth, Font.GetHeight(Graphics) * 1.5f), Format, out Chars, out Lines);
                return Chars;
            }
        }

        /// <summary>
        /// The size Text needs, word wrapped, starting from StartSize and kept between MinSize and
        /// MaxSize. Expand says which way the size may grow: Width (one line as wide as needed),
        /// Height (the start width, as many lines as needed) or Both (wider first, then taller).
        /// </summary>
        public static Size CalculateTextSize(string Text, Graphics Graphics, Font Font, Size StartSize, Size MinSize, Size MaxSize, ExpandableType Expand, out int CharsFitted, out int LinesFilled)
        {
            int Width;
            if (Expand == ExpandableType.Height)
            {
                Width = StartSize.Width;
            }
            else
            {
                SizeF OneLine = Graphics.MeasureString(Text ?? string.Empty, Font);
                Width = (int)Math.Ceiling(OneLine.Width);
            }
            Width = Math.Max(Width, MinSize.Width);
            Width = Math.Min(Width, MaxSize.Width);
            int MaxHeight = Expand == ExpandableType.Width ? Math.Max(StartSize.Height, MinSize.Height) : MaxSize.Height;
            SizeF Needed = Graphics.MeasureString(Text ?? string.Empty, Font, new SizeF(Width, MaxHeight), StringFormat.GenericDefault, out CharsFitted, out LinesFilled);
            int Height = (int)Math.Ceiling(Needed.Height);
            Height = Math.Max(Height, MinSize.Height);
            Height = Math.Min(Height, MaxSize.Height);
            return new Size(Width, Height);
        }

        #endregion

        #region Shapes

        private static GraphicsPath RoundedRectanglePath(Rectangle Rect, int Radius)
        {
            GraphicsPath Path = new GraphicsPath();
            int D = Math.Max(1, Math.Min(Radius * 2, Math.Min(Rect.Width, Rect.Height)));
            Path.AddArc(Rect.Left, Rect.Top, D, D, 180, 90);
            Path.AddArc(Rect.Right - D, Rect.Top, D, D, 270, 90);
            Path.AddArc(Rect.Right - D, Rect.Bottom - D, D, D, 0, 90);
            Path.AddArc(Rect.Left, Rect.Bottom - D, D, D, 90, 90);
            Path.CloseFigure();
            return Path;
        }

        /// <summary>
        /// Draws the shape that Attributes describe, filling it and then drawing its outline, inside
        /// Bounds.
        /// </summary>
        public static void DrawShape(Graphics Graphics, Rectangle Bounds, ShapeAttributes Attributes)
        {
            if (Attributes == null || !Attributes.Visible) return;
            Rectangle Rect = new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width - 1, Bounds.Height - 1);
            if (Rect.Width <= 0 || Rect.Height <= 0) return;

            using (Pen LinePen = new Pen(Attributes.LineColor, Math.Max(Attributes.LineWidth, 1)))
            {
                LinePen.DashStyle = Attributes.LineDashStyle;
                switch (Attributes.Shape)
                {
                    case ShapeType.LineTop:
                        if (Attributes.LineWidth > 0) Graphics.DrawLine(LinePen, Rect.Left, Rect.Top, Rect.Right, Rect.Top);
                        return;
                    case ShapeType.LineBottom:
                        if (Attributes.LineWidth > 0) Graphics.DrawLine(LinePen, Rect.Left, Rect.Bottom, Rect.Right, Rect.Bottom);
                        return;
                    case ShapeType.LineLeft:
                        if (Attributes.LineWidth > 0) Graphics.DrawLine(LinePen, Rect.Left, Rect.Top, Rect.Left, Rect.Bottom);
                        return;
                    case ShapeType.LineRight:
                        if (Attributes.LineWidth > 0) Graphics.DrawLine(LinePen, Rect.Right, Rect.Top, Rect.Right, Rect.Bottom);
                        return;
                }

                using (GraphicsPath Path = new GraphicsPath())
                {
                    if (Attributes.Shape == ShapeType.Elipse)
                        Path.AddEllipse(Rect);
                    else if (Attributes.Shape == ShapeType.RoundedRectangle)
                        Path.AddPath(RoundedRectanglePath(Rect, Attributes.CornerRadius), false);
                    else
                        Path.AddRectangle(Rect);

                    SmoothingMode OldMode = Graphics.SmoothingMode;
                    if (Attributes.Shape != ShapeType.Rectangle)
                        Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    try
                    {
                        FillPath(Graphics, Path, Rect, Attributes);
                        if ((Attributes.Effects & GraphicEffects.Glow) == GraphicEffects.Glow)
                        {
                            using (Pen GlowPen = new Pen(Color.FromArgb(80, Color.White), 3))
                                Graphics.DrawPath(GlowPen, Path);
                        }
                        if (Attributes.LineWidth > 0)
                            Graphics.DrawPath(LinePen, Path);
                    }
                    finally
                    {
                        Graphics.SmoothingMode = OldMode;
                    }
                }
            }
        }

        private static void FillPath(Graphics Graphics, GraphicsPath Path, Rectangle Rect, ShapeAttributes Attributes)
        {
            switch (Attributes.Fill)
            {
                case FillStyle.GradientLinear:
                    using (LinearGradientBrush Brush = new LinearGradientBrush(Rect, Attributes.GradientStartColor, Attributes.GradientEndColor, Attributes.LinearGradientMode))
                        Graphics.FillPath(Brush, Path);
                    break;
                case FillStyle.GradientPath:
                    using (PathGradientBrush Brush = new PathGradientBrush(Path))
                    {
                        Brush.CenterColor = Attributes.GradientStartColor;
                        Brush.SurroundColors = new Color[] { Attributes.GradientEndColor };
                        Graphics.FillPath(Brush, Path);
                    }
                    break;
                case FillStyle.Shiny:
                    // The gradient fill with a lighter band over the top half.
                    using (LinearGradientBrush Brush = new LinearGradientBrush(Rect, Attributes.GradientStartColor, Attributes.GradientEndColor, Attributes.LinearGradientMode))
                        Graphics.FillPath(Brush, Path);
                    int Alpha = Math.Max(0, Math.Min(255, 60 + Attributes.ShineIntensity));
                    Rectangle TopHalf = new Rectangle(Rect.Left, Rect.Top, Rect.Width, Math.Max(1, Rect.Height / 2));
                    using (LinearGradientBrush Shine = new LinearGradientBrush(TopHalf, Color.FromArgb(Alpha, Color.White), Color.FromArgb(0, Color.White), LinearGradientMode.Vertical))
                    {
                        Region OldClip = Graphics.Clip;
                        Graphics.SetClip(Path, CombineMode.Intersect);
                        Graphics.FillRectangle(Shine, TopHalf);
                        Graphics.Clip = OldClip;
                    }
                    break;
                default:
                    using (SolidBrush Brush = new SolidBrush(Attributes.FillColor))
                        Graphics.FillPath(Brush, Path);
                    break;
            }
        }

        #endregion

        #region Images

        private static Image DrawWithMatrix(Image Image, ColorMatrix Matrix)
        {
            Bitmap Result = new Bitmap(Image.Width, Image.Height, PixelFormat.Format32bppArgb);
            using (Graphics G = Graphics.FromImage(Result))
            using (ImageAttributes Attributes = new ImageAttributes())
            {
                Attributes.SetColorMatrix(Matrix);
                G.DrawImage(Image, new Rectangle(0, 0, Image.Width, Image.Height), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, Attributes);
            }
            return Result;
        }

        private static ColorMatrix GreyMatrix()
        {
            return new ColorMatrix(new float[][]
            {
                new float[] { 0.299f, 0.299f, 0.299f, 0, 0 },
                new float[] { 0.587f, 0.587f, 0.587f, 0, 0 },
                new float[] { 0.114f, 0.114f, 0.114f, 0, 0 },
                new float[] { 0, 0, 0, 1, 0 },
                new float[] { 0, 0, 0, 0, 1 },
            });
        }

        private static ColorMatrix BrightnessMatrix(int Amount)
        {
            float B = Amount / 100f;
            return new ColorMatrix(new float[][]
            {
                new float[] { 1, 0, 0, 0, 0 },
                new float[] { 0, 1, 0, 0, 0 },
                new float[] { 0, 0, 1, 0, 0 },
                new float[] { 0, 0, 0, 1, 0 },
                new float[] { B, B, B, 0, 1 },
            });
        }

        public static Image ImageToGreyScale(Image Image)
        {
            return DrawWithMatrix(Image, GreyMatrix());
        }

        /// <summary>
        /// A copy of the image lightened (positive Amount, in percent) or darkened (negative).
        /// </summary>
        public static Image ChangeImageBrightness(Image Image, int Amount)
        {
            return DrawWithMatrix(Image, BrightnessMatrix(Amount));
        }

        /// <summary>
        /// Draws the image at its own size: Disabled in grey, Rollover lightened.
        /// </summary>
        public static void DrawImage(Graphics Graphics, Image Image, int X, int Y, ImageDrawMode Mode = ImageDrawMode.Normal)
        {
            if (Image == null) return;
            switch (Mode)
            {
                case ImageDrawMode.Disabled:
                case ImageDrawMode.Rollover:
                    using (ImageAttributes Attributes = new ImageAttributes())
                    {
                        Attributes.SetColorMatrix(Mode == ImageDrawMode.Disabled ? GreyMatrix() : BrightnessMatrix(20));
                        Graphics.DrawImage(Image, new Rectangle(X, Y, Image.Width, Image.Height), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, Attributes);
                    }
                    break;
                default:
                    Graphics.DrawImage(Image, new Rectangle(X, Y, Image.Width, Image.Height));
                    break;
            }
        }

        /// <summary>
        /// The image scaled to fit Size; KeepAspectRatio keeps its proportions, centred.
        /// </summary>
        public static Image CreateThumbnail(Image Image, Size Size, bool KeepAspectRatio)
        {
            Bitmap Result = new Bitmap(Size.Width, Size.Height, PixelFormat.Format32bppArgb);
            Rectangle Dest = new Rectangle(Point.Empty, Size);
            if (KeepAspectRatio && Image.Width > 0 && Image.Height > 0)
            {
                double Scale = Math.Min((double)Size.Width / Image.Width, (double)Size.Height / Image.Height);
                Size Scaled = new Size((int)(Image.Width * Scale), (int)(Image.Height * Scale));
                Dest = new Rectangle(CalcAlignPosition(Size, Scaled, ContentAlignment.MiddleCenter), Scaled);
            }
            using (Graphics G = Graphics.FromImage(Result))
            {
                G.InterpolationMode = InterpolationMode.HighQualityBicubic;
                G.DrawImage(Image, Dest);
            }
            return Result;
        }

        /// <summary>
        /// A picture of the whole desktop (all screens if AllScreens, else the primary one).
        /// </summary>
        public static Image CaptureScreen(bool AllScreens)
        {
            Rectangle Bounds = AllScreens ? SystemInformation.VirtualScreen : Screen.PrimaryScreen.Bounds;
            Bitmap Result = new Bitmap(Bounds.Width, Bounds.Height, PixelFormat.Format32bppArgb);
            using (Graphics G = Graphics.FromImage(Result))
                G.CopyFromScreen(Bounds.Location, Point.Empty, Bounds.Size);
            return Result;
        }

        #endregion

        #region Colours

        public static Color ColorToGrey(Color Color)
        {
            int Grey = (int)Math.Round(Color.R * 0.299 + Color.G * 0.587 + Color.B * 0.114);
            return Color.FromArgb(Color.A, Grey, Grey, Grey);
        }

        /// <summary>
        /// The colour lightened towards white (positive Percent) or darkened towards black.
        /// </summary>
        public static Color ColorLightness(Color Color, int Percent)
        {
            double P = Math.Max(-100, Math.Min(100, Percent)) / 100.0;
            Func<int, int> Adjust = C => P >= 0 ? (int)Math.Round(C + (255 - C) * P) : (int)Math.Round(C * (1 + P));
            return Color.FromArgb(Color.A, Adjust(Color.R), Adjust(Color.G), Adjust(Color.B));
        }

        /// <summary>
        /// The named web colours (no system colours, no Transparent), sorted by hue, then
        /// saturation, then brightness.
        /// </summary>
        public static List<Color> GetColorsSorted()
        {
            List<Color> Colors = new List<Color>();
            foreach (KnownColor Known in Enum.GetValues(typeof(KnownColor)))
            {
                Color C = Color.FromKnownColor(Known);
                if (C.IsSystemColor || C.A < 255) continue;
                Colors.Add(C);
            }
            Colors.Sort((A, B) =>
            {
                int Result = A.GetHue().CompareTo(B.GetHue());
                if (Result == 0) Result = A.GetSaturation().CompareTo(B.GetSaturation());
                if (Result == 0) Result = A.GetBrightness().CompareTo(B.GetBrightness());
                return Result;
            });
            return Colors;
        }

        #endregion
    }
}

using TORTALIX.General;
using LorneTor;
using System.Collections.Generic;
using System.Drawing;

namespace TorteNor
{
    /// <summary>
    /// Builds file icons by extension, tinted per side, and caches the 16px ones.
    /// </summary>
    public static class DualFileIcons
    {
        static DualFileIcons()
        {
            _FileExtIcons = new Dictionary<string, FileExtIcon>();
        }

        static Dictionary <string, FileExtIcon> _FileExtIcons = null;


        public static Icon GetFileIcon16(string Extension, Side Side)
        {
            // Keys are lower case with the leading dots removed, so ".TXT" and "txt" share one
            // entry.
            Extension = Extension.ToLower().TrimStart(new char[] { '.' });
            FileExtIcon FileExtIcon;
            if (!_FileExtIcons.TryGetValue(Extension, out FileExtIcon))
            {
                FileExtIcon = new FileExtIcon();
                _FileExtIcons.Add(Extension, FileExtIcon);
            }

            Icon result = FileExtIcon.GetIconForSide(Side);

            if (result != null)
                return result;

            // A 16px icon is scaled down from the 32px tinted image and stored on the entry, so
            // each extension and side is built once.
            result = System.Drawing.Icon.FromHandle(((Bitmap)DrawTools.CreateThumbnail(GetFileImage32(Extension, Side), new Size(16, 16), false)).GetHicon());
            FileExtIcon.SetIconForSide(Side, result);
            return result;
        }

        public static Bitmap GetFileImage32(string Extension, Side Side)
        {
            Icon icon = FileTools.FileExtensionIcon(Extension);
            Image IconImage;
            // With no icon for the extension, a blank 32x32 bitmap is tinted instead.
            if (icon == null)
                IconImage = new Bitmap(32, 32);
            else
                IconImage = icon.ToBitmap();
            return ColorImage(IconImage, Side);
        }

        public static Icon GetFileIcon32(string Extension, Side Side)
        {
            // Not cached; each call builds a new icon.
            return Icon.FromHandle(GetFileImage32(Extension, Side).GetHicon());
        }

        private static Bitmap ColorImage(Image IconImage, Side Side)
        {
            // Greyscale first so that the tint, yellow for both, red for left and green for right,
            // replaces the original colours.
            Bitmap img = new Bitmap(DrawTools.ImageToGreyScale(IconImage));

            switch (Side)
            {
                case Side.Both:
                    img = new Bitmap(ColorConversion.ImageToYellow((Bitmap)img));
                    break;
                case Side.Left:
                    img = new Bitmap(ColorConversion.ImageToRed((Bitmap)img));
                    break;
                case Side.Right:
                    img = new Bitmap(ColorConversion.ImageToGreen((Bitmap)img));
                    break;
                default:
                    throw new System.Exception("Unrecognized Side (DualFileIcons.ColorIcon)");
            }

            return img;
        }

        private static Icon ColorIcon(Image IconImage, Side Side)
        {
            return Icon.FromHandle(ColorImage(IconImage, Side).GetHicon());
        }
    }

    /// <summary>
    /// Per-extension cache entry with one icon per side; a null entry means it has not been built
    /// yet.
    /// </summary>
    public class FileExtIcon
    {
        private Icon _IconBoth;
        public Icon IconBoth
        {
            get { return _IconBoth; }
            set { _IconBoth = value; }
        }
        
        private Icon _IconLeft;
        public Icon IconLeft
        {
            get { return _IconLeft; }
            set { _IconLeft = value; }
        }

        private Icon _IconRight;
        public Icon IconRight
        {
            get { return _IconRight; }
            set { _IconRight = value; }
        }

        public Icon GetIconForSide(Side Side)
        {
            switch (Side)
            { 
                case Side.Both:
                    return IconBoth;
                case Side.Left:
                    return IconLeft;
                case Side.Right:
                    return IconRight;
                default:
                    throw new System.Exception("Unknown Side: FileExtIcon.GetIconForSide");
            }
        }

        public void SetIconForSide(Side Side, Icon Icon)
        {
            switch (Side)
            {
                case Side.Both:
                    IconBoth = Icon;
                    break;
                case Side.Left:
                    IconLeft = Icon;
                    break;
                case Side.Right:
                    IconRight = Icon;
                    break;
                default:
                    throw new System.Exception("Unknown Side: FileExtIcon.SetIconForSide");
            }
        }
    }
}

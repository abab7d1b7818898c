using System.Drawing;
using System.Drawing.Imaging;

namespace TorteNor
{
	/// <summary>
	/// Tints a greyscale image: each colour channel is scaled, so the shading of the image stays and
	/// its colour becomes the tint.
	/// </summary>
	internal static class ColorConversion
	{
		public static Image ImageToRed(Bitmap Image)
		{
			return Tint(Image, 1f, 0.3f, 0.3f);
		}

		public static Image ImageToGreen(Bitmap Image)
		{
			return Tint(Image, 0.3f, 1f, 0.3f);
		}

		public static Image ImageToYellow(Bitmap Image)
		{
			return Tint(Image, 1f, 1f, 0.3f);
		}

		private static Image Tint(Bitmap Image, float Red, float Green, float Blue)
		{
			ColorMatrix Matrix = new ColorMatrix(new float[][]
			{
				new float[] { Red, 0, 0, 0, 0 },
				new float[] { 0, Green, 0, 0, 0 },
				new float[] { 0, 0, Blue, 0, 0 },
				new float[] { 0, 0, 0, 1, 0 },
				new float[] { 0, 0, 0, 0, 1 },
			});

			Bitmap Result = new Bitmap(Image.Width, Image.Height);
			using (Graphics g = Graphics.FromImage(Result))
			using (ImageAttributes Attributes = new ImageAttributes())
			{
				Attributes.SetColorMatrix(Matrix);
				g.DrawImage(Image, new Rectangle(0, 0, Image.Width, Image.Height), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, Attributes);
			}
			return Result;
		}
	}
}

using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using LorroTra.X;

namespace LorroTra
{
	/// <summary>
	/// Extensions of System.Drawing images.
	/// </summary>
	public static class BitmapExtensions
	{
		/// <summary>
		/// The image encoded in the given format; None (and a format GDI+ has no encoder for)
		/// gives PNG.
		/// </summary>
		public static byte[] ToByteArray(this Image image, ImageFormatType formatType = ImageFormatType.None)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				image.Save(stream, Imaging.GetImageFormat(formatType, ImageFormat.Png));
				return stream.ToArray();
			}
		}
	}
}

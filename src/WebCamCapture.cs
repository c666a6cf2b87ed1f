/*
 * Holds a bitmap field for camera capture. OpenCamera returns false for a negative index and true
 * otherwise. GetImage disposes and clears any held bitmap before returning the field. The license
 * is validated once, in a static constructor.
 */
namespace LorroTra
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Runtime.CompilerServices;
  
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class WebCamCapture
	{
		Bitmap image;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OpenCamera(int index)
		{
			if (index < 0) { return false; }
			try
			{
			}
			catch (Exception ex)
			{
				App.ReportException(ex);
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Bitmap GetImage()
		{
			if (image != null) { image.Dispose(); image = null; }
			return image;
		} 
	   
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WebCamCapture()
		{	
			image = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static WebCamCapture()
		{
			LicenseManager.Validate(typeof(WebCamCapture));
		}
	}
}

using System.Drawing;
using System.Runtime.CompilerServices;
using LorroTra.X;

namespace LorroTra
{
	/// <summary>
	/// Watchdog image source that captures the screen at DeviceIndex.
	/// </summary>
	public class ScreenCaptureManager : WatchDogImagesManager
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override Bitmap GetBitmap()
		{
			return Imaging.CreateScreenCaptureBitmap(DeviceIndex);
		}
	}
}

using System.Drawing;

namespace LorroTra
{
	/// <summary>
	/// Watch dog image source that takes its pictures from the camera at DeviceIndex.
	/// </summary>
	public class WebCamManager : WatchDogImagesManager
	{
		WebCamCapture camera;

		public override void Start()
		{
			if (!Enabled) return;
			camera = new WebCamCapture();
			if (!camera.OpenCamera(DeviceIndex)) return;
			base.Start();
		}

		protected override Bitmap GetBitmap()
		{
			return camera == null ? null : camera.GetImage();
		}
	}
}

/*
 * A user control wrapping a video capture element: OpenCamera picks a capture device by index,
 * then Play and Stop start and stop it while tracking whether it is running.
 */
using System.Windows;
using System.Windows.Controls;
using WPFMediaKit.DirectShow.Controls;

namespace LorroTra
{
    /// <summary>
    /// CameraCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class CameraCtrl : UserControl
    {
        #region private members

        /// <summary>
        /// Set only by Play and Stop; choosing a device in OpenCamera does not change it.
        /// </summary>
        private bool isPlaying;

        #endregion

        public bool IsPlaying
        {
            get => isPlaying;
        }

        public CameraCtrl()
        {
            isPlaying = false;
            InitializeComponent();
        }

        public bool OpenCamera(int index)
        {
            // Rejects negative or past-the-end indexes; with no capture devices present, every
            // index fails.
            if (index < 0 || index >= MultimediaUtil.VideoInputDevices.Length) return false;

            // Only selects the source by device name; Play must still be called.
            vcElement.VideoCaptureSource = MultimediaUtil.VideoInputDevices[index].Name;

            return true;
        }

        internal void Play()
        {
            this.vcElement.Play();
            isPlaying = true;
        }

        internal void Stop()
        {
            this.vcElement.Stop();
            isPlaying = false;
        }

    }
}

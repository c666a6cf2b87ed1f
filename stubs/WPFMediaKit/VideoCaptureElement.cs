// Stand-in for WPFMediaKit's camera capture (a camera): the list of video inputs is empty and
// the capture element keeps the source it is given and shows nothing.
using System.Windows;
using DirectShowLib;

namespace WPFMediaKit.DirectShow.Controls
{
    public static class MultimediaUtil
    {
        /// <summary>No camera is found.</summary>
        public static DsDevice[] VideoInputDevices
        {
            get { return new DsDevice[0]; }
        }
    }

    public class VideoCaptureElement : FrameworkElement
    {
        public string VideoCaptureSource { get; set; }

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}

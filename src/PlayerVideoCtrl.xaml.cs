/*
 * Wraps a mediaElement defined in the control's markup and passes Source, Play and Stop straight
 * through to it. It re-raises the element's MediaEnded and MediaFailed events as events of this
 * control, and SetAppeareance copies a PlayerEvent's border settings onto the frame.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    public partial class PlayerVideoCtrl : UserControl
    {
        public PlayerVideoCtrl()
        {
            InitializeComponent();
            // These handlers are attached once, after InitializeComponent has created
            // mediaElement, which would still be null before that call.
            mediaElement.MediaEnded += new RoutedEventHandler(mediaElement_MediaEnded);
            mediaElement.MediaFailed += new EventHandler<ExceptionRoutedEventArgs>(mediaElement_MediaFailed);
        }

        #region Events
        public event RoutedEventHandler MediaEnded;
        public event RoutedEventHandler MediaFailed;
        #endregion
        public Uri Source
        {
            get
            {
                return mediaElement.Source;
            }
            set
            {
                mediaElement.Source = value;
            }
        }

        public void Play()
        {
            mediaElement.Play();
        }
        public void Stop()
        {
            mediaElement.Stop();
        }

        public void SetAppeareance(PlayerEvent playerEvent)
        {
            if (playerEvent != null)
            {
                playerEvent.Border.Set(border);
                // The margin is half of MaxCorner; for example, a value of 20 gives a 10-unit
                // margin on every side.
                mediaElement.Margin = new Thickness(playerEvent.Border.CornerRadius.MaxCorner() / 2);
            }
        }


        /// <summary>
        /// ExceptionRoutedEventArgs derives from RoutedEventArgs, so it can pass through the
        /// RoutedEventHandler delegate unchanged, with this control as the sender.
        /// </summary>
        void mediaElement_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            if (MediaFailed != null)
                MediaFailed(this, e);
        }

        void mediaElement_MediaEnded(object sender, RoutedEventArgs e)
        {
            if (MediaEnded != null)
                MediaEnded(this, e);
        }
    }
}

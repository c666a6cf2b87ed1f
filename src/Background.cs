/*
 * Describes a background as one of several kinds (none, solid color, linear or radial gradient,
 * image file, video file) and turns it into a WPF brush on demand through GetBrush. For video,
 * GetBrush builds a MediaElement, wraps it in a VisualBrush, and wires handlers that loop playback
 * and track whether the video is playing; PlayVideo, PauseVideo and StopVideo act on that element
 * afterwards. A static CanPlayVideo flag is shared by all instances and raises a static event when
 * it changes, which each video-holding instance answers by pausing or resuming. Setters raise
 * PropertyChanged, and Newtonsoft attributes decide what goes into JSON.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Media.Imaging;

namespace LorroTra
{
    /// <summary>
    /// Signature of the static flag-change event; when raised from the CanPlayVideo setter the
    /// sender is always null, since no instance is involved.
    /// </summary>
    public delegate void CanPlayVideoChangedDelegate(object sender, bool value);
    public class Background : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region Static events
        /// <summary>
        /// Shared by every Background; starts true, so a new video plays as soon as it loads until
        /// something turns the flag off.
        /// </summary>
        private static bool canPlayVideo = true;
        public static event CanPlayVideoChangedDelegate CanPlayVideoChangedEvent;
        #endregion

        #region Properties
        /// <summary>
        /// Set only by the Video branch of GetBrush; while it is null, PlayVideo, PauseVideo and
        /// StopVideo do nothing.
        /// </summary>
        private MediaElement video = null;

        private BackgroundType backgroundType;
        /// <summary>
        /// Written to and read from JSON as the enum member name rather than its number.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public BackgroundType BackgroundType
        {
            get { return this.backgroundType; }
            set 
            {
                this.backgroundType = value;
                OnPropertyChanged("BackgroundType");
            }
        }
        private Color color;
        public Color Color
        {
            get { return this.color; }
            set
            {
                this.color = value;
                OnPropertyChanged("Color");
            }
        }
        private LinearGradientSettings linearGradient;
        public LinearGradientSettings LinearGradient
        {
            get
            {
                // Creates default settings on first read, so this getter never returns null and
                // GetBrush can use its Brush directly; the constructor leaves the field null until
                // then.
                if(this.linearGradient==null)this.linearGradient = new LinearGradientSettings();
                return this.linearGradient;
            }
            set 
            {
                this.linearGradient = value;
                OnPropertyChanged("LinearGradient");
            }
        }

        private RadialGradientSettings radialGradient;
        public RadialGradientSettings RadialGradient
        {
            get {
                if(this.radialGradient==null)this.radialGradient = new RadialGradientSettings();
                return this.radialGradient;
            }
            set { this.radialGradient = value; }
        }
        private string filePath;
        public string FilePath
        {
            get { return this.filePath; }
            set 
            {
                this.filePath = value;
                OnPropertyChanged("FilePath");
            }
        }
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Set true by PlayVideo and by the Loaded handler, false by StopVideo and MediaFailed.
        /// PauseVideo leaves it true, which is what lets the flag-change handler resume a paused
        /// video later.
        /// </summary>
        private bool isPlayingVideo = false;
        [System.ComponentModel.Browsable(false)]
        [Newtonsoft.Json.JsonIgnore]
        public bool IsPlayingVideo
        {
            get { return this.isPlayingVideo; }
        }

        [System.ComponentModel.Browsable(false)]
        [Newtonsoft.Json.JsonIgnore]
        public static bool CanPlayVideo
        {
            get { return Background.canPlayVideo; }
            set
            {
                // The event fires only on a real change, so setting the same value again raises
                // nothing.
                if (value != Background.canPlayVideo)
                {
                    Background.canPlayVideo = value;
                    if (Background.CanPlayVideoChangedEvent != null) Background.CanPlayVideoChangedEvent(null, value);
                }
            }
        }
        #endregion
        #region Constructor
        public Background()
        {
            this.video = null;
            this.backgroundType = LorroTra.BackgroundType.None;
            // A default Color has every channel zero, so the color starts fully transparent.
            this.color = new Color();
            this.linearGradient = null;
            this.radialGradient = null;
            this.filePath = null;
            this.isPlayingVideo = false;
        }
        #endregion
        #region Brush
        public System.Windows.Media.Brush GetBrush()
        {
            // Drops any earlier element on every call, so the Video branch below always builds a
            // fresh MediaElement and the null check there always passes; earlier elements are no
            // longer reachable through this object.
            video = null;
            if (this.backgroundType == LorroTra.BackgroundType.None)
            {
                return null;
            }
            else if (this.backgroundType == LorroTra.BackgroundType.Color)
            {
                return new SolidColorBrush(this.color);
            }
            else if (this.backgroundType == LorroTra.BackgroundType.LinearGradient)
            {
                return this.LinearGradient.Brush;
            }
            else if (this.backgroundType == LorroTra.BackgroundType.RadialGradient)
            {
                return this.RadialGradient.Brush;
            }
            else if (this.backgroundType == LorroTra.BackgroundType.Image)
            {
                // The resolved path must name an existing file that the image check accepts;
                // otherwise no brush is returned rather than an exception.
                string path = App.GetUrl(this.filePath);
                if (!X.IO.FileExists(path)) return null;
                if (!X.Imaging.IsImageFile_String(path)) return null;
                try
                {
                    // Any exception while building the bitmap is reported through App and turned
                    // into a null brush.
                    return new ImageBrush() { ImageSource = new BitmapImage(new Uri(path, UriKind.Relative)) };
                }
                catch (Exception e)
                {
                    App.ReportException(e);
                    return null;
                }
            }
            else if (this.backgroundType == LorroTra.BackgroundType.Video)
            {
                string path = App.GetUrl(this.FilePath);
                // Unlike the image case, only existence is checked; a file that cannot be played
                // shows up later through the MediaFailed handler.
                if (!X.IO.FileExists(path)) return null;
                try
                {
                    if (this.video == null)
                    {
                        this.video = new MediaElement();
                        this.video.ScrubbingEnabled = true;
                        this.video.IsMuted = false;
                        // Manual behaviors mean the element never starts or stops by itself when
                        // loaded or unloaded; playback happens only through the Play, Pause and
                        // Stop calls in this class.
                        this.video.UnloadedBehavior = MediaState.Manual;
                        this.video.LoadedBehavior = MediaState.Manual;
                        this.video.Loaded += new RoutedEventHandler(video_Loaded);
                        this.video.MediaEnded += new RoutedEventHandler(video_MediaEnded);
                        this.video.MediaFailed += new EventHandler<ExceptionRoutedEventArgs>(video_MediaFailed);
                        this.video.MediaOpened += new RoutedEventHandler(video_MediaOpened);
                        // Only a background that holds a video listens to the shared flag, once,
                        // until StopVideo lets it go.
                        Background.CanPlayVideoChangedEvent -= new CanPlayVideoChangedDelegate(Background_CanPlayVideoChangedEvent);
                        // Removing before adding works because delegates over the same instance
                        // method compare equal, so repeated GetBrush calls still leave exactly one
                        // handler per Background.
                        Background.CanPlayVideoChangedEvent += new CanPlayVideoChangedDelegate(Background_CanPlayVideoChangedEvent);
                    }
                    this.video.Source = new Uri(path, UriKind.Relative);
                    // The video is shown by painting the element through a VisualBrush; that same
                    // element is what the playback methods control.
                    return new VisualBrush() { Visual = this.video };
                }
                catch (Exception e)
                {
                    App.ReportException(e);
                    return null;
                }
            }
            // Any BackgroundType value not handled above yields no brush.
            return null;
        }
        #endregion
        #region Extra
        /// <summary>
        /// Detaches from the shared flag event first, then stops the element, clears its source and
        /// marks it not playing; any exception from the element is discarded, so nothing is thrown
        /// past the null check.
        /// </summary>
        public void StopVideo()
        {
            if (this.video == null) return;
            Background.CanPlayVideoChangedEvent -= new CanPlayVideoChangedDelegate(Background_CanPlayVideoChangedEvent);
            try
            {
                this.video.Stop();
                this.video.Source = null;
                this.isPlayingVideo = false;
            }
            catch { }
        }
        public void PauseVideo()
        {
            // Only a video background pauses, and IsPlayingVideo is left unchanged.
            if (this.BackgroundType != LorroTra.BackgroundType.Video) return;
            if (this.video != null)
            {
                try
                {
                    if (this.video.CanPause) this.video.Pause();
                }
                catch (Exception e)
                {
                    App.ReportException(e);
                }
            }
        }
        public void PlayVideo()
        {
            if (this.backgroundType != LorroTra.BackgroundType.Video) return;
            if (this.video != null)
            {
                try
                {
                    this.video.InvalidateVisual();
                    this.video.Play();
                    this.isPlayingVideo = true;
                }
                catch (Exception e)
                {
                    App.ReportException(e);
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns zero or one absolute path: the file path is included only when
        /// App.IsUserFilePath accepts it, whatever the BackgroundType.
        /// </summary>
        public List<string> GetUserFiles()
        {
            List<string> list = new List<string>();
            if (App.IsUserFilePath(this.FilePath)) list.Add(App.GetAbsoluteFilePath(FilePath));
            return list;
        }
        
        public override string ToString()
        {
            // The format string comes from the string table and receives the enum type name and
            // the current value; the result is then passed through App.ConfigText.
            string name = String.Format(Protection.StringTable.Get(20094), typeof(BackgroundType).Name, this.BackgroundType);
            return App.ConfigText(name);
        }

        /// <summary>
        /// Example: a playing video sees the flag go false and pauses, keeping IsPlayingVideo true;
        /// when the flag returns to true both conditions hold and it resumes. A video that was
        /// stopped or failed has IsPlayingVideo false and is paused instead.
        /// </summary>
        private void Background_CanPlayVideoChangedEvent(object sender, bool value)
        {
            if (this.BackgroundType != LorroTra.BackgroundType.Video) return;
            if(this.video==null)return;
            if (value && this.IsPlayingVideo)
            {
                this.PlayVideo();
            }
            else
            {
                this.PauseVideo();
            }
        }

        void video_MediaOpened(object sender, RoutedEventArgs e)
        {
        }

        void video_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // A failed video no longer counts as playing, so a later flag change to true does not
            // try to resume it.
            this.isPlayingVideo = false;
        }

        void video_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Rewinding to zero and playing again makes the video loop endlessly.
            this.video.Position = new TimeSpan(0);
            this.video.Play();
        }

        void video_Loaded(object sender, RoutedEventArgs e)
        {
            // Starts playback and marks it playing before checking the shared flag, so a video
            // loaded while the flag is off is paused at once yet still counts as playing and
            // resumes when the flag turns back on.
            this.video.Play();
            this.isPlayingVideo = true;
            if (!Background.CanPlayVideo)
            {
                this.video.Pause();
            }
        }
    }
}

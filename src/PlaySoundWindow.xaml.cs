/*
 * Plays one sound file in a modal WPF dialog with play, pause and stop buttons, a clickable
 * position slider and an hh:mm:ss readout. Execute builds the window from a file path, title and
 * volume and shows it. Once the window has loaded, AfterLoaded calls PlaySound, which resolves the
 * path and sets the title. It then either shows an error message or starts the MediaElement and
 * calls Pause on AppWindow.Instance. A 10 ms DispatcherTimer, started in the constructor, copies
 * the media position into the slider and the text until the dialog closes, and stopping, pausing,
 * reaching the end or closing call Resume on AppWindow.Instance when it exists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.IO;
using System.ComponentModel;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class PlaySoundWindow : AppDialog
    {
        #region Private Data..

        /// <summary>
        /// Feeds Timer_Tick from construction until AppDialog_Closed stops it and removes the
        /// handler.
        /// </summary>
        DispatcherTimer positionTimer = new DispatcherTimer();

        TextDictionary TextSoundFilePath;
        TextDictionary TextSoundTitle;

        double _dblAudioVolume;

        #endregion "Private Data.."

        #region Public Properties..

        public TextDictionary SoundFilePath
        {
            get { return TextSoundFilePath; }
            set { TextSoundFilePath = value; }
        }

        public TextDictionary SoundTitle
        {
            get { return TextSoundTitle; }
            set { TextSoundTitle = value; }
        }

        public double AudioVolume
        {
            get { return _dblAudioVolume; }
            set { _dblAudioVolume = value; }
        }


        #endregion "Public Properties.."

        #region Constructors..

        public PlaySoundWindow()
        {
            TextSoundFilePath = null;
            TextSoundTitle = null;

            // Default volume, within MediaElement's 0 to 1 range; the three-argument constructor
            // overwrites it after this constructor runs.
            _dblAudioVolume = 0.5;

            InitializeComponent();

            // DispatcherTimer ticks on the UI thread, so Timer_Tick can touch controls directly.
            this.positionTimer.Interval = TimeSpan.FromMilliseconds(10);

            this.positionTimer.Tick += new EventHandler(this.Timer_Tick);
            this.positionTimer.Start();
        }

        public PlaySoundWindow(TextDictionary soundFilePath, TextDictionary title, double audioVolume) : this()
        {
            this.SoundFilePath = soundFilePath;
            this.SoundTitle = title;
            this.AudioVolume = audioVolume;
        }

        static PlaySoundWindow()
        {
            // LicenseManager.Validate throws when no license is granted for the type, so the first
            // use of PlaySoundWindow fails without one.
            LicenseManager.Validate(typeof(PlaySoundWindow));
        }
        #endregion "Constructors.."

        #region Methods..

        private void Header_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it, which runs
            // AppDialog_Closed.
            this.DialogResult = false;
        }

        private void MediaElement_MediaOpened(object sender, RoutedEventArgs e)
        {
            this.tbWait.Visibility = Visibility.Hidden;
            // The slider works in seconds of media time, and NaturalDuration is only known once
            // the media has opened.
            this.slPosition.Maximum = mediaElement.NaturalDuration.TimeSpan.TotalSeconds;
        }

        private void MediaElement_MediaEnded(object sender, RoutedEventArgs e)
        {
            mediaElement.Stop();
            if (AppWindow.Instance != null) AppWindow.Instance.Resume();
        }

        private void Element_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Handles the Click events of the player buttons.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // One handler serves the three player buttons, told apart by comparing sender with
            // each button field.
            if (sender == btnStop)
            {
                this.mediaElement.Stop();
                if (AppWindow.Instance != null) AppWindow.Instance.Resume();
            }
            else if (sender == this.btnPlay)
            {
                this.mediaElement.Play();
            }
            else if (sender == this.btnPause)
            {
                this.mediaElement.Pause();
                if (AppWindow.Instance != null) AppWindow.Instance.Resume();
            }
        }
        /// <summary>
        /// Handles the 'MouseButtonDown' event for the 'ProgressBar' control.
        /// This allows the user to set position of the currently playing media by clicking on the progress bar...
        /// </summary>
        private void slPosition_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Point p = e.GetPosition(this.slPosition);
            // Maps the click's X offset onto the slider's range, truncated to whole seconds; a
            // click at X = 150 on a slider 300 wide with Maximum 120 gives 60, so playback jumps
            // to one minute.
            int n = (int)((p.X * slPosition.Maximum) / slPosition.ActualWidth);
            this.mediaElement.Position = TimeSpan.FromSeconds(n);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Position is zero before playback and after Stop, and the slider then keeps its
            // previous value.
            if(this.mediaElement.Position.TotalSeconds > 0)
                this.slPosition.Value = this.mediaElement.Position.TotalSeconds;            

            // Two digits each for hours, minutes and seconds, so 1 h 5 min 7 s shows as
            // "01:05:07".
            this.tblPosition.Text = String.Format("{0:00}:{1:00}:{2:00}", this.mediaElement.Position.Hours, this.mediaElement.Position.Minutes, this.mediaElement.Position.Seconds);
        }

        private void AppDialog_Closed(object sender, EventArgs e)
        {
            positionTimer.Tick -= new EventHandler(this.Timer_Tick);
            positionTimer.Stop();

            this.mediaElement.Stop();
            if (AppWindow.Instance != null) AppWindow.Instance.Resume();
        }

        public override void AfterLoaded()
        {
            base.AfterLoaded();

            // Playback starts only after loading, so the named controls used by PlaySound exist.
            this.PlaySound();
        }

        private void ShowError()
        {
            tbWait.Visibility = Visibility.Hidden;
            tbMessage.Visibility = Visibility.Visible;
        }

        public void PlaySound()
        {
            // SoundFilePath must be set before this runs, since its Value is read without a null
            // check.
            string path = App.GetUrl(SoundFilePath.Value);

            this.InitializeStrings();

            this.tbMessage.Visibility = Visibility.Hidden;

            // A missing file clears the source and shows tbMessage; otherwise tbWait stays visible
            // until MediaOpened hides it.
            if (!X.IO.FileExists(path))
            {
                mediaElement.Source = null;
                ShowError();
            }
            else
            {
                this.tbWait.Visibility = Visibility.Visible;
                imgSpeaker.Visibility = Visibility.Visible;

                mediaElement.Source = new Uri(path);
                mediaElement.Volume = this.AudioVolume;

                mediaElement.Play();

                if (AppWindow.Instance != null) AppWindow.Instance.Pause();
            }
        }

        public void InitializeStrings()
        {
            // A null or empty title falls back to the "PlaySound" app text and the file name, e.g.
            // "<that text>: [intro.wav]" for a path ending in intro.wav.
            string s = this.SoundTitle == null ? "" : this.SoundTitle.Value;
            if (X.String.IsEmpty(s))
            {
                string filePath = App.GetUrl(SoundFilePath.Value);
                
                s = string.Format(App.AppText("PlaySound") + ": [{0}]", Path.GetFileName(filePath));
            }

            tbDialogTitle.Text = s;
        }

        public static void Execute(Window owner, TextDictionary soundFilePath, TextDictionary title, double audioVolume)
        {
            PlaySoundWindow winPlay = new PlaySoundWindow(soundFilePath, title, audioVolume);
            winPlay.Owner = owner;
            // Sizes and positions the dialog relative to owner before ShowDialog, which blocks
            // until the dialog closes.
            winPlay.ScaleAndCenterOverOwner(0.7, 0.5);

            winPlay.ShowDialog();
        }

        #endregion "Methods.."
    }
}

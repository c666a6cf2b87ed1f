using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using System.ComponentModel;
using System.Windows.Media.Effects;
using System.Linq.Expressions;
using System.Windows.Threading;

namespace LorroTra
{
    /// <summary>
    /// Represents an object that performs execution(play) of player commands <see cref="PlayerEvent"/> based on a predefined schedule (<see cref="PlayerEvent"/>).
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class PlayerEventExecutor
    {
        #region Fields

        /// <summary>
        /// The sound player.
        /// </summary>
        MediaPlayer soundPlayer = new MediaPlayer();

        /// <summary>
        /// The video player.
        /// </summary>
        PlayerVideoCtrl videoPlayer = new PlayerVideoCtrl();

        /// <summary>
        /// The image player.
        /// </summary>
        PlayerImageCtrl imagePlayer = new PlayerImageCtrl();

        /// <summary>
        /// The text player.
        /// </summary>
        PlayerTextCtrl textPlayer = new PlayerTextCtrl();

        /// <summary>
        /// The web player.
        /// </summary>
        PlayerWebCtrl webPlayer = new PlayerWebCtrl();

        /// <summary>
        /// The flash player.
        /// </summary>
        PlayerFlashCtrl flashPlayer = new PlayerFlashCtrl();

        /// <summary>
        /// The coordinator projecting widget player.
        /// </summary>
        PlayerSyriuszCtrl syriuszCtrl = new PlayerSyriuszCtrl();

        /// <summary>
        /// The timer that checks durations.
        /// </summary>
        DispatcherTimer playTimer = new DispatcherTimer();

        /// <summary>
        /// The time when the playback started. Used to control the duration time.
        /// </summary>
        DateTime playStartTime;

        /// <summary>
        /// The counter on sound and video repeats.
        /// </summary>
        int curRepetitionsNb = 0;

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public PlayerEventExecutorState State { get; set; }

        /// <summary>
        /// Gets or sets the player event.
        /// </summary>
        /// <value>
        /// The player event.
        /// </value>
        public PlayerEvent PlayerEvent
        {
            get
            {
                // Created lazily, so this getter never returns null. Execute and Stop can read the
                // event before one has been assigned.
                if (playerEvent == null) playerEvent = new PlayerEvent();
                return playerEvent;
            }

            set
            {
                playerEvent = value;
            }
        }

        /// <summary>
        /// The player event
        /// </summary>
        private PlayerEvent playerEvent;

        /// <summary>
        /// Gets or sets the player control.
        /// </summary>
        /// <value>
        /// The player control.
        /// </value>
        public PlayerControl PlayerControl { get; set; }
        #endregion

        /// <summary>
        /// Validates the licence of the type.
        /// </summary>
        static PlayerEventExecutor()
        {
            // The static constructor runs once, before the type is first used. If validation
            // throws, the type cannot be used at all because it raises a
            // TypeInitializationException.
            LicenseManager.Validate(typeof(PlayerEventExecutor));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlayerEventExecutor"/> class.
        /// </summary>
        public PlayerEventExecutor()
        {
            this.State = PlayerEventExecutorState.None;
        }

        /// <summary>
        /// Occurs when completion of the playback.
        /// </summary>
        public event ExitPlayerEventExecutorDelegate ExitPlayerEventExecutor;

        /// <summary>
        /// Executes command (player event) with settings in <see cref="PlayerEventExecutor.PlayerEvent"/>.
        /// </summary>
        public void Execute()
        {
            // A background change completes immediately. It returns before the duration timer
            // starts, so Duration and DurationMode have no effect for this type.
            if (this.PlayerEvent.Type == PlayerEventType.ChangeBackground)
            {
                // Completion is raised only when a PlayerControl is attached. Without one, nothing
                // happens and no exit notification is sent.
                if (this.PlayerControl != null)
                {
                    this.PlayerControl.Background = this.PlayerEvent.Background.GetBrush();
                    if (this.ExitPlayerEventExecutor != null)
                        this.ExitPlayerEventExecutor(this);
                }
                return;
            }

            else if (this.PlayerEvent.Type == PlayerEventType.PlaySound)
            {

                // If the file does not exist, nothing plays. In FixedTime mode the timer below still
                // starts and ends the event; in MediaDuration mode the event completes at once.
                if (X.IO.FileExists(this.PlayerEvent.FilePath.Value))
                {
                    this.soundPlayer.Open(
                        new Uri(App.GetAbsoluteFilePath(this.PlayerEvent.FilePath.Value))
                        );
                    // These handlers are attached on each Execute and detached in Stop. Every
                    // start must be paired with a Stop, or the handlers run more than once per
                    // event.
                    this.soundPlayer.MediaEnded += soundPlayer_MediaEnded;
                    this.soundPlayer.MediaFailed += soundPlayer_MediaFailed;
                    // The first playback counts as repetition 1. For example, with
                    // RepetitionsNumber 3 the sound plays three times in total.
                    this.curRepetitionsNb = 1;
                    this.soundPlayer.Play();
                }
                else if (this.PlayerEvent.DurationMode == PlayerEventDurationMode.MediaDuration)
                {
                    if (this.ExitPlayerEventExecutor != null)
                        this.ExitPlayerEventExecutor(this);
                    return;
                }
            }
            else if (this.PlayerEvent.Type == PlayerEventType.PlayVideo)
            {
                if (X.IO.FileExists(this.PlayerEvent.FilePath.Value))
                {
                    // The Canvas.Left and Canvas.Top values below take effect only if MainPanel is
                    // a Canvas. Width and Height apply in any panel.
                    this.videoPlayer.Visibility = Visibility.Visible;

                    this.videoPlayer.SetValue(Canvas.LeftProperty, this.PlayerEvent.Bounds.Left);
                    this.videoPlayer.SetValue(Canvas.TopProperty, this.PlayerEvent.Bounds.Top);
                    this.videoPlayer.SetValue(FrameworkElement.WidthProperty, this.PlayerEvent.Bounds.Width);
                    this.videoPlayer.SetValue(FrameworkElement.HeightProperty, this.PlayerEvent.Bounds.Height);
                    // The control is added to the visual tree before the source is set and
                    // playback starts.
                    this.PlayerControl.MainPanel.Children.Add(this.videoPlayer);

                    this.videoPlayer.Source =
                        new Uri(App.GetAbsoluteFilePath(this.PlayerEvent.FilePath.Value));
                    this.videoPlayer.MediaEnded += videoPlayer_MediaEnded;
                    this.videoPlayer.MediaFailed += videoPlayer_MediaFailed;
                    this.videoPlayer.SetAppeareance(this.PlayerEvent);
                    // Counts as the first of RepetitionsNumber plays, matching the sound branch.
                    this.curRepetitionsNb = 1;
                    this.videoPlayer.Play();
                }
                else if (this.PlayerEvent.DurationMode == PlayerEventDurationMode.MediaDuration)
                {
                    if (this.ExitPlayerEventExecutor != null)
                        this.ExitPlayerEventExecutor(this);
                    return;
                }
            }
            else if (this.PlayerEvent.Type == PlayerEventType.ShowImage)
            {
                if (X.IO.FileExists(this.PlayerEvent.FilePath.Value))
                {
                    this.imagePlayer.Visibility = Visibility.Visible;

                    this.imagePlayer.SetValue(Canvas.LeftProperty, this.PlayerEvent.Bounds.Left);
                    this.imagePlayer.SetValue(Canvas.TopProperty, this.PlayerEvent.Bounds.Top);
                    this.imagePlayer.SetValue(FrameworkElement.WidthProperty, this.PlayerEvent.Bounds.Width);
                    this.imagePlayer.SetValue(FrameworkElement.HeightProperty, this.PlayerEvent.Bounds.Height);
                    this.PlayerControl.MainPanel.Children.Add(this.imagePlayer);

                    // The image is shown once and is not repeated. It ends only through the
                    // FixedTime duration check or an external Stop.
                    this.imagePlayer.ShowImage(this.PlayerEvent.FilePath.Value);
                    this.imagePlayer.SetAppeareance(this.PlayerEvent);
                    this.curRepetitionsNb = 1;
                }
            }
            else if (this.PlayerEvent.Type == PlayerEventType.ShowText)
            {

                // Unlike the media branches, text, web and Flash content are shown without
                // checking that a file exists.
                this.textPlayer.Visibility = Visibility.Visible;

                this.textPlayer.SetValue(Canvas.LeftProperty, this.PlayerEvent.Bounds.Left);
                this.textPlayer.SetValue(Canvas.TopProperty, this.PlayerEvent.Bounds.Top);
                this.textPlayer.SetValue(FrameworkElement.WidthProperty, this.PlayerEvent.Bounds.Width);
                this.textPlayer.SetValue(FrameworkElement.HeightProperty, this.PlayerEvent.Bounds.Height);
                this.PlayerControl.MainPanel.Children.Add(this.textPlayer);
                this.textPlayer.SetAppeareance(this.PlayerEvent);
                this.textPlayer.Show(this.PlayerEvent.Text.Value);
                this.curRepetitionsNb = 1;
            }
            else if (this.PlayerEvent.Type == PlayerEventType.ShowWebPage)
            {

                this.webPlayer.Visibility = Visibility.Visible;

                this.webPlayer.SetValue(Canvas.LeftProperty, this.PlayerEvent.Bounds.Left);
                this.webPlayer.SetValue(Canvas.TopProperty, this.PlayerEvent.Bounds.Top);
                this.webPlayer.SetValue(FrameworkElement.WidthProperty, this.PlayerEvent.Bounds.Width);
                this.webPlayer.SetValue(FrameworkElement.HeightProperty, this.PlayerEvent.Bounds.Height);
                this.PlayerControl.MainPanel.Children.Add(this.webPlayer);

                this.webPlayer.ShowWebPage(this.PlayerEvent.FilePath.Value);
                this.webPlayer.SetAppeareance(this.PlayerEvent);
                this.curRepetitionsNb = 1;
            }
            else if (this.PlayerEvent.Type == PlayerEventType.ShowFlash)
            {

                this.flashPlayer.Visibility = Visibility.Visible;

                this.flashPlayer.SetValue(Canvas.LeftProperty, this.PlayerEvent.Bounds.Left);
                this.flashPlayer.SetValue(Canvas.TopProperty, this.PlayerEvent.Bounds.Top);
                this.flashPlayer.SetValue(FrameworkElement.WidthProperty, this.PlayerEvent.Bounds.Width);
                this.flashPlayer.SetValue(FrameworkElement.HeightProperty, this.PlayerEvent.Bounds.Height);
                this.PlayerControl.MainPanel.Children.Add(this.flashPlayer);

                this.flashPlayer.ShowWebPage(this.PlayerEvent.FilePath.Value);
                this.flashPlayer.SetAppeareance(this.PlayerEvent);
                this.curRepetitionsNb = 1;
            }

            // The timer ticks once per second, so durations are checked with one-second
            // granularity. For example, a 10 s Duration ends between 10 and about 11 s after the
            // start.
            this.playTimer.Tick += new EventHandler(playTimer_Tick);
            this.playTimer.Interval = new TimeSpan(0, 0, 1); //seconds
            this.playTimer.Start();

            // The start time is taken after playback has been started, so load time before this
            // line is not counted in the duration.
            this.playStartTime = DateTime.Now;
        }

        /// <summary>
        /// Stops the playback.
        /// </summary>
        public void Stop()
        {
            this.playTimer.Stop();

            if (this.PlayerEvent.Type == PlayerEventType.PlaySound)
            {

                // The handlers are detached before stopping, so stopping cannot fire MediaEnded
                // and start the repeat logic again.
                this.soundPlayer.MediaEnded -= soundPlayer_MediaEnded;
                this.soundPlayer.MediaFailed -= soundPlayer_MediaFailed;

                this.soundPlayer.Stop();
            }
            else if (this.PlayerEvent.Type == PlayerEventType.PlayVideo)
            {

                this.videoPlayer.MediaEnded -= videoPlayer_MediaEnded;
                this.videoPlayer.MediaFailed -= videoPlayer_MediaFailed;

                this.videoPlayer.Stop();

                // The control is removed and then replaced with a new instance. The next video
                // event therefore starts on a fresh control without earlier state.
                this.PlayerControl.MainPanel.Children.Remove(this.videoPlayer);
                this.videoPlayer = new PlayerVideoCtrl();
            }
            else if (this.PlayerEvent.Type == PlayerEventType.ShowImage)
            {

                // Only the current event's Type decides what is torn down. Changing Type between
                // Execute and Stop leaves the shown control in place.
                this.imagePlayer.Clear();
                this.PlayerControl.MainPanel.Children.Remove(this.imagePlayer);
            }
            else if (this.PlayerEvent.Type == PlayerEventType.ShowText)
            {
                this.textPlayer.Clear();
                this.PlayerControl.MainPanel.Children.Remove(this.textPlayer);
            }
            else if (this.PlayerEvent.Type == PlayerEventType.ShowWebPage)
            {
                this.webPlayer.Clear();
                this.PlayerControl.MainPanel.Children.Remove(this.webPlayer);
            }
            else if (this.PlayerEvent.Type == PlayerEventType.ShowFlash)
            {
                this.flashPlayer.Clear();
                this.PlayerControl.MainPanel.Children.Remove(this.flashPlayer);
            }
        }

        /// <summary>
        /// Handles the Tick event of the playTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void playTimer_Tick(object sender, EventArgs e)
        {
            // The timer is paused while the check runs, so a slow Stop or exit handler cannot
            // overlap with another tick.
            this.playTimer.Stop();

            if (this.PlayerEvent.DurationMode == PlayerEventDurationMode.FixedTime)
            {
                TimeSpan curDuration = DateTime.Now - this.playStartTime;

                // The comparison is strictly greater, so the event ends on the first tick after
                // Duration has fully elapsed.
                if (curDuration > this.PlayerEvent.Duration)
                {
                    this.Stop();

                    if (this.ExitPlayerEventExecutor != null)
                        this.ExitPlayerEventExecutor(this);

                    return;
                }
            }

            // The timer is restarted only when the event is still running. After the exit, it
            // stays stopped.
            this.playTimer.Start();

        }

        #region Sound player events

        /// <summary>
        /// Handles the MediaFailed event of the soundPlayer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Media.ExceptionEventArgs"/> instance containing the event data.</param>
        void soundPlayer_MediaFailed(object sender, System.Windows.Media.ExceptionEventArgs e)
        {
            // A playback failure ends the event the same way normal completion does, so the
            // schedule moves on.
            this.Stop();

            if (this.ExitPlayerEventExecutor != null)
                this.ExitPlayerEventExecutor(this);
        }

        /// <summary>
        /// Handles the MediaEnded event of the soundPlayer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void soundPlayer_MediaEnded(object sender, EventArgs e)
        {

            if (this.PlayerEvent.DurationMode == PlayerEventDurationMode.MediaDuration)
            {
                // Media repeats until the counter reaches RepetitionsNumber. A value of 0 or 1
                // plays the media once.
                if (this.PlayerEvent.RepetitionsNumber > this.curRepetitionsNb)
                {
                    this.curRepetitionsNb++;
                    // Stop rewinds to the beginning, so the following Play starts the media from
                    // the start.
                    this.soundPlayer.Stop();
                    this.soundPlayer.Play();
                }
                else
                {
                    this.Stop();

                    if (this.ExitPlayerEventExecutor != null)
                        this.ExitPlayerEventExecutor(this);
                }
            }
            else
            {
                // In FixedTime mode the media loops without limit. Only the timer check ends it.
                this.soundPlayer.Stop();
                this.soundPlayer.Play();
            }
        }
        #endregion

        #region Video player events

        /// <summary>
        /// Handles the MediaFailed event of the videoPlayer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        void videoPlayer_MediaFailed(object sender, RoutedEventArgs e)
        {
            // A video failure ends the event just as its normal end does.
            this.Stop();

            if (this.ExitPlayerEventExecutor != null)
                this.ExitPlayerEventExecutor(this);
        }

        /// <summary>
        /// Handles the MediaEnded event of the videoPlayer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        void videoPlayer_MediaEnded(object sender, RoutedEventArgs e)
        {
            if (this.PlayerEvent.DurationMode == PlayerEventDurationMode.MediaDuration)
            {
                // Same repetition rule as sound. For example, RepetitionsNumber 2 plays the video
                // twice and then exits.
                if (this.PlayerEvent.RepetitionsNumber > this.curRepetitionsNb)
                {
                    this.curRepetitionsNb++;

                    this.videoPlayer.Stop();
                    this.videoPlayer.Play();
                }
                else
                {
                    this.Stop();

                    if (this.ExitPlayerEventExecutor != null)
                        this.ExitPlayerEventExecutor(this);
                }
            }
            else
            {
                // In FixedTime mode the video loops until the duration check stops it.
                this.videoPlayer.Stop();
                this.videoPlayer.Play();
            }

        }
        #endregion

    }
}

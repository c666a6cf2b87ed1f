/*
 * Plays the video file named in the module definition, with play, pause and stop buttons, a seek
 * slider, a position clock, and buttons for config, exit, language and contrast skin. Outside
 * Design mode, a 10 ms timer copies the media position to the slider and clock. CreateModule hides
 * buttons that the settings forbid, InitModule starts playback, and DestroyModule stops the timer
 * and the media. Starting playback pauses AppWindow.Instance, while stop, pause, media end and
 * destroy resume it. In Design mode, clicks select controls instead of acting on them.
 */
namespace LorroTra {
	using System;
	using System.ComponentModel;
	using System.IO;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Markup;
	using System.Windows.Threading;

	/// <summary>************************************************************** 
	/// Intereaction logic for VideoPlayerModule.xaml
	/// ************************************************************** </summary>
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public partial class VideoPlayerModule : Module {
		/// <summary>
		/// Drives the slider and clock refresh; it is started only outside Design mode.
		/// </summary>
		private DispatcherTimer timer;

		public override ToolButtonCtrl MuteButton { get { return btnMute; } }

		public VideoPlayerModule() : base() {
			timer = new DispatcherTimer();
			this.InitializeComponent();
			if (Mode != ModuleMode.Design) {
				timer.Interval = TimeSpan.FromMilliseconds(10);
				timer.Tick += new EventHandler(timer_Tick);
				timer.Start();
			}
		}

		public VideoPlayerModule(ModuleMode mode) : this() {
			Mode = mode;
		}

		private void RaiseErrorMessageAndResume() {
			tbWait.Visibility = Visibility.Collapsed;
			tbMessage.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// If the file is missing, the source is cleared and the message is shown. Otherwise the
		/// wait text stays visible until mediaElement_MediaOpened hides it.
		/// </summary>
		public void PlayVideo() {
			var url = App.GetUrl(this.ModuleDefinition.VideoPlayer.FilePath.Value);

			InitializeStrings();
			tbMessage.Visibility = Visibility.Collapsed;

			// No hay vídeo seleccionado.
			if (!X.IO.FileExists(url)) {
				mediaElement.Source = null;
				RaiseErrorMessageAndResume();
			}
			else {
				tbWait.Visibility = Visibility.Visible;
				mediaElement.Source = new Uri(url);
				mediaElement.Play();
				if (AppWindow.Instance != null) AppWindow.Instance.Pause();
			}
		}

		public void InitializeStrings() {
			string title = this.ModuleDefinition.VideoPlayer.Title.Value;

			// With no title set, the file name fills the translated format, so a path ending in
			// clip.mp4 gives "Player: clip.mp4".
			if (X.String.IsEmpty(title)) {
				var url = App.GetUrl(this.ModuleDefinition.VideoPlayer.FilePath.Value);
				title = string.Format(App.AppText("Player: {0}"), Path.GetFileName(url));
			}
			this.title.Caption = title;
		}

		/// <summary>
		/// Clears the source first so that PlayVideo reloads the file from its start with the new
		/// language strings.
		/// </summary>
		public override void UpdateLanguage() {
			mediaElement.Stop();
			mediaElement.Source = null;
			base.UpdateLanguage();
			InitializeStrings();
			PlayVideo();
		}

		public override bool CreateModule(ModuleDefinition moduleDefinition, ModuleSettings moduleSettings, bool canGoBack) {
			if (!base.CreateModule(moduleDefinition, moduleSettings, canGoBack)) return false;

			// In the designer every button stays visible so it can be selected and edited.
			if (Mode != ModuleMode.Design && !this.CanGoBack) btnExit.Visibility = Visibility.Collapsed;

			// Este modo no se admite en el diseñador, ya que no trabaja con la clase AxLorroTra.
			if (Mode != ModuleMode.Design) {
				if (!App.Settings.Languages.CanShowLanguageButton) {
					btnLanguage.Visibility = Visibility.Collapsed;
				}

				if (!App.Skins.CanUseContrastSkin) {
					btnEye.Visibility = Visibility.Collapsed;
				}
			}
			return true;
		}

		public override void InitModule() {
			base.InitModule();
			if (Mode != ModuleMode.Design) PlayVideo();
		}

		public override void DestroyModule() {
			base.DestroyModule();
			
			if (Mode != ModuleMode.Design) {
				timer.Tick -= new EventHandler(timer_Tick);
				timer.Stop();
				mediaElement.Stop();
			}
			if (AppWindow.Instance != null) AppWindow.Instance.Resume();
		}
		

		public override void DesignerSelectUserControl(IControl control) {
			base.DesignerSelectUserControl(control);
			_SelectedControl = control;
		}

		private void button_Click(object sender, RoutedEventArgs e) {
			if (Mode == ModuleMode.Design) {
				if (sender is IControl) {
					// A second click on the already selected control passes true. A click on
					// another control makes it the selection and passes false.
					if (sender == _SelectedControl) {
						this.RaiseDesignModeControlClick(sender as Control, true);
					}
					else {
						_SelectedControl = sender as IControl;
						this.RaiseDesignModeControlClick(sender as Control, false);
					}
				}
			}
			else {
				if (sender == btnConfig) {
					mediaElement.Stop();
					this.ExecuteConfig();
				}
				else if (sender == btnExit) {
					this.ExecuteExit();
				}
				else if (sender == btnLanguage) {
					// Stop rewinds the media, so Play here restarts the video from its beginning.
					mediaElement.Stop();
					this.ExecuteLanguage();
					mediaElement.Play();
				}
				else if (sender == btnEye) {
					SetContrastOrNoContrastSkin();
				}
				else if (sender == btnStop) {
					mediaElement.Stop();
					// Stop and Pause resume the application window, but Play does not pause it
					// again.
					if (AppWindow.Instance != null) AppWindow.Instance.Resume();
				}
				else if (sender == btnPlay) {
					mediaElement.Play();
				}
				else if (sender == btnPause) {
					mediaElement.Pause();
					if (AppWindow.Instance != null) AppWindow.Instance.Resume();
				}
				else if (sender is MenuButtonCtrl) {
					this.RaiseAppAction((sender as MenuButtonCtrl).UserSettings.Action);
				}
			}
		}

		private void mediaElement_MediaOpened(object sender, RoutedEventArgs e) {
			tbWait.Visibility = Visibility.Collapsed;
			slPosition.Maximum = mediaElement.NaturalDuration.TimeSpan.TotalSeconds;
		}

		private void mediaElement_MediaEnded(object sender, RoutedEventArgs e) {
			mediaElement.Stop();
			if (AppWindow.Instance != null) AppWindow.Instance.Resume();
			
			if (this.ModuleDefinition.VideoPlayer.ExitOnMediaEnded) ExecuteExit();
		}

		private void slPosition_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
			if (Mode == ModuleMode.Design) return;

			Point p = e.GetPosition(slPosition);
			// Maps the click across the slider width to whole seconds: a click at x=150 on a
			// 300-wide slider with Maximum 120 seeks to 60 s.
			var val = (int)(p.X * slPosition.Maximum / slPosition.ActualWidth);
			mediaElement.Position = TimeSpan.FromSeconds(val);
		}

		private void timer_Tick(object sender, EventArgs e) {
			this.slPosition.Value = mediaElement.Position.TotalSeconds;
			// The parts are not zero-padded, so 1 h 5 min 3 s shows as 1:5:3.
			this.tblPosition.Text = $"{mediaElement.Position.Hours}:{mediaElement.Position.Minutes}:{mediaElement.Position.Seconds}";
		}

		private void Element_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
			if (Mode == ModuleMode.Design) {
				_SelectedControl = sender as IControl;
				this.RaiseDesignModeControlClick(sender as FrameworkElement, false);
			}
		}
	}
}

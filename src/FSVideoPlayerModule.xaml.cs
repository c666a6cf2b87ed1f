/*
 * Plays one configured video file inside a module, with play, pause, stop and exit buttons and a
 * position slider. PlayVideo resolves the file path and either shows an error message or starts
 * the MediaElement and pauses the app window; Stop, Pause, MediaEnded and DestroyModule call
 * Resume on it again. A 10 ms timer mirrors the playback position into the slider and a time
 * label. When auto-hide is configured, the top and bottom panels collapse after an interval and
 * reappear on any input reported by the watcher. In design mode, playback and timers are skipped
 * and clicks select controls for the designer instead.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace LorroTra
{
	/// <summary>
	/// Interaction logic for FSVideoPlayerModule.xaml
	/// </summary>
	[System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
	public partial class FSVideoPlayerModule : Module
	{
		/// <summary>
		/// Copies the media position into the slider and label on each tick; DestroyModule unhooks
		/// and stops it.
		/// </summary>
		private DispatcherTimer timerUpdate;
		/// <summary>
		/// Created only in CreateModule when auto-hide applies, so it stays null otherwise and
		/// DestroyModule checks for that.
		/// </summary>
		private DispatcherTimer timerHide;
		/// <summary>
		/// Whether each panel was visible at creation, so auto-hide only collapses and restores
		/// panels that started out visible.
		/// </summary>
		private bool topVisible;
		private bool bottomVisible;

		/// <summary>
		/// Gets/Sets the InputInfo class instance that will be used to handle mouse input events
		/// </summary>
		public InputInfoWatcher InputInfoWatcher { get; set; }

		/// <summary>
		/// Runs once per type; LicenseManager.Validate throws when no valid license is granted, so
		/// the type cannot be initialised.
		/// </summary>
		static FSVideoPlayerModule()
		{
			LicenseManager.Validate(typeof(FSVideoPlayerModule));
		}

		public FSVideoPlayerModule()
		{
			InitializeComponent();

			timerUpdate = new DispatcherTimer();
			timerHide = null;
			topVisible = false;
			bottomVisible = false;
			InputInfoWatcher = null;

			// The position timer only runs outside design mode.
			if (Mode != ModuleMode.Design)
			{
				timerUpdate.Interval = TimeSpan.FromMilliseconds(10);
				timerUpdate.Tick += new EventHandler(timerUpdate_Tick);
				timerUpdate.Start();
			}
		}

		public FSVideoPlayerModule(ModuleMode mode)
			: this()
		{
			// Mode is assigned after the parameterless constructor has already run.
			Mode = mode;
		}

		private void ErroMens()
		{
			tbWait.Visibility = System.Windows.Visibility.Collapsed;
			tbMessage.Visibility = System.Windows.Visibility.Visible;
		}

		/// <summary>
		/// The title is refreshed before the file check, so the caption is set even when the file
		/// is missing.
		/// </summary>
		public void PlayVideo()
		{
			string file = App.GetUrl(ModuleDefinition.VideoPlayer.FilePath.Value);

			InitializeStrings();

			// Clears any error left by an earlier attempt, for example before a replay after a
			// language change.
			tbMessage.Visibility = Visibility.Collapsed;

			if (!LorroTra.X.IO.FileExists(file))
			{
				mediaElement.Source = null;
				ErroMens();
			}
			else
			{
				// The wait text stays visible until MediaOpened collapses it.
				tbWait.Visibility = Visibility.Visible;
				mediaElement.Source = new Uri(file);
				mediaElement.Play();

				if (AppWindow.Instance != null)
					AppWindow.Instance.Pause();
			}
		}

		public void InitializeStrings()
		{
			string caption = ModuleDefinition.VideoPlayer.Title.Value;

			// With no configured title, the string-table format text is filled with the file name
			// only; a path ending in "intro.mp4" passes "intro.mp4".
			if (LorroTra.X.String.IsEmpty(caption))
			{
				string file = App.GetUrl(ModuleDefinition.VideoPlayer.FilePath.Value);
				caption = String.Format(App.AppText(Protection.StringTable.Get(123490)), System.IO.Path.GetFileName(file));
			}

			title.Caption = caption;
		}

		public override void UpdateLanguage()
		{
			// The current media is stopped and detached before the base language update. Playback
			// then restarts from the beginning.
			mediaElement.Stop();
			mediaElement.Source = null;

			base.UpdateLanguage();

			InitializeStrings();
			PlayVideo();
		}

		public override bool CreateModule(ModuleDefinition moduleDefinition, ModuleSettings moduleSettings, bool canGoBack)
		{
			// Returns false without any local setup if the base call fails.
			if (!base.CreateModule(moduleDefinition, moduleSettings, canGoBack))
				return false;

			// Nao pode fechar o modulo se nao possibilitar voltar
			if (Mode != ModuleMode.Design && !CanGoBack)
				btnExit.Visibility = System.Windows.Visibility.Collapsed;

			if (Mode != ModuleMode.Design)
			{
				topVisible = pnlTop.Visibility == Visibility.Visible;
				bottomVisible = pnlBottom.Visibility == Visibility.Visible;

				// Auto-hide needs the flag and a positive interval; an interval of 0 creates
				// nothing.
				if (moduleDefinition.VideoPlayer.AutoHidePanels && moduleDefinition.VideoPlayer.AutoHideInterval > 0.0)
				{
					if (topVisible || bottomVisible)
					{
						timerHide = new DispatcherTimer();
						timerHide.Interval = TimeSpan.FromSeconds(moduleDefinition.VideoPlayer.AutoHideInterval);
						timerHide.Tick += new EventHandler(timerHide_Tick);
						timerHide.Start();

						// The watcher is only created together with timerHide, so
						// OnInputInfoChanged can use timerHide without a null check.
						InputInfoWatcher = new InputInfoWatcher();
						InputInfoWatcher.InputInfoChangedEvent += new InputInfoChangedDelegate(OnInputInfoChanged);
						InputInfoWatcher.Start();
					}
				}
			}

			return true;
		}

		public override void InitModule()
		{
			base.InitModule();

			if (Mode != ModuleMode.Design)
				PlayVideo();
		}

		public override void DestroyModule()
		{
			base.DestroyModule();

			if (Mode != ModuleMode.Design)
			{
				timerUpdate.Tick -= new EventHandler(timerUpdate_Tick);
				timerUpdate.Stop();
				mediaElement.Stop();

				if (timerHide != null)
				{
					timerHide.Tick -= new EventHandler(timerHide_Tick);
					timerHide.Stop();
				}

				if (InputInfoWatcher != null)
					InputInfoWatcher.Stop();
			}

			// Runs in design mode too.
			if (AppWindow.Instance != null)
				AppWindow.Instance.Resume();
		}

		public override void DesignerSelectUserControl(IControl control)
		{
			base.DesignerSelectUserControl(control);

			_SelectedControl = control;
		}

		/// <summary>
		/// In design mode, the first click on a control selects it and a second click on the same
		/// control raises the event with true. At runtime, the sender picks the action.
		/// </summary>
		private void button_Click(object sender, RoutedEventArgs e)
		{
			if (Mode == ModuleMode.Design)
			{
				if (sender is IControl)
				{
					if (sender == _SelectedControl)
					{
						RaiseDesignModeControlClick(sender as Control, true);
					}
					else
					{
						_SelectedControl = sender as IControl;

						RaiseDesignModeControlClick(sender as Control, false);
					}
				}
			}
			else
			{
                if (sender == btnExit)
				{
					ExecuteExit();
				}
				else if (sender == btnStop)
				{
					mediaElement.Stop();

					if (AppWindow.Instance != null)
						AppWindow.Instance.Resume();
				}
				else if (sender == btnPlay)
				{
					mediaElement.Play();
				}
				else if (sender == btnPause)
				{
					mediaElement.Pause();

					if (AppWindow.Instance != null)
						AppWindow.Instance.Resume();
				}
				else if (sender is MenuButtonCtrl)
				{
					// Menu buttons pass their configured action to the application.
					base.RaiseAppAction((sender as MenuButtonCtrl).UserSettings.Action);
				}
			}
		}

		private void mediaElement_MediaOpened(object sender, RoutedEventArgs e)
		{
			tbWait.Visibility = System.Windows.Visibility.Collapsed;
			// The slider maximum is set in seconds, the same unit the update timer writes into
			// Value.
			slPosition.Maximum = mediaElement.NaturalDuration.TimeSpan.TotalSeconds;
		}

		private void mediaElement_MediaEnded(object sender, RoutedEventArgs e)
		{
			mediaElement.Stop();

			if (AppWindow.Instance != null)
				AppWindow.Instance.Resume();

			if (ModuleDefinition.VideoPlayer.ExitOnMediaEnded)
				ExecuteExit();
		}

		private void slPosition_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if (Mode == ModuleMode.Design)
				return;

			System.Windows.Point point = e.GetPosition(slPosition);

			// Maps the click's x offset proportionally onto the duration: 150 px on a 300 px
			// slider with a 120 s maximum gives 60 s. The cast truncates to whole seconds.
			int pos = (int)(point.X * slPosition.Maximum / slPosition.ActualWidth);

			mediaElement.Position = TimeSpan.FromSeconds(pos);
		}

		private void timerUpdate_Tick(object sender, EventArgs e)
		{
			this.slPosition.Value = mediaElement.Position.TotalSeconds;
			this.tblPosition.Text = String.Format(App.AppText(Protection.StringTable.Get(18246)),
			    mediaElement.Position.Hours,
				mediaElement.Position.Minutes,
				mediaElement.Position.Seconds);
		}

		private void Element_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (Mode == ModuleMode.Design)
			{
				_SelectedControl = sender as IControl;

				RaiseDesignModeControlClick(sender as FrameworkElement, false);
			}
		}

		private void timerHide_Tick(object sender, EventArgs e)
		{
			// Acts as a one-shot timer that stops itself after hiding the panels;
			// OnInputInfoChanged restarts it.
			timerHide.Stop();

			if (topVisible)
				pnlTop.Visibility = Visibility.Collapsed;

			if (bottomVisible)
				pnlBottom.Visibility = Visibility.Collapsed;
		}

		private void OnInputInfoChanged(object sender, uint msg)
		{
			if (topVisible)
				pnlTop.Visibility = Visibility.Visible;

			if (bottomVisible)
				pnlBottom.Visibility = Visibility.Visible;

			// Stopping and restarting resets the countdown, so the panels hide only after a full
			// interval without input.
			timerHide.Stop();
			timerHide.Start();
		}
	}
}

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using LorroTra.X;

namespace LorroTra
{
	public partial class WebFilterMessageWindow : AppDialog
	{
		private DispatcherTimer closeTimer;

		private MediaPlayer mediaPlayer;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WebFilterMessageWindow()
		{
			closeTimer = null;
			mediaPlayer = null;
			InitializeComponent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WebFilterMessageWindow(string url)
			: this()
		{
			tbHeader.Text = App.ConfigText(Protection.StringTable.Get(132882));
			tbMessage.Text = string.Format(App.ConfigText(Protection.StringTable.Get(132952)), url);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Execute(Window owner, string url)
		{
			new WebFilterMessageWindow(url)
			{
				Owner = owner
			}.ShowDialog();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AppDialog_Loaded(object sender, RoutedEventArgs e)
		{
			WebFilterMessageBoxSettings messageBoxSettings = App.Settings.WebExplorer.Filter.MessageBoxSettings;
			// Zero or a negative timeout means the message stays open until closed by hand.
			if (messageBoxSettings.Timeout > 0)
			{
				closeTimer = new DispatcherTimer();
				closeTimer.Tick += CloseTimer_Tick;
				// Timeout is whole seconds.
				closeTimer.Interval = new System.TimeSpan(0, 0, messageBoxSettings.Timeout);
				closeTimer.Start();
			}
			string filePath;
			if (messageBoxSettings.UseImageBackground)
			{
				filePath = App.GetAbsoluteFilePath(messageBoxSettings.ImageFilePath.Value);
				if (IO.FileExists(filePath))
				{
					BitmapImage bitmapImage = Imaging.LoadBitmapImageFromFile(filePath, false);
					if (bitmapImage != null)
					{
						imgContent.Source = bitmapImage;
						imgContent.Width = bitmapImage.Width;
						imgContent.Height = bitmapImage.Height;
						if (App.MainWindow != null)
						{
							double num = bitmapImage.Width;
							double num2 = bitmapImage.Height;
							// Shrinks by 5% per step until the image plus a 10% margin fits the
							// main window. For example, 2000x1000 in a 1280x1024 window shrinks to
							// about 1164x582, then is drawn at 95% of that, about 1106x553.
							while (num * 1.1 > App.MainWindow.ActualWidth || num2 * 1.1 > App.MainWindow.ActualHeight)
							{
								num *= 0.95;
								num2 *= 0.95;
							}
							imgContent.Width = num * 0.95;
							imgContent.Height = num2 * 0.95;
						}
						// The picture replaces the text, so the text grid is hidden and the window
						// sizes to the image.
						gridContent.Visibility = Visibility.Hidden;
						base.SizeToContent = SizeToContent.WidthAndHeight;
					}
				}
			}
			// Reached when no picture is used or it failed to load; falls back to the text layout.
			// MaxWidth reads App.MainWindow without the null check used above.
			if (gridContent.Visibility == Visibility.Visible)
			{
				imgContent.Visibility = Visibility.Hidden;
				MaxWidth = App.MainWindow.ActualWidth * 0.8;
				MinWidth = 600.0;
				MinHeight = 300.0;
			}
			if (messageBoxSettings.PlaySound)
			{
				filePath = App.GetAbsoluteFilePath(messageBoxSettings.AudioFilePath.Value);
				if (IO.FileExists(filePath))
				{
					// The player is kept in a field so closing the dialog can stop the sound.
					mediaPlayer = new MediaPlayer();
					mediaPlayer.Open(new System.Uri(filePath));
					mediaPlayer.Play();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Border_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
			{
				DragMove();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CloseTimer_Tick(object sender, System.EventArgs e)
		{
			Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AppDialog_Closing(object sender, CancelEventArgs e)
		{
			// Null when no sound was played.
			if (mediaPlayer != null)
			{
				mediaPlayer.Stop();
			}
			if (closeTimer != null)
			{
				closeTimer.Stop();
			}
		}
	}
}

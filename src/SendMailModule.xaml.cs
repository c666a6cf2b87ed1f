/*
 * Drives a kiosk form for composing an email with an optional webcam snapshot, building the
 * message and storing it as a timestamped .eml file. CreateModule hides or removes buttons from
 * the settings, InitModule pre-fills the form and starts the camera, and DestroyModule stops the
 * camera and the countdown timer. Every text change reruns AdjustControls, which enables Send only
 * for a complete form. The photo button either shoots at once or starts a countdown whose ticks
 * shrink a progress bar and then call TakePhoto. The timer and the Countdown field are the state
 * shared between the click handler and OnTimerTick.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Media;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Threading;
using LorroTra.X;
using System.Collections.Generic;

namespace LorroTra
{
	// Modul odesílání e-mailu
	public partial class SendMailModule : Module
	{
		// Timer
		Timer timer = null;
		
		// Countdown
		int Countdown = 0;
		
		// CameraEnabled
		bool CameraEnabled {
			get {
				// Both the application-wide camera switch and the mail profile's camera setting
				// must be on.
				return App.CameraEnabled && App.Settings.Mail.CameraEnabled;
			}
		}
		
		#region Standardní služby a události z rozhraní IModule k obsluze modulu
		
		public override ToolButtonCtrl MuteButton {
			get {
				return btnMute;
			}
		}
		
		// Tvůrce
		public SendMailModule()
		{
			InitializeComponent();
			
			// The timer is created once and reused for every countdown; its Tick is the only place
			// Countdown is decreased.
			timer = new Timer(true, 1);
			timer.Tick += new TimerTickDelegate(this.OnTimerTick);
		}
		
		// Tvůrce
		public SendMailModule(ModuleMode mode) : this()
		{
			Mode = mode;
		}
		
		// UpdateLanguage
		public override void UpdateLanguage()
		{
			base.UpdateLanguage();
			btnExit.UpdateLanguage();
			btnLanguage.UpdateLanguage();
			btnConfig.UpdateLanguage();
			btnClear.UpdateLanguage();
			btnSend.UpdateLanguage();
			btnPhoto.UpdateLanguage();
			btnKeyboard.UpdateLanguage();
			lblBody.UpdateLanguage();
			lblFrom.UpdateLanguage();
			lblSubject.UpdateLanguage();
			lblTo.UpdateLanguage();
		}
		
		public override bool CreateModule(ModuleDefinition moduleDefinition, ModuleSettings moduleSettings, bool canGoBack)
		{
			// In design mode the visibility checks below are skipped, so every button stays
			// visible for editing.
			if (!base.CreateModule(moduleDefinition, moduleSettings, canGoBack))
				return false;
			
			// Zákaz zobrazení tlačítka zpět při spuštění
			if (Mode != ModuleMode.Design && !CanGoBack)
				btnExit.Visibility = Visibility.Collapsed;
			
			// Virtuální klávesnice
			if (!App.VirtualKeyboardEnabled)
				pnlButtons.Children.Remove(btnKeyboard);
			else if (Mode != ModuleMode.Design)
			{
				// Nastavení zobrazení aplikačního tlačítka virtuální klávesnice
				if (btnKeyboard.Visibility == Visibility.Visible)
				{
					// When the virtual keyboard is unavailable the button is removed from the
					// panel entirely. Otherwise it is only collapsed, and only when the keyboard
					// settings turn it off.
					if (!App.Settings.Keyboard.Enabled)
						btnKeyboard.Visibility = Visibility.Collapsed;
				}
			}
			
			if (Mode != ModuleMode.Design)
			{
				// Zákaz zobrazení tlačítka jazyka
				if (!App.Settings.Languages.CanShowLanguageButton)
					btnLanguage.Visibility = Visibility.Collapsed;
					
				// Nastavení zobrazení tlačítka kontrastu
				if (!App.Skins.CanUseContrastSkin)
					btnEye.Visibility = Visibility.Collapsed;
			}			
			
			return true;
		}
		
		// Inicializace modulu
		public override void InitModule()
		{
			base.InitModule();
			
			// The subject and recipient come pre-filled from the module definition, so a fixed
			// address can be forced together with DisabledEditMailAddress.
			txtSubject.Text = ModuleDefinition.SendMail.Subject.Value;
			txtTo.Text = ModuleDefinition.SendMail.Address.Value;

			// Zakázat editaci pole "Na adresu"
			if (ModuleDefinition.SendMail.DisabledEditMailAddress)
				txtTo.IsEnabled = false;

			// Webkamera
			if (this.CameraEnabled)
			{
				btnPhoto.Visibility = Visibility.Visible;
				cameraPanel.Visibility = Visibility.Visible;
				// Play is called only if the device at the configured index opened. If it fails,
				// AdjustControls below sees a camera that is not playing, hides the panel and
				// disables the photo button.
				if (camera.OpenCamera(App.Settings.Mail.CameraDeviceIndex))
					camera.Play();
			}
			else
			{
				camera.Stop();
				btnPhoto.Visibility = Visibility.Collapsed;
				cameraPanel.Visibility = Visibility.Collapsed;
			}

			// Zobrazit formulář
			AdjustControls();
		}
		
		// Zanikání modulu
		public override void DestroyModule()
		{
			base.DestroyModule();
			// Stopping the timer here keeps a running countdown from calling TakePhoto after the
			// module is gone.
			if(camera.IsPlaying)
				camera.Stop();
			timer.Stop();
		}
		
		#endregion
		
		#region Důležité lokální funkce 
		
		public override void DesignerSelectUserControl(IControl control)
		{
			base.DesignerSelectUserControl(control);
			// Remembering the selection here lets button_Click tell a first click from a repeated
			// click on the same control.
			_SelectedControl = control;
		}		

		
		#endregion
		
		#region Lokální funkce 
		
		// Přizpůsobení ovládacích prvků
		void AdjustControls()
		{
			// Exceptions are reported rather than rethrown because this runs from every
			// TextChanged event.
			try
			{				
				bool can = true;
				
				if (X.String.IsEmpty(txtSubject.Text))
					can = false;
				
				if(X.String.IsEmpty(txtBody.Text))
					can = false;
                
				if(X.String.IsEmpty(txtFrom.Text))
					can = false;
                
				// Send requires subject, body, sender and a valid recipient list. Leaving any of
				// them empty keeps the button disabled.
				if (X.String.IsEmpty(txtTo.Text) || !Mail.IsValidEmailsList(txtTo.Text))
					can = false;
				
				btnSend.IsEnabled = can;
				
				btnPhoto.IsEnabled = camera.IsPlaying;
				// Hidden, unlike Collapsed, keeps the panel's layout space.
				cameraPanel.Visibility = camera.IsPlaying ? Visibility.Visible : Visibility.Hidden;

			}
			catch (Exception E)
			{
				App.ReportException(E);
			}
		}

		// Pořízení snímku z kamery
		void TakePhoto()
		{
			// A camera with no rendered size cannot be captured. The button panel is still
			// re-enabled so the UI does not stay locked after the photo click.
			if (this.camera.ActualHeight == 0 || this.camera.ActualWidth == 0)
			{
				pnlButtons.IsEnabled = true;
				return;
			}

			// Snímek obrazovky
			var targetBitmap = new RenderTargetBitmap(
				(int)camera.ActualWidth,
				(int)camera.ActualHeight,
				96,
				96,
				PixelFormats.Default
			);
			// The snapshot is a render of the camera control as it is shown on screen, at 96 DPI,
			// sized to its actual width and height.
			targetBitmap.Render(this.camera);
			thumb.Source = targetBitmap;
			this.thumbBorder.Visibility = Visibility.Visible;
			this.camCounter.Visibility = Visibility.Collapsed;
			
			pnlButtons.IsEnabled = true;
			
			App.Settings.Logger.Report(AppLoggerEventType.CreatePhoto, null, true);
		}
		
		void ResizeCountdown()
		{
			// Worked example: camera width 640 with margins 10 and 10 gives x = 620. With 5
			// countdown seconds, sx = 124, so a Countdown of 5 yields width 620 and a Countdown of
			// 4 yields 496.
			double x = this.camera.ActualWidth - this.camCounter.Margin.Left - this.camCounter.Margin.Right;
			double sx = x / App.Settings.Mail.CountdownSeconds;
			camCounter.Width = this.Countdown * sx;
		}
		
		// Odeslat e-mail s přílohou
		bool SendMail(string fromName, string toAddress, string subject, string bodyText)
		{
			Chilkat.Email e = new Chilkat.Email();
			e.Subject = subject;
			e.FromName = fromName;
			// The sender address always comes from the SMTP server settings; the name typed by the
			// user is only the display name.
			e.FromAddress = App.Settings.Mail.SMTPServer.Address;
			e.Body = bodyText;
			
			// Přidat volitelný vlastní text
			string adt = App.Settings.Mail.AdditionalMessage.Value;
			if (!X.String.IsEmpty(adt))
				e.Body += "\n\n" + adt;
				
			// Přidat příjemce
			string[] addrs = toAddress.Split(new char[] {' ', ',', ';'}, StringSplitOptions.RemoveEmptyEntries);
			foreach (string addr in addrs)
				e.AddTo("", addr);
			
			// Přilohy v aktuálním profilu
			foreach (string att in App.Settings.Mail.Attachments)
				e.AddFileAttachment(att);
			
			DateTime dt = DateTime.Now;
			// The stamp has the form year-month-day_hour-minute-second.millisecond, with two-digit
			// padding and three-digit milliseconds. It names both the photo and the .eml file, so
			// the two saved files share a name.
			string timeStamp = string.Format("{0}-{1:00}-{2:00}_{3:00}-{4:00}-{5:00}.{6:000}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, dt.Millisecond);

			// Snímek do dokumentů
			if (thumb.Source != null)
			{
				// Only a captured RenderTargetBitmap is attached. If the temp folder cannot be
				// created, the photo is skipped and the message is still saved.
				if(thumb.Source is RenderTargetBitmap)
				{
                    string relphotoname = string.Format(@"mails\{0}.png", timeStamp);
					string photoname = IO.PathCombine(App.Folders.Temp, relphotoname);
					if (IO.CreateDirectoryForFile(App.Folders.Temp, relphotoname, false))
					{
						try
						{
							PngBitmapEncoder pngEncoder = new PngBitmapEncoder();
							pngEncoder.Frames.Add(BitmapFrame.Create(thumb.Source as RenderTargetBitmap));
							FileStream fs=new FileStream(photoname, FileMode.Create);
							pngEncoder.Save(fs);
							fs.Close();
							e.AddFileAttachment(photoname);
						}
						catch (Exception E)
						{
							App.ReportException(E);
							// A failed photo save ends the method before the .eml is written.
							return false;
						}
					}
				}
			}

			// Uložit zprávu lokálně
			
			string emlfn = string.Format(@"{0}.eml", timeStamp);
			string emlmessage = IO.PathCombine(App.Folders.Mails, emlfn);
			// The message is only stored as an .eml file in the mails folder; if the folder cannot
			// be created, nothing is saved and false is returned.
			if (IO.CreateDirectoryForFile(App.Folders.Mails, emlfn, false))
			{
				try
				{
					e.SaveEml(emlmessage);
				}
				catch (Exception E)
				{
					App.ReportException(E);
					return false;
				}
			}
			else
				return false;
			
			return true;
		}
		
		void ClearMailForm()
		{
			txtBody.Text = "";
            txtFrom.Text = "";
			// A locked recipient address survives clearing, so the preset address stays for the
			// next message.
			if(!ModuleDefinition.SendMail.DisabledEditMailAddress)
				txtTo.Text = "";
			txtSubject.Text = "";
			thumb.Source = null;
			thumbBorder.Visibility = Visibility.Collapsed;
		}

		#endregion
		
		#region MouseClick události - tlačítka
		
		// Tlačítko stisknuto
		private void button_Click(Object sender, RoutedEventArgs e)
		{
			if (Mode == ModuleMode.Design)
			{
				// Volání události Click v IDE v režimu návrhu
				if (sender is IControl)
				{
					// In design mode the first click on a control selects it (false), and a
					// further click on the already selected control is reported with true.
					if (sender == _SelectedControl)
					{
						RaiseDesignModeControlClick((sender as Control), true);
					}
					else
					{
						_SelectedControl = (sender as IControl);
						RaiseDesignModeControlClick((sender as Control), false);
					}
				}
			}
			else
			{
				// Tlačítko konfigurace
				if (sender == btnConfig)
				{
					ExecuteConfig();
				}
				// Ukončit
				else if (sender == btnExit)
				{
					ExecuteExit();
				}
				// Jazyk
				else if (sender == btnLanguage)
				{
					ExecuteLanguage();
				}
				// Klávesnice
				else if (sender == btnKeyboard)
				{
					ShowOrHideKeyboard();
				}
				// Kůže
				else if (sender == btnEye)
				{
					SetContrastOrNoContrastSkin();
				}
				// Tlačítko nabídky
				else if (sender is MenuButtonCtrl)
				{
					RaiseAppAction(((MenuButtonCtrl)sender).UserSettings.Action);
				}
				// Vyčistit
				else if (sender == btnClear)
				{
					ClearMailForm();
				}
				// Pořídit fotografii
				else if (sender == btnPhoto)
				{
					// The button panel is disabled for the whole capture and re-enabled only
					// inside TakePhoto.
					pnlButtons.IsEnabled = false;
					// A countdown of zero or fewer seconds, or a disabled countdown, takes the
					// photo immediately.
					if (App.Settings.Mail.CountdownEnabled && App.Settings.Mail.CountdownSeconds > 0)
					{
						this.thumbBorder.Visibility = Visibility.Collapsed;
						this.camCounter.Visibility = Visibility.Visible;
						Countdown = App.Settings.Mail.CountdownSeconds;
						// The bar is first drawn at full width, because Countdown equals
						// CountdownSeconds here.
						ResizeCountdown();
						this.timer.Start();
					}
					else
					{
						TakePhoto();
					}
				}
				// Odeslat e-mail
				else if (sender == btnSend)
				{
                  bool result = SendMail(txtFrom.Text, txtTo.Text, txtSubject.Text, txtBody.Text);
					  
					// The result is logged before the message box, and the form is cleared whether
					// saving succeeded or failed.
					App.Settings.Logger.Report(AppLoggerEventType.SendMail, null, result);
                    
					if (result)
					{                                                   
						MessageBoxWindow.Show(App.AppText(AppText.EmailSucesfullySent), App.AppText(AppText.Info), false, App.MainWindow);
					}
					else
					{					
						MessageBoxWindow.Show(App.AppText(AppText.EmailSucesfullySentError), App.AppText(AppText.Info), true, App.MainWindow);
					}
					ClearMailForm();
				}
			}
		}		
		
		// txt_PreviewMouseLeftButtonDown
		private void txtPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			InitKeyboardFromEditBox();			
		}
		
		// TextChanged
		private void OnTextChanged(object sender, TextChangedEventArgs e)
		{
			AdjustControls();
		}
		
		#endregion
		
		// Časovač odpočítávání fotografování
		void OnTimerTick(object sender, EventArgs e)
		{
			// Worked example with 3 seconds: ticks take Countdown to 2 and 1, redrawing the bar
			// each time, and at 0 the timer stops and the photo is taken. A beep, if enabled,
			// sounds on every tick, including the last.
			Countdown--;
			if (Countdown == 0)
			{
				this.timer.Stop();
				TakePhoto();
			}
			else
			{
				ResizeCountdown();
			}
			if (App.Settings.Mail.CountdownBeep)
			{
				System.Console.Beep();
			}
		}
		
		// Událost LeftButtonUp u ovládacího prvku
		private void lbl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (Mode == ModuleMode.Design)
			{
				// Outside design mode label clicks do nothing.
				RaiseDesignModeControlClick(sender as FrameworkElement, true);
			}
		}
	}
}

/*
 * Shows and edits the application's logger settings: a master logger switch, a click-counter
 * switch and one checkbox per logged event type. InitializeStrings labels the controls,
 * InitializeControls copies App.Settings into the checkboxes and hides event boxes that do not
 * apply to the current App.Type, and UpdateSettings writes the boxes back, rebuilding the
 * ActiveEvents flag set from scratch. Checkbox clicks go through OnSettingClick to the base
 * panel's change notification. The static constructor validates the license for the type before it
 * is first used.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
namespace LorroTra
{
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public partial class AppLoggerConfigPanel : ConfigPanel
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AppLoggerConfigPanel()
		{
			// Builds the checkboxes and text blocks from the panel's markup; the other methods
			// read and write these controls, so this must run first.
			InitializeComponent();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void InitializeStrings()
		{
			base.InitializeStrings();
			// Each label's text is fetched by numeric id from Protection.StringTable and passed
			// through App.ConfigText. The master Enabled box and the click-counter box use the
			// same id, so they show the same caption.
			tbTitle.Text = App.ConfigText(Protection.StringTable.Get(75930));
			chbEnabled.Content = App.ConfigText(Protection.StringTable.Get(75990));
			tbEvents.Text = App.ConfigText(Protection.StringTable.Get(76070));
			tbClicksCounter.Text = App.ConfigText(Protection.StringTable.Get(76150));
			chbClicksCounterEnabled.Content = App.ConfigText(Protection.StringTable.Get(75990));
			chbStartApp.Content = App.ConfigText(Protection.StringTable.Get(76238));
			chbCloseApp.Content = App.ConfigText(Protection.StringTable.Get(76308));
			chbSelectLanguage.Content = App.ConfigText(Protection.StringTable.Get(76378));
			chbRunConfigurator.Content = App.ConfigText(Protection.StringTable.Get(76460));
			chbShowModule.Content = App.ConfigText(Protection.StringTable.Get(76544));
			chbAutoBack.Content = App.ConfigText(Protection.StringTable.Get(76618));
			chbSendMail.Content = App.ConfigText(Protection.StringTable.Get(76688));
			chbSendPostcard.Content = App.ConfigText(Protection.StringTable.Get(76758));
			chbCreatePhoto.Content = App.ConfigText(Protection.StringTable.Get(76836));
			chbNavigate.Content = App.ConfigText(Protection.StringTable.Get(76912));
			chbBlockUrl.Content = App.ConfigText(Protection.StringTable.Get(76982));
			chbPrint.Content = App.ConfigText(Protection.StringTable.Get(77052));
			chbRunApp.Content = App.ConfigText(Protection.StringTable.Get(77116));
			chbScreenSaver.Content = App.ConfigText(Protection.StringTable.Get(77182));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void InitializeControls()
		{
			base.InitializeControls();
			// Change notifications are switched off while stored values are loaded into the
			// controls and switched back on at the end. This keeps the loading of saved settings
			// separate from later user edits reported through RaiseModifySettingsEvent.
			base.CanRaiseModifySettingsEvent = false;
			chbEnabled.IsChecked = App.Settings.Logger.Enabled;
			chbClicksCounterEnabled.IsChecked = App.Settings.ClickCounter.Enabled;
			// A box is ticked only when its event's bits are all present in ActiveEvents. For
			// example, if ActiveEvents holds AutoBack|Print, masking with AutoBack gives AutoBack,
			// so the box is ticked. Masking with CloseApp gives 0, which is not equal to CloseApp,
			// so that box stays clear.
			chbAutoBack.IsChecked = (((int)AppLoggerEventType.AutoBack & (int)App.Settings.Logger.ActiveEvents) == (int)AppLoggerEventType.AutoBack);
			chbBlockUrl.IsChecked = (((int)AppLoggerEventType.BlockUrl & (int)App.Settings.Logger.ActiveEvents) == (int)AppLoggerEventType.BlockUrl);
			chbCloseApp.IsChecked = (((int)AppLoggerEventType.CloseApp & (int)App.Settings.Logger.ActiveEvents) == (int)AppLoggerEventType.CloseApp);
			chbCreatePhoto.IsChecked = (((int)AppLoggerEventType.CreatePhoto & (int)App.Settings.Logger.ActiveEvents) == (int)AppLoggerEventType.CreatePhoto);
			chbNavigate.IsChecked = (((int)AppLoggerEventType.Navigate & (int)App.Settings.Logger.ActiveEvents) == (int)AppLoggerEventType.Navigate);
			chbPrint.IsChecked = (((int)AppLoggerEventType.Print & (int)App.Settings.Logger.ActiveEvents) == (int)AppLoggerEventType.Print);
			chbRunConfigurator.IsChecked = (((int)AppLoggerEventType.RunConfigurator & (int)App.Settings.Logger.ActiveEvents) == (int)AppLoggerEventType.RunConfigurator);
			chbSelectLanguage.IsChecked = (((int)AppLoggerEventType.SelectLanguage & (int)App.Settings.Logger.ActiveEvents) == (int)AppLoggerEventType.SelectLanguage);
			chbSendMail.IsChecked = (((int)AppLoggerEventType.SendMail & (int)App.Settings.Logger.ActiveEvents) == (int)AppLoggerEventType.SendMail);
			chbSendPostcard.IsChecked = (((int)AppLoggerEventType.SendPostcard & (int)App.Settings.Logger.ActiveEvents) == (int)AppLoggerEventType.SendPostcard);
			chbShowModule.IsChecked = (((int)AppLoggerEventType.ShowModule & (int)App.Settings.Logger.ActiveEvents) == (int)AppLoggerEventType.ShowModule);
			chbStartApp.IsChecked = (((int)AppLoggerEventType.StartApp & (int)App.Settings.Logger.ActiveEvents) == (int)AppLoggerEventType.StartApp);
			chbRunApp.IsChecked = (((int)AppLoggerEventType.RunApp & (int)App.Settings.Logger.ActiveEvents) == (int)AppLoggerEventType.RunApp);
			chbScreenSaver.IsChecked = (((int)AppLoggerEventType.ScreenSaver & (int)App.Settings.Logger.ActiveEvents) == (int)AppLoggerEventType.ScreenSaver);
			// Only these four app types hide boxes, and any other type shows every box. A hidden
			// box still holds its loaded value, and UpdateSettings still reads it. A flag that was
			// already set therefore survives a save even though the user cannot see it.
			if (App.Type == AppType.Basic)
			{
				chbSendPostcard.Visibility = Visibility.Collapsed;
				chbCreatePhoto.Visibility = Visibility.Collapsed;
				chbShowModule.Visibility = Visibility.Collapsed;
			}
			else if (App.Type == AppType.Informer)
			{
				chbSendMail.Visibility = Visibility.Collapsed;
				chbSendPostcard.Visibility = Visibility.Collapsed;
				chbCreatePhoto.Visibility = Visibility.Collapsed;
				chbNavigate.Visibility = Visibility.Collapsed;
				chbBlockUrl.Visibility = Visibility.Collapsed;
			}
			else if (App.Type == AppType.Keyboard)
			{
				chbAutoBack.Visibility = Visibility.Collapsed;
				chbBlockUrl.Visibility = Visibility.Collapsed;
				chbCreatePhoto.Visibility = Visibility.Collapsed;
				chbNavigate.Visibility = Visibility.Collapsed;
				chbPrint.Visibility = Visibility.Collapsed;
				chbSelectLanguage.Visibility = Visibility.Collapsed;
				chbSendMail.Visibility = Visibility.Collapsed;
				chbSendPostcard.Visibility = Visibility.Collapsed;
				chbShowModule.Visibility = Visibility.Collapsed;
			}
			else if (App.Type == AppType.Jobs)
			{
				chbBlockUrl.Visibility = Visibility.Collapsed;
				chbCreatePhoto.Visibility = Visibility.Collapsed;
				chbNavigate.Visibility = Visibility.Collapsed;
				chbSendMail.Visibility = Visibility.Collapsed;
				chbSendPostcard.Visibility = Visibility.Collapsed;
			}
			// Notifications are switched back on so that clicks made after loading are reported as
			// settings changes.
			base.CanRaiseModifySettingsEvent = true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UpdateSettings()
		{
			base.UpdateSettings();
			// Reads the nullable IsChecked through .Value, so each of these boxes is expected to
			// hold true or false here.
			App.Settings.Logger.Enabled = chbEnabled.IsChecked.Value;
			App.Settings.ClickCounter.Enabled = chbClicksCounterEnabled.IsChecked.Value;
			// ActiveEvents is cleared first because the steps below can only add bits with |=.
			// Without this reset, unticking a box would leave its event active from the previous
			// save.
			App.Settings.Logger.ActiveEvents = AppLoggerEventType.None;
			bool? isChecked = chbAutoBack.IsChecked;
			// This is true only when the box is checked (true). Both false and an indeterminate
			// null leave the flag unset.
			if (isChecked.GetValueOrDefault() && isChecked.HasValue)
			{
				App.Settings.Logger.ActiveEvents |= AppLoggerEventType.AutoBack;
			}
			isChecked = chbBlockUrl.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked.HasValue)
			{
				App.Settings.Logger.ActiveEvents |= AppLoggerEventType.BlockUrl;
			}
			isChecked = chbCloseApp.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked.HasValue)
			{
				App.Settings.Logger.ActiveEvents |= AppLoggerEventType.CloseApp;
			}
			isChecked = chbCreatePhoto.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked.HasValue)
			{
				App.Settings.Logger.ActiveEvents |= AppLoggerEventType.CreatePhoto;
			}
			isChecked = chbNavigate.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked.HasValue)
			{
				App.Settings.Logger.ActiveEvents |= AppLoggerEventType.Navigate;
			}
			isChecked = chbPrint.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked.HasValue)
			{
				App.Settings.Logger.ActiveEvents |= AppLoggerEventType.Print;
			}
			isChecked = chbRunConfigurator.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked.HasValue)
			{
				App.Settings.Logger.ActiveEvents |= AppLoggerEventType.RunConfigurator;
			}
			isChecked = chbSelectLanguage.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked.HasValue)
			{
				App.Settings.Logger.ActiveEvents |= AppLoggerEventType.SelectLanguage;
			}
			isChecked = chbSendMail.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked.HasValue)
			{
				App.Settings.Logger.ActiveEvents |= AppLoggerEventType.SendMail;
			}
			isChecked = chbSendPostcard.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked.HasValue)
			{
				App.Settings.Logger.ActiveEvents |= AppLoggerEventType.SendPostcard;
			}
			isChecked = chbShowModule.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked.HasValue)
			{
				App.Settings.Logger.ActiveEvents |= AppLoggerEventType.ShowModule;
			}
			isChecked = chbStartApp.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked.HasValue)
			{
				App.Settings.Logger.ActiveEvents |= AppLoggerEventType.StartApp;
			}
			isChecked = chbRunApp.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked.HasValue)
			{
				App.Settings.Logger.ActiveEvents |= AppLoggerEventType.RunApp;
			}
			isChecked = chbScreenSaver.IsChecked;
			if (isChecked.GetValueOrDefault() && isChecked.HasValue)
			{
				// This is the last of the fourteen event boxes. Each box maps to exactly one
				// AppLoggerEventType flag, and InitializeControls reads back the same flags.
				App.Settings.Logger.ActiveEvents |= AppLoggerEventType.ScreenSaver;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSettingClick(object sender, RoutedEventArgs e)
		{
			// Reports any checkbox click as a settings change through the base panel. Neither
			// sender nor e is read, so every setting click is treated the same way.
			RaiseModifySettingsEvent();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static AppLoggerConfigPanel()
		{
			// A static constructor runs once, before the first instance is created or a static
			// member is accessed. LicenseManager.Validate throws a LicenseException when the
			// provider named in the LicenseProvider attribute grants no valid license, and the
			// panel type is then unusable.
			LicenseManager.Validate(typeof(AppLoggerConfigPanel));
		}
	}
}

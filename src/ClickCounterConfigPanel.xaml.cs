/*
 * Settings panel with one checkbox for App.Settings.ClickCounter.Enabled: InitializeControls loads
 * it with change reporting off, the Click handler reports user edits, and UpdateSettings writes
 * the checked state back.
 */
namespace LorroTra
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media.Animation;
	using LorroTra;
	using Xceed.Wpf.Toolkit;
	using Xceed.Wpf.Toolkit.PropertyGrid.Editors;
    using Licensing;

    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
	public partial class ClickCounterConfigPanel : ConfigPanel
	{
		static ClickCounterConfigPanel()
		{
			System.ComponentModel.LicenseManager.Validate(typeof(ClickCounterConfigPanel));
		}

		public ClickCounterConfigPanel() : base()
		{
			InitializeComponent();
		}

		public override void InitializeStrings()
		{
			base.InitializeStrings();

			tbTitle.Text = App.ConfigText(a0sOizhKZt.a0END1YlBH4);
			chbEnabled.Content = App.ConfigText(a0sOizhKZt.a0eyImBxdg);
		}

		public override void InitializeControls()
		{
			base.InitializeControls();

			// Loading the stored value must not be reported as an edit, so the flag is off only
			// around this assignment.
			CanRaiseModifySettingsEvent = false;
			chbEnabled.IsChecked = App.Settings.ClickCounter.Enabled;
			CanRaiseModifySettingsEvent = true;
		}

		public override void UpdateSettings()
		{
			base.UpdateSettings();

			// IsChecked.Value assumes a two-state box; a null state would throw here.
			App.Settings.ClickCounter.Enabled = chbEnabled.IsChecked.Value;
		}

		private void chbEnabled_Click(object sender, RoutedEventArgs e)
		{
			RaiseModifySettingsEvent();
		}
	}
}

/*
 * Shows one enable check box and 24 sliders, sl0 to sl23, and moves their values to and from
 * App.Settings.WatchDog.AudioVolumeManager, where slider sl_i maps to Vol_i. InitializeStrings
 * fills the captions, InitializeControls loads the stored settings into the controls, and
 * UpdateSettings writes the controls back into the settings. Between those calls, user edits on
 * the check box or the sliders report a pending change through RaiseModifySettingsEvent.
 */
using System.Windows;

namespace LorroTra
{
    public partial class WatchDogAudioConfigPanel : ConfigPanel
    {
        public WatchDogAudioConfigPanel()
        {
            this.InitializeComponent();
        }

        #region Initialize

        /// <summary>
        /// The captions come from App.ConfigText lookups by key, after the base panel has set its
        /// own strings.
        /// </summary>
        public override void InitializeStrings()
        {
            base.InitializeStrings();

            this.tbTitle.Text = App.ConfigText("@Plugin/WatchDogAM/WatchDog_Audio_Config");           
            this.chbAudioManagerEnabled.Content = App.ConfigText("@Plugin/WatchDogAM/Vol_EnableAudioControl");
            this.tbAudioVolumeHeader.Text = App.ConfigText("@Plugin/WatchDogAM/Column_Vol_EnableAudioControl");
            this.tbHour.Text = App.ConfigText("@Plugin/WatchDogAM/Vol_Hour");
            this.tbVolume.Text = App.ConfigText("@Plugin/WatchDogAM/Vol_VolumePercent");
        }

        public override void InitializeControls()
        {
            base.InitializeControls();
            
            // Assigning a slider's Value raises ValueChanged, which calls
            // RaiseModifySettingsEvent, so the flag is lowered while the stored values are loaded.
            // It is raised again only after the last control is set.
            this.CanRaiseModifySettingsEvent = false;          
            // Setting IsChecked in code does not raise Click, so only the slider assignments below
            // reach a handler during loading.
            this.chbAudioManagerEnabled.IsChecked = App.Settings.WatchDog.AudioVolumeManager.Enabled;
            // Each slider's index must match the Vol_ suffix, both here and in UpdateSettings, or
            // a value would be shown or stored under another entry.
            this.sl0.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_0;
            this.sl1.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_1;
            this.sl2.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_2;
            this.sl3.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_3;
            this.sl4.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_4;
            this.sl5.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_5;
            this.sl6.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_6;
            this.sl7.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_7;
            this.sl8.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_8;
            this.sl9.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_9;
            this.sl10.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_10;
            this.sl11.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_11;
            this.sl12.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_12;
            this.sl13.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_13;
            this.sl14.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_14;
            this.sl15.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_15;            
            this.sl16.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_16;
            this.sl17.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_17;
            this.sl18.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_18;
            this.sl19.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_19;
            this.sl20.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_20;
            this.sl21.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_21;
            this.sl22.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_22;
            this.sl23.Value = App.Settings.WatchDog.AudioVolumeManager.Vol_23;
            this.CanRaiseModifySettingsEvent = true;
        }

        public override void UpdateSettings()
        {
            base.UpdateSettings();
            
            // IsChecked is a nullable bool, and .Value throws InvalidOperationException if the box
            // is in the indeterminate state.
            App.Settings.WatchDog.AudioVolumeManager.Enabled = this.chbAudioManagerEnabled.IsChecked.Value;
            // The cast truncates the slider's double toward zero, so a slider at 37.8 stores 37.
            App.Settings.WatchDog.AudioVolumeManager.Vol_0 = (int) this.sl0.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_1 = (int) this.sl1.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_2 = (int) this.sl2.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_3 = (int) this.sl3.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_4 = (int) this.sl4.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_5 = (int) this.sl5.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_6 = (int) this.sl6.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_7 = (int) this.sl7.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_8 = (int) this.sl8.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_9 = (int) this.sl9.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_10 = (int) this.sl10.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_11 = (int) this.sl11.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_12 = (int) this.sl12.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_13 = (int) this.sl13.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_14 = (int) this.sl14.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_15 = (int) this.sl15.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_16 = (int) this.sl16.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_17 = (int) this.sl17.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_18 = (int) this.sl18.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_19 = (int) this.sl19.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_20 = (int) this.sl20.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_21 = (int) this.sl21.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_22 = (int) this.sl22.Value;
            App.Settings.WatchDog.AudioVolumeManager.Vol_23 = (int) this.sl23.Value;
        }

        #endregion Initialize

        /// <summary>
        /// Click comes from user interaction, so this handler reports real toggles only.
        /// </summary>
        private void chbAudioManagerEnabled_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseModifySettingsEvent();
        }

        /// <summary>
        /// Runs on every Value change, including the loads in InitializeControls, which is why that
        /// method lowers CanRaiseModifySettingsEvent around them.
        /// </summary>
        private void sl_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.RaiseModifySettingsEvent();
        }
        
    }
}

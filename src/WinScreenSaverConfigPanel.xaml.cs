/*
 * Configuration panel for screen saver settings, built on the ConfigPanel base, whose
 * InitializeStrings, InitializeControls and UpdateSettings it overrides. InitializeControls copies
 * App.Settings.ScreenSaver into the controls, UpdateSettings writes the control values back, and
 * the change handlers report edits through RaiseModifySettingsEvent. SetControlsVisibility shows
 * only the input rows that belong to the selected screen saver type. It runs both after loading
 * and on every type change.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;

namespace LorroTra
{
    /// <summary>
    /// FormatScreenSaverConfigPanel.xaml 的交互逻辑
    /// </summary>
    public partial class ScreenSaverConfigPanel : ConfigPanel
    {
        public ScreenSaverConfigPanel()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 初始化画面文字
        /// </summary>
        public override void InitializeStrings()
        {
            base.InitializeStrings();

            // Each caption and unit label takes its text from App.ConfigText, with one key per
            // label.
            this.tbTitle.Text = App.ConfigText(LorroTra_Core_ScreenSaverConfigPanel_1);
            this.tbType.Text = App.ConfigText(LorroTra_Core_ScreenSaverConfigPanel_2);
            this.tbInterval.Text = App.ConfigText(LorroTra_Core_ScreenSaverConfigPanel_3);
            this.tbIntervalUnit.Text = App.ConfigText(LorroTra_Core_ScreenSaverConfigPanel_4);
            this.tbScrFilePath.Text = App.ConfigText(LorroTra_Core_ScreenSaverConfigPanel_5);
            this.tbImagesDir.Text = App.ConfigText(LorroTra_Core_ScreenSaverConfigPanel_6);
            this.tbDisplayTime.Text = App.ConfigText(LorroTra_Core_ScreenSaverConfigPanel_7);
            this.tbDisplayTimeUnit.Text = App.ConfigText(LorroTra_Core_ScreenSaverConfigPanel_8);

        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        public override void InitializeControls()
        {
            base.InitializeControls();

            // Turned off while values are loaded into the controls, because assignments such as
            // the combo box selection may fire the handlers below. It is turned back on only after
            // every control is filled.
            this.CanRaiseModifySettingsEvent = false;

            // Only ZALTATRO and Professional builds offer the Player screen saver type. Other
            // builds drop it from the list before the stored type is selected.
            if (App.Type != AppType.ZALTATRO
                && App.Type != AppType.Professional)
            {
                this.cbType.Remove(ScreenSaverType.Player);
            }

            this.cbType.SelectedEnumValue = App.Settings.ScreenSaver.Type;
            this.numInterval.Value = App.Settings.ScreenSaver.Interval;
            // The text dictionaries pass through X.Json.Clone here, and again in UpdateSettings on
            // the way back.
            this.txtScrFilePath.TextDictionary = X.Json.Clone<TextDictionary>(App.Settings.ScreenSaver.RunScrFile.FilePath);
            this.txtImagesDir.TextDictionary = X.Json.Clone<TextDictionary>(App.Settings.ScreenSaver.ImagesFromDirectory.Dir);
            this.numDisplayTime.Value = App.Settings.ScreenSaver.ImagesFromDirectory.DisplayTime;

            // Called directly so the rows match the loaded type, whether or not setting
            // SelectedEnumValue raised SelectionChanged.
            this.SetControlsVisibility();

            this.CanRaiseModifySettingsEvent = true;

        }

        /// <summary>
        /// 更新设置
        /// </summary>
        public override void UpdateSettings()
        {
            base.UpdateSettings();

            App.Settings.ScreenSaver.Type = this.cbType.SelectedEnumValue;
            // A null Value, as from an empty box, makes ?? keep the stored setting. For example,
            // clearing the interval field leaves Interval unchanged instead of writing null.
            // DisplayTime below is handled the same way.
            App.Settings.ScreenSaver.Interval = this.numInterval.Value ?? App.Settings.ScreenSaver.Interval;
            App.Settings.ScreenSaver.RunScrFile.FilePath = X.Json.Clone<TextDictionary>(this.txtScrFilePath.TextDictionary);
            App.Settings.ScreenSaver.ImagesFromDirectory.Dir = X.Json.Clone<TextDictionary>(this.txtImagesDir.TextDictionary);
            App.Settings.ScreenSaver.ImagesFromDirectory.DisplayTime = this.numDisplayTime.Value ?? App.Settings.ScreenSaver.ImagesFromDirectory.DisplayTime;

        }

        /// <summary>
        /// 设置画面要素的可见性
        /// </summary>
        private void SetControlsVisibility()
        {
            // Every optional row is collapsed first, so switching types never leaves the previous
            // type's rows visible. The switch then reveals only the new type's rows, and types
            // without a case, such as Player, show none.
            this.tbScrFilePath.Visibility = Visibility.Collapsed;
            this.txtScrFilePath.Visibility = Visibility.Collapsed;
            this.tbImagesDir.Visibility = Visibility.Collapsed;
            this.txtImagesDir.Visibility = Visibility.Collapsed;
            this.tbDisplayTime.Visibility = Visibility.Collapsed;
            this.spDisplayTime.Visibility = Visibility.Collapsed;

            switch (this.cbType.SelectedEnumValue)
            {
                case ScreenSaverType.RunScrFile:
                    this.tbScrFilePath.Visibility = Visibility.Visible;
                    this.txtScrFilePath.Visibility = Visibility.Visible;
                    break;
                case ScreenSaverType.ImagesFromDirectory:
                    this.tbImagesDir.Visibility = Visibility.Visible;
                    this.txtImagesDir.Visibility = Visibility.Visible;
                    this.tbDisplayTime.Visibility = Visibility.Visible;
                    this.spDisplayTime.Visibility = Visibility.Visible;
                    break;
            }
        }

        private void numTimeout_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.RaiseModifySettingsEvent();
        }

        /// <summary>
        /// Raises the modify event and refreshes visibility, so the rows change as soon as the user
        /// picks another type.
        /// </summary>
        private void cbType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.RaiseModifySettingsEvent();
            this.SetControlsVisibility();
        }

        /// <summary>
        /// A text edit only reports a modification. The new text reaches App.Settings only when
        /// UpdateSettings runs.
        /// </summary>
        private void txt_ModifyDataEvent(object sender, RoutedEventArgs e)
        {
            this.RaiseModifySettingsEvent();
        }

    }
}

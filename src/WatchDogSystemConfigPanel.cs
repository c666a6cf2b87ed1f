/*
 * A WPF settings panel that loads Windows restriction settings from WinRegistry into checkboxes, a
 * drive grid and a blocked-application list, and hands the user's choices back. InitializeControls
 * must run before the blocked-app handlers, because it supplies the list they edit. UpdateSettings
 * writes back the task manager, command prompt and registry tools settings. BlockCAD,
 * NoViewOnDrive and BlockedApps are exposed as properties for the caller to read. Every user edit
 * raises the modify-settings event, and drive or blocked-app edits also reveal a reboot notice.
 */
using System;
using System.Collections.Generic;
using LorroTra;
using LorroTra.X;
using System.Resources;
using System.Windows;
using Microsoft.Win32;
using System.IO;
using System.Windows.Controls;

namespace LorroTra
{
    /// <summary>
    /// SystemConfigPanel.xaml 的互動邏輯
    /// </summary>
    public partial class WatchDogSystemConfigPanel : ConfigPanel
    {
        public bool BlockCAD { get { return this.chbBlockCAD.IsChecked.Value; } }
        public bool DisableTaskMgr { get { return this.chbDisableTaskMgr.IsChecked.Value; } }
        public bool DisableCMD { get { return this.chbDisableCMD.IsChecked.Value; } }
        public bool DisableRegistryTools { get { return this.chbDisableRegistryTools.IsChecked.Value; } }
        /// <summary>
        /// Adds up NoViewOnDriveFlag for each drive whose IsVisible is false. For example, hidden
        /// drives with flags 4 and 8 give 12. An empty list, or one where every drive is visible,
        /// gives 0.
        /// </summary>
        public int NoViewOnDrive { get { 
            int len = 0;
            foreach (var drive in _DriveList)
            {
                if (!drive.IsVisible)
                    len += drive.NoViewOnDriveFlag;
            }
            return len; } }

        /// <summary>
        /// This list is cleared and refilled on each InitializeControls and is bound to dgDrives,
        /// so the grid edits these objects in place.
        /// </summary>
        DriveInfoExCollection _DriveList = new DriveInfoExCollection();
        #region 運行黑名單
        /// <summary>
        /// The setter shows the reboot notice whatever value is assigned, including false.
        /// </summary>
        public bool BlockAppChanged {
            get { return _BlockAppChanged; }
            set { 
                _BlockAppChanged = value;
                this.tbBlockedAppsInfo.Visibility = Visibility.Visible;
            }
        }
        bool _BlockAppChanged = false;
        #endregion
        /// <summary>
        /// Stays null until InitializeControls loads it from WinRegistry.DisallowRun. The add and
        /// delete handlers use it without a null check.
        /// </summary>
        List<string> _BlockApps = null;//禁止運行的程序列表

        public WatchDogSystemConfigPanel()
        {
            InitializeComponent();
            // Both reboot notices start hidden and appear only after a drive or blocked-app edit.
            this.tbDriverInfo.Visibility = Visibility.Collapsed;
            this.tbBlockedAppsInfo.Visibility = Visibility.Collapsed;

        }

        public override void InitializeStrings()
        {
            base.InitializeStrings();

            this.tbTitle.Text = App.ConfigText("SystemConfig");
            this.chbDisableTaskMgr.Content = App.ConfigText("DisableTaskMgr");
            this.chbDisableCMD.Content = App.ConfigText("DisableCMDPrompt");
            this.chbBlockCAD.Content = App.ConfigText("BlockCAD");
            this.tiGeneral.Header = App.ConfigText("General");
            this.chbDisableRegistryTools.Content = App.ConfigText("DisableRegistryTools");
            this.tiHideDrives.Header = App.ConfigText("HiddenDrives");
            this.tbDrives.Text = App.ConfigText("AllowHidenDrivePage");
            this.colName.Header = App.ConfigText("DriverBaseName");
            this.colTitle.Header = App.ConfigText("DriverTitle");
            this.tbDriverInfo.Text = App.ConfigText("WatchDogWillReboot");
            this.tbBlockedAppsInfo.Text = App.ConfigText("WatchDogWillReboot");
            this.tiBlockApps.Header = App.ConfigText("BlockedApps");
            this.colBlockAppName.Header = App.ConfigText("BlockedAppName");
            this.llAddBlockApp.Text = App.ConfigText("AddBlockedApp");
            // The delete column's buttons read their caption from the grid's Tag.
            this.dgBlockApps.Tag = App.ConfigText("MenuItemRemove");
        }
        public override void InitializeControls()
        {
            base.InitializeControls();
            this._DriveList.Clear();
            // The modify-settings flag is off while stored values are pushed into the controls,
            // and it is turned back on at the end of this method.
            CanRaiseModifySettingsEvent = false;
            this.chbBlockCAD.IsChecked = WinRegistry.BlockCAD;
            this.chbDisableTaskMgr.IsChecked = WinRegistry.DisableTaskManager;
            this.chbDisableCMD.IsChecked = WinRegistry.DisableCMD;
            this.chbDisableRegistryTools.IsChecked = WinRegistry.DisableRegistryTools;
            #region Hide Drive
            // Editions other than Professional and ZALTATRO hide these options, but their stored values
            // are still loaded.
            if(App.Type != AppType.Professional && App.Type != AppType.ZALTATRO)
            {
                this.chbDisableCMD.Visibility = System.Windows.Visibility.Collapsed;
                this.chbDisableRegistryTools.Visibility = System.Windows.Visibility.Collapsed;
                this.chbDisableTaskMgr.Visibility = System.Windows.Visibility.Collapsed;
                this.tiHideDrives.Visibility = System.Windows.Visibility.Collapsed;
                this.tiBlockApps.Visibility = System.Windows.Visibility.Collapsed;
            }
            // The stored hidden-drive value is passed to every DriveInfoEx. NoViewOnDrive later
            // builds a new value from the drives left not visible.
            int level = WinRegistry.NoViewOnDrive;
            foreach (var drive in DriveInfo.GetDrives())
            {
                // Only fixed, removable and CD-ROM drives are listed. Other drive types never
                // contribute a flag to NoViewOnDrive.
                if (drive.DriveType == DriveType.Fixed ||
                    drive.DriveType == DriveType.Removable ||
                    drive.DriveType == DriveType.CDRom)
                {
                    DriveInfoEx newDriveEx = new DriveInfoEx(drive, level);
                    _DriveList.Add(newDriveEx);
                }
            }
            this.dgDrives.ItemsSource = _DriveList;
            
#endregion
            _BlockApps = WinRegistry.DisallowRun;
            this.dgBlockApps.ItemsSource = _BlockApps;
            CanRaiseModifySettingsEvent = true;
        }
        /// <summary>
        /// Each value is compared first, so a registry entry is written only when the checkbox
        /// differs from it. BlockCAD, hidden drives and blocked apps are not written here.
        /// </summary>
        public override void UpdateSettings()
        {
            base.UpdateSettings();
            if (WinRegistry.DisableTaskManager != this.chbDisableTaskMgr.IsChecked.Value)
                WinRegistry.DisableTaskManager = this.chbDisableTaskMgr.IsChecked.Value;
            if (WinRegistry.DisableCMD != this.chbDisableCMD.IsChecked.Value)
                WinRegistry.DisableCMD = this.chbDisableCMD.IsChecked.Value;
            if (WinRegistry.DisableRegistryTools != this.chbDisableRegistryTools.IsChecked.Value)
                WinRegistry.DisableRegistryTools = this.chbDisableRegistryTools.IsChecked.Value;
        }
        /// <summary>
        /// 添加运行黑名单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void llAddBlockApp_LinkClicked(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = App.ConfigText("ApplicationFileFilter");
            if (dlg.ShowDialog() == true)
            {
                // List<string> sends no change notifications, and assigning the same instance
                // again would not refresh the grid. Clearing ItemsSource first forces the grid to
                // rebind and show the new entry.
                this.dgBlockApps.ItemsSource = null;
                // Only the file name is kept, without its folder. The same name can be added more
                // than once, because no duplicate check is made.
                _BlockApps.Add(Path.GetFileName(dlg.FileName));
                this.dgBlockApps.ItemsSource = _BlockApps;
                this.RaiseModifySettingsEvent();
                this.BlockAppChanged = true;
            }
        }
        /// <summary>
        /// 删除黑名单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // Acts on the grid's selected row, not on the button's own row. It returns quietly
            // when nothing is selected or the item is not a string.
            if (this.dgBlockApps.SelectedItem == null)
                return;
            string appName = this.dgBlockApps.SelectedItem as string;
            if (appName == null)
                return;
            if (MessageBox.Show(App.ConfigText("RemoveItemQ"), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;
            this.dgBlockApps.ItemsSource = null;
            // List.Remove deletes only the first matching entry, so one copy of a duplicate name
            // stays.
            _BlockApps.Remove(appName);
            this.dgBlockApps.ItemsSource = _BlockApps;
            this.RaiseModifySettingsEvent();
            this.BlockAppChanged = true;
        
        }
        /// <summary>
        /// 获取复制的运行黑名单
        /// </summary>
        public List<string> BlockedApps
        {
            // Serializes and deserializes the list through JSON, so callers get a separate copy
            // and cannot change the panel's list.
            get { return Json.Clone<List<string>>(_BlockApps); }
        }

        
        private void cb_Checked(object sender, RoutedEventArgs e)
        {
            this.RaiseModifySettingsEvent();
        }

        /// <summary>
        /// Marks settings as modified and shows the reboot notice after a drive's checkbox is
        /// checked.
        /// </summary>
        private void chkViewModel_Checked(object sender, RoutedEventArgs e)
        {
            this.RaiseModifySettingsEvent();
            this.tbDriverInfo.Visibility = Visibility.Visible;
        }

    }
}

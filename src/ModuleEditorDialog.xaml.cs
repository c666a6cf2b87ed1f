/*
 * Provides a modal designer window that builds a design-mode Module from a ModuleSettings object
 * and lets the user rearrange, restyle, add, delete and caption its controls before closing.
 * Execute constructs the dialog with settings, and the dialog edits the object returned by
 * X.Json.Clone rather than the caller's reference. Window_Loaded builds the module, mirrors its
 * visual tree into the tvItems tree view, and starts a one-second timer that refreshes button
 * enablement. Most structural edits go through EditModule: current UI state is written back into
 * ModuleSettings, then the module and tree are rebuilt from it. Closing either saves into
 * ModuleSettings (Result true) or falls back to the static updater snapshot taken by the Save menu
 * item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Controls.Ribbon;

namespace LorroTra
{
    /// <summary>
    /// 可視化編輯對話框。
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class ModuleEditorDialog : Window
    {
        private List<ScreenSize> availableScreenSizes;
        private List<AppLang> availableLanguages;
        /// <summary>
        /// Name of the skin that was current when the dialog was constructed; Window_Closed
        /// reapplies it, because picking a skin in the gallery changes the application-wide skin
        /// for preview.
        /// </summary>
        private string defaultSkinName;
        /// <summary>
        /// Set while InitializeControls fills the ribbon so that the skin and grid-spinner change
        /// handlers do not react to programmatic assignments.
        /// </summary>
        private bool isInitializing;
        /// <summary>
        /// Stays false for all of Window_Loaded, so the screen-size selections made during loading
        /// resize the module without writing DesignerSize or marking the document modified.
        /// </summary>
        private bool isStarted;
        /// <summary>
        /// Working background for the module, captured from ModuleSettings on load; the same object
        /// is passed to BackgroundDialog, to Module.UpdateBackground and into saved settings.
        /// </summary>
        private Background defaultModuleBackground;
        private ModuleSettings oModuleSettings;
        /// <summary>
        /// Static, so it is shared by all instances; it holds the snapshot made by the Save menu
        /// item and is what Execute returns when the dialog ends without Result set.
        /// </summary>
        private static ModuleSettings updater;
        /// <summary>
        /// Polls RefreshMenu once per second from Window_Loaded until Window_Closed stops it.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer timerUpdateMenu;
        /// <summary>
        /// Settings being edited; the module and tree are always rebuilt from this object.
        /// </summary>
        private ModuleSettings editModuleSettings;
        private bool isModify;
        private bool result;
        private Module module;

        /// <summary>
        /// 可視化編輯器相關配置。
        /// </summary>
        public ModuleSettings ModuleSettings
        {
            get
            {
                // Lazily creates a default instance, so this getter never returns null and the
                // parameterless constructor still edits a usable, empty configuration.
                if (editModuleSettings == null)
                    editModuleSettings = new ModuleSettings();
                return editModuleSettings;
            }
            set
            {
                editModuleSettings = value;
            }
        }

        /// <summary>
        /// 指示是否有修改。
        /// </summary>
        public bool IsModify
        {
            get
            {
                return isModify;
            }
            // Every write refreshes the window title, so the " *" marker follows the flag
            // immediately.
            set
            {
                isModify = value;
                SetTitle();
            }
        }

        /// <summary>
        /// 窗口標題。
        /// </summary>
        public string WindowTitle
        {
            get
            {
                // The localized text is used as a format string with App.Title as argument {0};
                // for example a pattern "{0} - Editor" with modifications pending gives "<title> -
                // Editor *".
                string title = string.Format(App.ConfigText("對話框","menu_module_editor_dialog"), App.Title);
                if (IsModify)
                    title += " *";
                return title;
            }
        }

        /// <summary>
        /// 取回對話框結果。
        /// </summary>
        public bool Result
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
            }
        }

        /// <summary>
        /// 模組。
        /// </summary>
        public Module Module
        {
            get
            {
                return module;
            }
            set
            {
                module = value;
            }
        }

        /// <summary>
        /// Runs once before the type is first used.
        /// </summary>
        static ModuleEditorDialog()
        {
            // LicenseManager.Validate raises a LicenseException when the declared provider grants
            // no license; thrown from a static constructor this makes the type unusable for the
            // rest of the process.
            LicenseManager.Validate(typeof(ModuleEditorDialog));
            updater = null;
        }

        /// <summary>
        /// 構造。
        /// </summary>
        public ModuleEditorDialog()
        {
            // Only resets fields and loads the XAML; nothing is built until the Loaded event.
            this.availableScreenSizes = null;
            this.availableLanguages = null;
            this.defaultSkinName = null;
            this.isInitializing = false;
            this.isStarted = false;
            this.defaultModuleBackground = null;
            this.oModuleSettings = null;
            this.timerUpdateMenu = null;
            this.editModuleSettings = null;
            this.isModify = false;
            this.result = false;
            this.module = null;
            InitializeComponent();
        }

        /// <summary>
        /// 構造。
        /// </summary>
        /// <param name="moduleSettings">可視化編輯器相關配置。</param>
        public ModuleEditorDialog(ModuleSettings moduleSettings)
            : this()
        {
            // A null argument leaves the dialog with the lazily created default settings; Execute
            // already returns null before reaching this.
            if (moduleSettings == null)
                return;
            // oModuleSettings keeps the caller's reference while editing happens on
            // editModuleSettings.
            this.oModuleSettings = moduleSettings;
            this.editModuleSettings = X.Json.Clone(moduleSettings);
            // Remembered here, before any gallery change, so Window_Closed can restore it.
            if (App.Skins.CurrentSkin != null)
                this.defaultSkinName = App.Skins.CurrentSkin.Name;
        }

        private void SetControlsText()
        {
            rtHome.Header = App.ConfigText("界面元素","tab_home");
            rgModuleView.Header = App.ConfigText("界面元素", "group_module_settings");
            rgModuleElements.Header = App.ConfigText("界面元素", "group_module_elements");
            rgFile.Header = App.ConfigText("界面元素", "group_document");
            rgView.Header = App.ConfigText("界面元素", "group_view");
            this.tbModuleLanguage.Text = App.ConfigText("輔助","assist_module_language");
            this.tbScreenSize.Text = App.ConfigText("輔助","assist_screen_size");
            this.tbSkin.Text = App.ConfigText("輔助", "assist_skin");
            this.btnModuleBackground.Label = App.ConfigText("按鈕", "button_module_background");
            btnSaveDocument.Label = App.ConfigText("按鈕","button_save");
            btnKeyboard.Label = App.ConfigText("按鈕", "button_keyboard");
            btnAddButton.Label = App.ConfigText("按鈕", "button_add");
            btnDelete.Label = App.ConfigText("按鈕", "button_delete");
            btnCopyButtonSettings.Label = App.ConfigText("按鈕", "button_copy_style");
            this.btnEditButton.Label = App.ConfigText("按鈕", "button_settings");
            this.btnButtonStyle.Label = App.ConfigText("按鈕", "button_style");
            btnImportButtonCaptions.Label = App.ConfigText("按鈕", "button_import_captions");
            miExit.Header = App.ConfigText("按鈕","button_popup_exit");
            miSaveDocument.Header = App.ConfigText("按鈕", "button_save");
            tbModuleZoom.Text = App.ConfigText("輔助", "assist_module_zoom");
            this.tbGridMenuColumnsCount.Text = App.ConfigText("輔助", "assist_grid_menu_columns_count");
            this.tbGridMenuColumnsSpacing.Text = App.ConfigText("輔助", "assist_grid_menu_columns_spacing");
            this.tbGridMenuRowsCount.Text = App.ConfigText("輔助", "assist_grid_menu_rows_count");
            this.tbGridMenuRowsSpacing.Text = App.ConfigText("輔助", "assist_grid_menu_rows_spacing");
            this.chbScale.Label = App.ConfigText("其他", "scale");
            this.Title = WindowTitle;
        }

        /// <summary>
        /// 初始化控件。
        /// </summary>
        public void InitializeControls()
        {
            // Handlers attached to the spinners and the skin gallery check this flag and return
            // early while it is set.
            isInitializing = true;

            availableScreenSizes = ScreenSize.GetScreenSizes();
            rcbgcScreenSize.ItemsSource = availableScreenSizes;
            // Starts on the first listed size; UpdateOption later replaces it with the size that
            // matches DesignerSize.
            rcbgScreenSize.SelectedItem = availableScreenSizes[0];

            rcbgcSkin.ItemsSource = App.Skins.Skins;
            rcbgSkin.SelectedItem = App.Skins.CurrentSkin;

            availableLanguages = App.Settings.Languages.AppLangList;
            rcbgcModuleLanguage.ItemsSource = availableLanguages;

            // Selects the entry whose Lang equals the configured application language; if none
            // matches, no language is selected.
            foreach (AppLang ln in availableLanguages)
            {
                if (ln.Lang == App.Settings.Languages.AppLang)
                {
                    rcbgModuleLanguage.SelectedItem = ln;
                    break;
                }
            }

            // All type-specific commands start hidden, then only the ones valid for the module
            // type are shown; other types keep them all hidden.
            btnAddButton.Visibility = Visibility.Collapsed;
            btnDelete.Visibility = Visibility.Collapsed;
            btnCopyButtonSettings.Visibility = Visibility.Collapsed;
            btnEditButton.Visibility = Visibility.Collapsed;
            btnButtonStyle.Visibility = Visibility.Collapsed;
            gridMenuGrid.Visibility = Visibility.Collapsed;
            chbScale.Visibility = Visibility.Collapsed;
            btnImportButtonCaptions.Visibility = Visibility.Collapsed;
            // The getter never returns null, so the spinners and the scale check box are always
            // loaded from the current settings here.
            if (ModuleSettings != null)
            {
                numGridMenuRowsCount.Value = ModuleSettings.GridMenuModule.RowsCount;
                numGridMenuColumnsCount.Value = ModuleSettings.GridMenuModule.ColumnsCount;
                numGridMenuRowsSpacing.Value = ModuleSettings.GridMenuModule.RowSpacing;
                numGridMenuColumnsSpacing.Value = ModuleSettings.GridMenuModule.ColumnSpacing;
                chbScale.IsChecked = ModuleSettings.Scale;
                // Grid menus get the rows/columns panel but no add or delete buttons, because
                // their button count comes from the grid dimensions.
                if (ModuleSettings.Type == ModuleType.GridMenu)
                {
                    btnCopyButtonSettings.Visibility = Visibility.Visible;
                    btnEditButton.Visibility = Visibility.Visible;
                    gridMenuGrid.Visibility = Visibility.Visible;
                    btnButtonStyle.Visibility = Visibility.Visible;
                    btnImportButtonCaptions.Visibility = Visibility.Visible;
                    chbScale.Visibility = Visibility.Visible;
                }
                else if (ModuleSettings.Type == ModuleType.Menu) 
                {
                    btnAddButton.Visibility = Visibility.Visible;
                    btnDelete.Visibility = Visibility.Visible;
                    btnCopyButtonSettings.Visibility = Visibility.Visible;
                    btnEditButton.Visibility = Visibility.Visible;
                    btnButtonStyle.Visibility = Visibility.Visible;
                    chbScale.Visibility = Visibility.Visible;
                    btnImportButtonCaptions.Visibility = Visibility.Visible;
                } 
            }

            // Cleared only after every programmatic value is set, so none of those assignments
            // triggers EditModule.
            isInitializing = false;

        }

        /// <summary>
        /// 顯示標題。
        /// </summary>
        public void SetTitle()
        {
            this.Title = WindowTitle;
        }

        private void CreateModule()
        {
            // Creates the module in Design mode from the settings type, then asks it to build its
            // content; it is only added to panelContainer and wired to events when that build
            // reports success.
            if (ModuleSettings != null)
            {
                this.Module = LorroTra.Module.CreateModule(ModuleSettings.Type, ModuleMode.Design);
                if (Module != null)
                {
                    if (this.Module.CreateModule(null, ModuleSettings, true))
                    {
                        // These events feed back into the dialog: button changes mark the document
                        // modified, and designer clicks select or open the matching tree item.
                        this.Module.MenuButtonChangedEvent += On_MenuButton_Changed;
                        this.Module.DesignModeControlClick += On_DesignModeControlClick;
                        this.panelContainer.Children.Add(this.Module);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree from scratch because each rebuild of the module creates new elements
        /// and the old tree items would point at discarded controls.
        /// </summary>
        private void CreateModuleSettings()
        {
            tvItems.Items.Clear();
            if (this.Module == null || this.Module.RootPanel == null || this.Module.RootPanel == null) return;
            // Each direct visual child of RootPanel starts a branch with no parent item, so it
            // becomes a top-level tree node.
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(this.Module.RootPanel); i++)
                CreateModuleSettingsRecuse(VisualTreeHelper.GetChild(this.Module.RootPanel, i), null);
        }

        /// <summary>
        /// Walks the visual tree depth first; a branch ends at any node that is not both a
        /// FrameworkElement and an IControl, and its descendants are not visited.
        /// </summary>
        private void CreateModuleSettingsRecuse(DependencyObject control, TreeViewItem parentTVI)
        {
            if (control == null) return;
            FrameworkElement fe = control as FrameworkElement;
            if (fe == null) return;
            IControl mbc = control as IControl;
            if (mbc == null) return;
            string name = fe.Name;
            // When the virtual keyboard is off, the element named "keyboard" is collapsed in the
            // designer and left out of the tree with all its children.
            if (!App.VirtualKeyboardEnabled)
            {
                if (name == "keyboard")
                {
                    fe.Visibility = Visibility.Collapsed;
                    return;
                }
            }
            // A control hidden from the designer adds no node of its own, but if
            // DesignerShowChildren is set its children are attached to the current parent,
            // flattening that level.
            if (!mbc.DesignerVisible)
            {
                if (mbc.DesignerShowChildren)
                    for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(control); i++)
                        CreateModuleSettingsRecuse(System.Windows.Media.VisualTreeHelper.GetChild(control, i), parentTVI);
            }
            else
            {
                UserControlSettingsTreeViewItem ni_tvi = new UserControlSettingsTreeViewItem(fe, this);
                // The element's Tag points back to its tree item; designer clicks and the
                // copy-settings handler rely on this link to find the node for a control.
                fe.Tag = ni_tvi;
                ni_tvi.IsExpanded = true;

                if (parentTVI == null)
                    tvItems.Items.Add(ni_tvi);
                else
                    parentTVI.Items.Add(ni_tvi);

                // Children are nested under the new node only when the control allows it.
                if (mbc.DesignerShowChildren)
                    for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(control); i++)
                        CreateModuleSettingsRecuse(System.Windows.Media.VisualTreeHelper.GetChild(control, i), ni_tvi);
                
            }
        }

        /// <summary>
        /// Writes the dialog's current state into the given settings: control settings are
        /// collected again from the tree, and grid and scale values come from the ribbon.
        /// </summary>
        private void UpdateModuleSettings(ModuleSettings settings)
        {
            if (settings != null)
            {
                // Cleared and refilled from the tree, so a control deleted from the tree
                // disappears from the settings and the button count is recounted from zero.
                settings.ControlSettings.Clear();
                settings.MenuModule.ButtonsCount = 0;
                // A spinner that is missing or has no value contributes 0.
                if (numGridMenuColumnsCount != null)
                    settings.GridMenuModule.ColumnsCount = numGridMenuColumnsCount.Value == null ? 0 : numGridMenuColumnsCount.Value.Value;
                else
                    settings.GridMenuModule.ColumnsCount = 0;
                if (numGridMenuRowsCount != null)
                    settings.GridMenuModule.RowsCount = numGridMenuRowsCount.Value == null ? 0 : numGridMenuRowsCount.Value.Value;
                else
                    settings.GridMenuModule.RowsCount = 0;
                if (numGridMenuColumnsSpacing != null)
                    settings.GridMenuModule.ColumnSpacing = numGridMenuColumnsSpacing.Value == null ? 0 : (double)numGridMenuColumnsSpacing.Value.Value;
                else
                    settings.GridMenuModule.ColumnSpacing = 0;
                if (numGridMenuRowsSpacing != null)
                    settings.GridMenuModule.RowSpacing = numGridMenuRowsSpacing.Value == null ? 0 : (double)numGridMenuRowsSpacing.Value.Value;
                else
                    settings.GridMenuModule.RowSpacing = 0;
                // Walks the tree in the same depth-first order used for naming, filling
                // ControlSettings keyed by element name.
                if (tvItems != null)
                {
                    foreach (UserControlSettingsTreeViewItem tvi in tvItems.Items)
                        UpdateModuleSettingsRecuse(tvi, settings);
                }
                // Background and the MenuModule and GridMenuModule blocks are taken from the
                // dialog's own state after the tree walk.
                settings.Background = X.Json.Clone(this.defaultModuleBackground);
                settings.MenuModule = X.Json.Clone(this.ModuleSettings.MenuModule);
                settings.GridMenuModule = X.Json.Clone(this.ModuleSettings.GridMenuModule);
                // Read with .Value, so the check box is expected to hold true or false, never the
                // indeterminate state.
                settings.Scale = chbScale.IsChecked.Value;
            }
        }

        /// <summary>
        /// Recursive step of the tree walk: each item with an element adds one ControlSettings
        /// entry, and each menu button also raises ButtonsCount by one.
        /// </summary>
        private void UpdateModuleSettingsRecuse(UserControlSettingsTreeViewItem tvi, ModuleSettings settings)
        {
            if (tvi == null || settings == null) return;
            if (tvi.Element != null)
            {
                if (tvi.Element is MenuButtonCtrl)
                {
                    MenuButtonCtrl mbc = tvi.Element as MenuButtonCtrl;
                    // Only in a free-layout MenuModule are buttons placed on a Canvas, so only
                    // there are the Canvas.Left/Top position and rendered size copied into the
                    // button's settings.
                    if (this.Module is MenuModule)
                    {
                        mbc.UserSettings.Location = new Point(Canvas.GetLeft(mbc), Canvas.GetTop(mbc));
                        mbc.UserSettings.MenuButton.Size = new Size(mbc.ActualWidth, mbc.ActualHeight);
                    }
                    
                   settings.MenuModule.ButtonsCount++;
                }
                // Keyed by element name, so names have to be distinct; RenameUserControls keeps
                // menu buttons numbered uniquely.
                settings.ControlSettings.Add(tvi.Element.Name, (tvi.Element as IControl).UserSettings);
            }

            // Children are processed after their parent, so parents appear first in
            // ControlSettings.
            foreach (UserControlSettingsTreeViewItem ch_tvi in tvi.Items)
                UpdateModuleSettingsRecuse(ch_tvi, settings);
        }

        private void OkOperation()
        {
            UpdateModuleSettings(this.ModuleSettings);
            IsModify = false;
        }

        /// <summary>
        /// 編輯用戶控件設定。
        /// </summary>
        /// <param name="tvi">裝載用戶控件設定的樹型節點。</param>
        public void EditControl(UserControlSettingsTreeViewItem tvi)
        {
            if (tvi == null)
                return;
            // The button's current canvas position and rendered size are copied into its settings
            // first, so the settings window opens with the layout the user has dragged to.
            if (tvi.Element is MenuButtonCtrl)
            {
                (tvi.Element as MenuButtonCtrl).UserSettings.Location = new Point(Canvas.GetLeft(tvi.Element), Canvas.GetTop(tvi.Element));
                (tvi.Element as MenuButtonCtrl).UserSettings.MenuButton.Size = new Size(tvi.Element.ActualWidth, tvi.Element.ActualHeight);
            }
            // Only a confirmed settings window changes anything; on cancel the control and the
            // tree item are left as they were.
            if (UserControlSettingsWindow.Execute(tvi.Element as IControl, this, this.ModuleSettings.ID))
            {
                IsModify = true;
                // Pushes the edited settings back onto the live control before the tree check box
                // is synchronized with its visibility.
                if (tvi.Element is IControl)
                    (tvi.Element as IControl).UpdateSettings();
                if (tvi.CheckBox != null)
                {
                    // The tree item's check box is three-state: Visible maps to checked, Hidden to
                    // indeterminate (null) and Collapsed to unchecked.
                    switch (tvi.Element.Visibility)
                    {
                        case Visibility.Visible:
                            tvi.CheckBox.IsChecked = true;
                            break;
                        case Visibility.Hidden:
                            tvi.CheckBox.IsChecked = null;
                            break;
                        case Visibility.Collapsed:
                            tvi.CheckBox.IsChecked = false;
                            break;

                    }
                    tvi.UpdateLinkCtrl();
                }
            }
        }

        /// <summary>
        /// 更新配置菜單狀態
        /// </summary>
        public void RefreshMenu()
        {
            // Called every second by the timer; it only adjusts IsEnabled on the ribbon buttons
            // from the designer's current selection.
            if (this.Module == null) return;
            IControl control = this.Module.DesignerSelectedControl;
            this.btnDelete.IsEnabled = control == null ? false : true;
            // Edit, style and copy also require the selected control's owner element to be
            // visible; delete only needs a selection.
            this.btnEditButton.IsEnabled = control != null && control.OwnerElement.Visibility == Visibility.Visible ? true : false;
            this.btnButtonStyle.IsEnabled = control != null && control.OwnerElement.Visibility == Visibility.Visible ? true : false;
            this.btnCopyButtonSettings.IsEnabled = control != null && control.OwnerElement.Visibility == Visibility.Visible ? true : false;
            App.DoEvents();
        }

        /// <summary>
        /// 對模組中用戶控件名稱進行修正。
        /// </summary>
        public void RenameUserControls()
        {
            if (this.Module == null) return;
            // Shared counter passed by reference so numbering continues across sibling subtrees,
            // e.g. three buttons in two branches become MenuButton0, MenuButton1 and MenuButton2.
            int idx = 0;
            foreach (UserControlSettingsTreeViewItem tvi in this.tvItems.Items)
                RenameUserControlsRecuse(tvi, ref idx);
        }

        private void RenameUserControlsRecuse(UserControlSettingsTreeViewItem tvi, ref int idx)
        {
            if (tvi == null) return;
            // Only menu buttons are renamed and counted; other nodes are still walked for their
            // children.
            if (tvi.Element is MenuButtonCtrl)
            {
                tvi.Name = String.Format("MenuButton{0}", idx);
                tvi.Element.Name = tvi.Name;
                idx++;
            }

            foreach (UserControlSettingsTreeViewItem ch_itvi in tvi.Items)
                RenameUserControlsRecuse(ch_itvi, ref idx);
        }

        /// <summary>
        /// Returns menu buttons in depth-first tree order, the same order RenameUserControlsRecuse
        /// uses, so list index n matches the button named MenuButton{n} after a rename.
        /// </summary>
        private List<IControl> GetUserControls()
        {
            List<IControl> controls = new List<IControl>();
            foreach (UserControlSettingsTreeViewItem tvi in tvItems.Items)
                GetUserControlsRecuse(tvi, controls);
            return controls;
        }

        private void GetUserControlsRecuse(UserControlSettingsTreeViewItem tvi, List<IControl> controls)
        {
            if (tvi == null || controls == null) return;
            if (tvi.Element is MenuButtonCtrl)
                controls.Add(tvi.Element as MenuButtonCtrl);
            foreach (UserControlSettingsTreeViewItem ch_tvi in tvi.Items)
                GetUserControlsRecuse(ch_tvi, controls);
        }

        /// <summary>
        /// Central rebuild step: flushes the UI into ModuleSettings, rebuilds the module from it,
        /// then rebuilds the tree; createButton asks for one extra button.
        /// </summary>
        private void EditModule(bool createButton)
        {
            if (this.Module == null)
                return;
            UpdateModuleSettings(this.ModuleSettings);
            // The count was just recalculated from the tree, so adding one makes CreateModule
            // produce one more button than currently exists.
            if (createButton)
                this.ModuleSettings.MenuModule.ButtonsCount++;
            this.Module.CreateModule(null, this.ModuleSettings, true);
            // Must follow the module rebuild, because the tree is built from the module's new
            // visual tree.
            CreateModuleSettings();
            IsModify = true;
        }

        /// <summary>
        /// Selects the screen-size entry that matches the stored designer size; with no exact width
        /// and height match the current selection stays.
        /// </summary>
        private void UpdateOption()
        {
            if (this.ModuleSettings == null)
                return;
            System.Drawing.Size size = this.ModuleSettings.DesignerSize;
            // An unset designer size is treated as 1024 x 768.
            if (size.IsEmpty)
                size = new System.Drawing.Size(1024, 768);
            foreach (ScreenSize value in this.availableScreenSizes)
            {
                if (value.Width == size.Width && value.Height == size.Height)
                {
                    this.rcbgScreenSize.SelectedItem = value;
                    break;
                }
            }
        }

        /// <summary>
        /// 顯示可視化編輯對話框。
        /// </summary>
        /// <param name="moduleSettings">模組配置。</param>
        /// <param name="owner">父窗口。</param>
        /// <returns>無或對話框返回的模組配置。</returns>
        public static ModuleSettings Execute(ModuleSettings moduleSettings, Window owner)
        {
            // Returns null for null input without creating a window.
            if (moduleSettings == null)
                return null;

            // Cleared before each session so a snapshot from an earlier dialog can never be
            // returned.
            updater = null;

            ModuleEditorDialog ped = new ModuleEditorDialog(moduleSettings);
            ped.Owner = owner;
            ped.ShowDialog();
            // Result is true only when the user answered Yes to the save prompt while closing.
            if (ped.Result)
            {
                return X.Json.Clone(ped.ModuleSettings);
            }
            else
            {
                // Otherwise the outcome is the value X.Json.Clone gives for the Save-menu
                // snapshot, which stays null if Save was not used during this session.
                return X.Json.Clone(updater);
            }
        }




        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The on-screen keyboard is configured and the View group shown only when the virtual
            // keyboard feature is on.
            if (App.VirtualKeyboardEnabled)
            {
                keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
                keyboard.InitKeyboardCtrl();
                keyboard.InitKeys();
                rgView.Visibility = Visibility.Visible;
            }

            // Order matters: the module must exist before the tree is built from it, and the
            // background must be captured before any edit can reach UpdateModuleSettings.
            CreateModule();
            CreateModuleSettings();
            SetControlsText();

            defaultModuleBackground = X.Json.Clone(this.ModuleSettings.Background);

            // Fills the ribbon under the isInitializing guard; afterwards UpdateOption picks the
            // screen size from the saved settings.
            InitializeControls();

            UpdateOption();

            // Polled refresh keeps the ribbon's enablement in step with designer selections made
            // by clicking inside the module.
            timerUpdateMenu = new System.Windows.Threading.DispatcherTimer();
            timerUpdateMenu.Tick += On_Timer_UpdateMenu;
            timerUpdateMenu.Interval = new TimeSpan(0, 0, 1);
            timerUpdateMenu.Start();

            // From now on, screen-size changes are treated as user edits.
            isStarted = true;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Unmodified: close silently with Result false, so Execute returns the Save-menu
            // snapshot.
            if (IsModify == false)
            {
                Result = false;
            }
            else
            {
                // Yes saves into ModuleSettings and sets Result; No closes without saving; Cancel
                // keeps the window open.
                MessageBoxResult r = MessageBox.Show(App.ConfigText("對話框","save_module_settings"), App.Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                if (r == MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                }
                else if (r == MessageBoxResult.Yes)
                {
                    OkOperation();
                    Result = true;
                    e.Cancel = false;
                }

                if (r == MessageBoxResult.No)
                {
                    Result = false;
                    e.Cancel = false;
                }

            }

        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Cleanup after the window has really closed: keyboard control, skin restore, timer
            // and module.
            if (App.VirtualKeyboardEnabled && keyboard != null)
                keyboard.DestroyKeyboardCtrl();

            // Restores the skin that was active before the dialog opened, undoing any preview
            // chosen in the skin gallery.
            if (!X.String.IsEmpty(this.defaultSkinName))
            {
                App.Skins.SetSkin(this.defaultSkinName, false);
            }
            timerUpdateMenu.Stop();
            if (Module != null)
                Module.DestroyModule();

        }

        /// <summary>
        /// “退出”按鈕單擊事件
        /// </summary> 
		private void On_menuExit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// “保存”按鈕單擊事件
        /// </summary>         
		private void On_menuSave_Click(object sender, RoutedEventArgs e)
        {
            // Save writes the snapshot into the static updater rather than into ModuleSettings, so
            // editing continues on the same object.
            updater = X.Json.Clone(this.ModuleSettings);
            UpdateModuleSettings(updater);
            // Clearing the flag means a later close with no further changes skips the prompt and
            // returns this snapshot.
            IsModify = false;
        }

        private void On_Language_SelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            RibbonGallery gallery = e.OriginalSource as RibbonGallery;
            if (gallery == null) return;
            if (gallery.SelectedItem == null) return;
            AppLang al = gallery.SelectedItem as AppLang;
            if (al != null)
            {
                // Only a real change of language switches App.AppLang and re-localizes the module.
                if (App.AppLang != al.Lang)
                {
                    App.AppLang = al.Lang;
                    if (this.Module != null)
                        this.Module.UpdateLanguage();
                }
            }
            this.Module.UpdateLayout();
        }

        private void On_ScreenSize_SelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            RibbonGallery gallery = e.OriginalSource as RibbonGallery;
            if (gallery == null) return;
            if (gallery.SelectedItem == null) return;
            ScreenSize ss = gallery.SelectedItem as ScreenSize;
            // The module preview is resized for any selection; the size is stored and the document
            // marked modified only after loading has finished.
            if (ss != null)
            {
                if (this.Module != null)
                {
                    this.Module.Width = (double)ss.Width;
                    this.Module.Height = (double)ss.Height;
                }
                if (this.isStarted && this.ModuleSettings != null)
                {
                    this.ModuleSettings.DesignerSize = new System.Drawing.Size(ss.Width, ss.Height);
                    IsModify = true;
                }
            }
        }

        private void On_Skin_SelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Ignored during InitializeControls, where the gallery is set to the already current
            // skin.
            if (isInitializing) return;
            RibbonGallery gallery = e.OriginalSource as RibbonGallery;
            if (gallery == null) return;
            if (gallery.SelectedItem == null) return;
            AppSkin skin = gallery.SelectedItem as AppSkin;
            if (skin != null)
            {
                // Changes the application-wide skin for preview only; Window_Closed restores the
                // original skin.
                App.Skins.SetSkin(skin.Name, false);
            }
        }

        private void On_DesignModeControlClick(object sender, DesignModeControlClickEventArgs e)
        {
            if (e.Control == null) return;
            // The Tag set while building the tree links the clicked control to its tree item.
            UserControlSettingsTreeViewItem tvi = e.Control.Tag as UserControlSettingsTreeViewItem;
            if (tvi != null)
            {
                tvItems.Focus();
                tvi.IsSelected = true;
                // Set when the designer requests settings editing for the click; otherwise the
                // click only selects.
                if (e.EditControlSettings)
                    EditControl(tvi);
            }
        }

        private void On_MenuButton_Changed(object sender, RoutedEventArgs e)
        {
            IsModify = true;
        }

        private void btnKeyboard_Click(object sender, RoutedEventArgs e)
        {
            if (App.VirtualKeyboardEnabled)
            {
                // The toggle button's checked state directly shows or hides the keyboard.
                keyboard.Visibility = btnKeyboard.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void On_btnBackground_Click(object sender, RoutedEventArgs e)
        {
            if (this.ModuleSettings == null || this.Module == null)
                return;
            // The dialog receives defaultModuleBackground itself, and after OK that same object is
            // applied to the module and later saved by UpdateModuleSettings.
            BackgroundDialog bd = new BackgroundDialog(this.defaultModuleBackground, App.MainWindow, false);
            bool? res = bd.ShowDialog();
            if (res.HasValue && res.Value == true)
            {
                IsModify = true;
                this.Module.UpdateBackground(this.defaultModuleBackground);
            }
        }

        private void On_btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Adding a button is a rebuild with one extra button requested.
            EditModule(true);
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // Deletion requires a selected tree item and a Yes confirmation.
            if (tvItems.SelectedItem == null) return;
            UserControlSettingsTreeViewItem tvi = tvItems.SelectedItem as UserControlSettingsTreeViewItem;
            if (tvi == null) return;
            MessageBoxResult r = MessageBox.Show(App.ConfigText("對話框", "delete_control"), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (r != MessageBoxResult.Yes) return;
            // The element is taken out of its parent panel and its tree item removed, before the
            // remaining buttons are renumbered contiguously.
            FrameworkElement element = tvi.Element;
            (element.Parent as Panel).Children.Remove(tvi.Element);
            tvItems.RemoveItem(tvi);
            // Renumbering keeps names unique and gapless, e.g. deleting MenuButton1 of three
            // leaves MenuButton0 and MenuButton1, and the collected settings are keyed by these
            // new names.
            RenameUserControls();
            UpdateModuleSettings(this.ModuleSettings);
            // Rebuilding from the recollected settings recreates the module with one button fewer,
            // then the tree is rebuilt to match.
            this.Module.CreateModule(null, this.ModuleSettings, true);
            CreateModuleSettings();
            IsModify = true;
        }

        private void On_btnCopy_Click(object sender, RoutedEventArgs e)
        {
            if (tvItems.SelectedItem == null) return;
            UserControlSettingsTreeViewItem tvi = tvItems.SelectedItem as UserControlSettingsTreeViewItem;
            if (tvi == null) return;
            IControl control = tvi.Element as IControl;
            if (control == null) return;
            // Edits the selected control's MenuButton block in a dialog; a null result means
            // cancel.
            MenuButtonSettings result = MenuButtonSettingsDialog.Execute(control.UserSettings.MenuButton, this);
            if (result != null)
            {
                control.UserSettings.MenuButton = result;
                IsModify = true;
                FrameworkElement userElement = tvi.Element;
                // The name is saved before the rebuild because EditModule replaces every element
                // and tree item.
                string userName = userElement.Name;
                EditModule(false);
                if (!X.String.IsEmpty(userName))
                {
                    // After the rebuild, the new button with the same name is found and its tree
                    // item reselected through its Tag.
                    object obj = X.UI.FindChild<MenuButtonCtrl>(this.Module, userName);
                    if (obj != null && obj is FrameworkElement && (obj as FrameworkElement).Tag != null && (obj as FrameworkElement).Tag is UserControlSettingsTreeViewItem)
                    {
                        ((obj as FrameworkElement).Tag as UserControlSettingsTreeViewItem).IsSelected = true;
                    }
                }
            }
        }

        private void On_tvItems_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.Module == null) return;
            // An empty tree selection clears the designer selection too.
            if (tvItems.SelectedItem == null)
            {
                this.Module.DesignerSelectUserControl(null);
                return;
            }
            this.Module.DesignerSelectUserControl((tvItems.SelectedItem as UserControlSettingsTreeViewItem).Element as IControl);
        }

        private void On_Timer_UpdateMenu(object sender, EventArgs e)
        {
            RefreshMenu();
        }

        private void On_btnEdit_Click(object sender, RoutedEventArgs e)
        {
            this.EditControl(this.tvItems.SelectedItem as UserControlSettingsTreeViewItem);
        }

        /// <summary>
        /// Copies the selected button's MenuButton style onto other buttons the user picks; only
        /// menu buttons take part, and the source is removed from the candidates.
        /// </summary>
        private void On_btnCopyButtonProperties_Click(object sender, RoutedEventArgs e)
        {
            if (this.Module == null) return;
            IControl control = this.Module.DesignerSelectedControl;
            if (control == null) return;
            if (control is MenuButtonCtrl)
            {
                List<IControl> controls = GetUserControls();
                controls.Remove(control as MenuButtonCtrl);
                if (controls.Count > 0)
                {
                    bool keepSize = false;
                    // keepSize is filled in by the selection dialog; a null result means the user
                    // cancelled.
                    List<IControl> results = SelectControlsDialog.Execute(controls, this, ref keepSize);
                    if (results != null)
                    {
                        foreach (IControl ct in results)
                        {
                            MenuButtonCtrl mbc = ct as MenuButtonCtrl;
                            if (mbc == null)
                                continue;
                            // Each target's own size is read before its MenuButton block is
                            // replaced.
                            Size size = mbc.UserSettings.MenuButton.Size;
                            mbc.UserSettings.MenuButton = X.Json.Clone((control as MenuButtonCtrl).UserSettings.MenuButton);
                            // When keepSize is false the target gets its old size back; when true
                            // it keeps the size taken from the source.
                            if (!keepSize)
                                mbc.UserSettings.MenuButton.Size = size;
                            // The control is refreshed on its own; no module rebuild happens here.
                            mbc.UpdateUserSettings();
                            IsModify = true;
                        }
                    }
                }
            }

        }

        private void On_numGridMenuColumnsCount_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Each of the four grid spinners rebuilds the whole module so rows, columns and
            // spacing take effect at once, except while initializing.
            if (isInitializing) return;
            EditModule(false);
        }

        private void On_numGridMenuRowsCount_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (isInitializing) return;
            EditModule(false);
        }

        private void On_numGridMenuRowsSpacing_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (isInitializing) return;
            EditModule(false);
        }

        private void On_numGridMenuColumnsSpacing_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (isInitializing) return;
            EditModule(false);
        }

        private void On_chbScale_Click(object sender, RoutedEventArgs e)
        {
            IsModify = true;
        }

        /// <summary>
        /// Imports per-language captions into the module's menu buttons from rows returned by
        /// ImportButtonsCaptionsDialog; nothing happens for an empty import or another module type.
        /// </summary>
        private void On_btnImportButtonCaptions_Click(object sender, RoutedEventArgs e)
        {
            List<Dictionary<string, string>> translates = ImportButtonsCaptionsDialog.Execute(this);
            if (translates == null || translates.Count == 0)
                return;
            if (this.Module == null) return;
            if (!(this.Module is MenuModule) && !(this.Module is GridMenuModule))
                return;
            List<IControl> controls = GetUserControls();
            if (controls.Count == 0)
                return;
            // Only the first row decides the mode: with an "Index" key, each row targets the
            // button at that index in GetUserControls order; without one, rows are applied by
            // position.
            if (translates[0].ContainsKey("Index")) // 1st style
            {
                foreach (Dictionary<string, string> dict in translates)
                {
                    // A missing or unparsable index gives -1, and it is skipped along with any
                    // index outside the button list.
                    int idx = Conv.ToInt(dict["Index"],-1);
                    if (idx < 0 || idx >= controls.Count)
                        continue;
                    MenuButtonCtrl mbc = controls[idx] as MenuButtonCtrl;
                    if (mbc == null)
                        continue;
                    foreach (string key in dict.Keys)
                    {
                        string replacer = key;
                        if (replacer == "Index") continue;
                        // Column keys are a two-character language code followed by a field name,
                        // e.g. a key made of a code that parses to a Lang plus "SubCaption" adds a
                        // subcaption for that language; unknown codes or field names are ignored.
                        Lang l = Conv.ToEnum<Lang>(replacer.Substring(0, 2), Lang.none);
                        if (l == Lang.none) continue;
                        string caption = replacer.Substring(2);
                        if (caption == "Caption")
                            mbc.UserSettings.CaptionDictionary.Add(l, dict[key]);
                        else if (caption == "SubCaption")
                            mbc.UserSettings.SubCaptionDictionary.Add(l, dict[key]);
                    }
                    mbc.UpdateSettings();
                }
            }
            else
            {
                // Positional mode pairs row j with button j up to the shorter list, e.g. 5 buttons
                // and 3 rows update only the first three buttons.
                int min = Math.Min(controls.Count, translates.Count);
                for (int j = 0; j < min; j++)
                {
                    MenuButtonCtrl mbc = controls[j] as MenuButtonCtrl;
                    if (mbc == null)
                        continue;
                    Dictionary<string, string> dict = translates[j];
                    foreach (string k in dict.Keys)
                    {
                        string replacer = k;
                        Lang l = Conv.ToEnum<Lang>(replacer.Substring(0, 2), Lang.none);
                        if (l == Lang.none) continue;
                        string caption = replacer.Substring(2);
                        if (caption == "Caption")
                            mbc.UserSettings.CaptionDictionary.Add(l, dict[k]);
                        else if (caption == "SubCaption")
                            mbc.UserSettings.SubCaptionDictionary.Add(l, dict[k]);
                    }
                    mbc.UpdateSettings();
                }
            }
            // After all captions are set, the module is rebuilt from settings and the document
            // marked modified.
            EditModule(false);
        }

        private void On_btnModuleAudioPlayer_Click(object sender, RoutedEventArgs e)
        {
            // Audio player settings are edited in their own window and stored only when that
            // window returns true.
            ModuleAudioPlayerWindow wnd = new ModuleAudioPlayerWindow(this.ModuleSettings.AudioPlayer, this);
            bool? dr = wnd.ShowDialog();
            if (dr.HasValue && dr.Value == true)
            {
                this.ModuleSettings.AudioPlayer = X.Json.Clone(wnd.Settings);
                IsModify = true;
            }
        }
    }
}

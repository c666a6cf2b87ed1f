/*
 * Builds a menu screen whose buttons sit in a grid of rows and columns read from the module
 * settings, and in design mode lets one button at a time be selected with a resize adorner.
 * CreateModule fetches the grid's adorner layer and hides toolbar buttons that the app settings
 * disallow, and CreateControls then rebuilds the grid and its buttons from ModuleSettings. Each
 * button's Click goes to button_Click, which either moves the designer selection or runs the
 * button's app action. When the Scale setting is on outside design mode, the grid is moved into a
 * Viewbox, and grMain_SizeChanged pins the grid to the designer size so the Viewbox scales that
 * layout.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Windows.Documents;
using System.ComponentModel;
using System.Windows.Markup;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class GridMenuModule : Module
    {
        /// <summary>
        /// Layer taken from the grid in CreateModule; the resize adorner of the selected button is
        /// added to and removed from it.
        /// </summary>
        private AdornerLayer Adorner = null;
        /// <summary>
        /// Adorner drawn around the button selected in the designer, or null when nothing is
        /// selected.
        /// </summary>
        private ResizingAdorner ResizeAdorner = null;

        #region properties

        public override ToolButtonCtrl MuteButton
        {
            get
            {
                return this.btnMute;
            }
        }

        #endregion

        #region constructors

        /// <summary>
        /// Viewbox that hosts the grid in place of grid_adorner when scaling is on, so the whole
        /// button layout stretches to the space available.
        /// </summary>
        Viewbox adornerDecorator = new Viewbox();

        public GridMenuModule()
        {

            Adorner = null;
            ResizeAdorner = null;

            this.InitializeComponent();
        }

        public GridMenuModule(ModuleMode mode)
            : this()
        {
            this.Mode = mode;
        }

        #endregion

        #region public overrided methods

        public override void UpdateLanguage()
        {
            base.UpdateLanguage();
        }

        /// <summary>
        /// Returns false without further setup if the base module could not be created.
        /// </summary>
        public override bool CreateModule(ModuleDefinition moduleDefinition, ModuleSettings moduleSettings, bool canGoBack)
        {
            if (!base.CreateModule(moduleDefinition, moduleSettings, canGoBack))
                return false;

            this.Adorner = AdornerLayer.GetAdornerLayer(this.grid);

            // Outside design mode, the exit button stays hidden when there is nowhere to go back
            // to.
            if (this.Mode != ModuleMode.Design)
            {
                if (!this.CanGoBack)
                    this.btnExit.Visibility = System.Windows.Visibility.Hidden;
            }

            // The language and contrast toggles are hidden outside design mode when the app
            // settings do not allow them; the designer always shows them.
            if (this.Mode != ModuleMode.Design)
            {
                if (!App.Settings.Languages.CanShowLanguageButton)
                {
                    this.btnLanguage.Visibility = System.Windows.Visibility.Hidden;
                }
                if (!App.Skins.CanUseContrastSkin)
                {
                    this.btnEye.Visibility = System.Windows.Visibility.Hidden;
                }
            }

            return true;
        }

        public override void InitModule()
        {
            base.InitModule();

            return;
        }

        public override void DestroyModule()
        {
            base.DestroyModule();

            // A new delegate for the same method and target counts as equal, so this removal
            // detaches the handler that CreateControls attached.
            foreach (object element in this.grid.Children)
            {
                if (element is MenuButtonCtrl)
                    (element as MenuButtonCtrl).Click -= new RoutedEventHandler(button_Click);
            }
        }

        public override void CreateControls()
        {
            base.CreateControls();

            // Handlers are detached before the children are cleared, so the old buttons no longer
            // hold a reference back to this module.
            foreach (object element in this.grid.Children)
            {
                if (element is MenuButtonCtrl)
                    (element as MenuButtonCtrl).Click -= new RoutedEventHandler(button_Click);
            }

            this.grid.Children.Clear();
            this.UserControls.Clear();

            // With no settings, or with zero columns or zero rows, the method returns and leaves
            // the grid with no buttons.
            if (this.ModuleSettings == null)
                return;

            string button_name_txt = App.ConfigText("#.&Button #");

            if (this.ModuleSettings.GridMenuModule.ColumnsCount == 0)
                return;
            if (this.ModuleSettings.GridMenuModule.RowsCount == 0)
                return;

            this.grid.ColumnDefinitions.Clear();
            double column_spacing = this.ModuleSettings.GridMenuModule.ColumnSpacing;

            // A negative spacing is treated as 0, since a pixel GridLength cannot be negative.
            if (column_spacing < 0)
                column_spacing = 0;
            // Each column adds a spacing column and an auto-sized button column; the first spacing
            // column is then turned into a star, and a trailing star column is added. With 3
            // columns this gives star, 1 auto, spacing, 3 auto, spacing, 5 auto, 6 star, so the
            // buttons are centred with spacing only between them.
            for (int c = 0; c < this.ModuleSettings.GridMenuModule.ColumnsCount; c++)
            {
                this.grid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition() { Width = new GridLength(column_spacing, GridUnitType.Pixel) });
                this.grid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });
            }
            this.grid.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
            this.grid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            this.grid.RowDefinitions.Clear();
            double row_spacing = this.ModuleSettings.GridMenuModule.RowSpacing;

            if (row_spacing < 0)
                row_spacing = 0;
            // Rows follow the same pattern as columns: a leading star row, spacing rows between
            // the auto-sized button rows, and a trailing star row.
            for (int r = 0; r < this.ModuleSettings.GridMenuModule.RowsCount; r++)
            {
                this.grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition() { Height = new GridLength(row_spacing, GridUnitType.Pixel) });
                this.grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            }
            this.grid.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
            this.grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

            for (int c = 0; c < this.ModuleSettings.GridMenuModule.ColumnsCount; c++)
            {
                for (int r = 0; r < this.ModuleSettings.GridMenuModule.RowsCount; r++)
                {

                    MenuButtonCtrl button = new MenuButtonCtrl();
                    button.Style = (Style)this.TryFindResource("MenuButtonCtrlGridMenuStyle");
                    // This name is the key used to look up the button's stored settings in
                    // ControlSettings, so changing the format would leave existing layouts without
                    // their settings.
                    button.Name = string.Format("Col{0}Row{1}", c, r);
                    button.DesignerName = string.Format(button_name_txt, string.Format("Column[{0}],Row[{1}]", c, r));
                    button.DesignerVisible = true;
                    button.IsDesignerMode = this.Mode == ModuleMode.Design;



                    button.Click += new RoutedEventHandler(button_Click);

                    // Button r goes to row (r+1)*2-1 = 2r+1, which is the auto row after its
                    // spacing row; for example r = 0 gives 1 and r = 2 gives 5. Columns work the
                    // same way.
                    button.SetValue(Grid.RowProperty, (r + 1) * 2 - 1);
                    button.SetValue(Grid.ColumnProperty, (c + 1) * 2 - 1);

                    this.grid.Children.Add(button);
                    this.UserControls.Add(button);

                    if (this.ModuleSettings.ControlSettings.ContainsKey(button.Name) && this.ModuleSettings.ControlSettings[button.Name] != null)
                    {
                        UserControlSettings usc_temp = null;


                        // In design mode the stored settings are deep-copied through JSON, so
                        // edits made to the button do not change the entry held in ModuleSettings.
                        if (this.Mode == ModuleMode.Design)
                            usc_temp = LorroTra.X.Json.Clone<UserControlSettings>(ModuleSettings.ControlSettings[button.Name]);
                        else
                            usc_temp = ModuleSettings.ControlSettings[button.Name];

                        ((IControl)button).UserSettings = usc_temp;
                    }
                    else
                    {
                        ((IControl)button).UserSettings = new UserControlSettings();
                        ((IControl)button).UserSettings.MenuButton.Size = new System.Windows.Size(100, 100);
                        ((IControl)button).UserSettings.Location = new System.Windows.Point(0, 0);
                    }
                    ((IControl)button).UpdateSettings();

                    // Buttons whose action changes the language are collected in language_buttons.
                    if (button.UserSettings.Action.Type == AppActionType.ChangeLanguage)
                    {
                        this.language_buttons.Add(button);
                    }

                    if (this.Mode != ModuleMode.Design)
                    {
                        // When no valid SMTP server is configured, buttons that lead to the
                        // send-mail or postcards modules are disabled outside design mode.
                        if (button.UserSettings.Action.Type == AppActionType.GoModule)
                        {
                            if (!App.Settings.Mail.SMTPServer.IsValid)
                            {
                                if (
                                    button.UserSettings.Action.ModuleDefinition.Type == ModuleType.SendMail ||
                                    button.UserSettings.Action.ModuleDefinition.Type == ModuleType.PostCards
                                    )
                                    button.IsEnabled = false;
                            }
                        }
                    }
                }
            }

            if (this.Mode != ModuleMode.Design)
            {
                // When scaling is on, the grid is taken out of grid_adorner and placed in the
                // Viewbox in row 1 of grMain. It has to be detached from its old parent first,
                // because a WPF element can have only one parent.
                if (this.ModuleSettings.Scale)
                {
                    grid_adorner.Child = null;
                    this.grMain.Children.Remove(this.grid_adorner);
                    this.adornerDecorator.SetValue(Grid.RowProperty, 1);
                    this.adornerDecorator.Child = this.grid;
                    this.grMain.Children.Add(this.adornerDecorator);
                }
            }
        }

        public override void DesignerSelectUserControl(IControl control)
        {
            base.DesignerSelectUserControl(control);

            // Any previous selection is cleared first: its adorner is removed, its event handler
            // is detached, and its control is marked as not selected.
            if (this.Adorner != null && this.ResizeAdorner != null)
            {
                ResizeAdorner.AdornerActionEvent -= ResizeAdorner_AdornerActionEvent;
                Adorner.Remove(ResizeAdorner);

                if (this.ResizeAdorner.AdornedElement is IControl)
                    (this.ResizeAdorner.AdornedElement as IControl).DesignerIsSelected = false;

                this.ResizeAdorner = null;
            }

            // A null control only clears the selection; otherwise a resize adorner is attached to
            // the control and the control is marked as selected.
            if (control != null)
            {
                ResizeAdorner = new ResizingAdorner(control as System.Windows.UIElement, false);
                ResizeAdorner.AdornerActionEvent += ResizeAdorner_AdornerActionEvent;
                Adorner.Add(ResizeAdorner);

                control.DesignerIsSelected = true;
            }
        }

        /// <summary>
        /// Every action the resize adorner reports is passed on as a menu-button change.
        /// </summary>
        void ResizeAdorner_AdornerActionEvent(object sender, RoutedEventArgs e)
        {
            this.RaiseMenuButtonChangedEventEvent();
        }

        #endregion

        #region public methods

        public void CreateButtons(ModuleSettings module_settings)
        {
        }

        #endregion

        #region private methods

        private void button_Click(object sender, RoutedEventArgs e)
        {
            #region designer
            // In design mode a click selects rather than runs. Clicking the button that is already
            // selected raises the design click with true; clicking another button moves the
            // adorner to it and raises the design click with false.
            if (this.Mode == ModuleMode.Design)
            {
                #region change button selection

                if (this.ResizeAdorner != null && this.ResizeAdorner.AdornedElement == sender)
                {
                    this.RaiseDesignModeControlClick(sender as System.Windows.Controls.Control, true);
                }
                else
                {
                    if (this.Adorner != null && this.ResizeAdorner != null)
                    {
                        ResizeAdorner.AdornerActionEvent -= ResizeAdorner_AdornerActionEvent;
                        Adorner.Remove(ResizeAdorner);

                        if (this.ResizeAdorner.AdornedElement is IControl)
                            (this.ResizeAdorner.AdornedElement as IControl).DesignerIsSelected = false;
                    }

                    ResizeAdorner = new ResizingAdorner(sender as System.Windows.UIElement, false);
                    ResizeAdorner.AdornerActionEvent += ResizeAdorner_AdornerActionEvent;
                    Adorner.Add(ResizeAdorner);

                    if (sender is IControl)
                        (sender as IControl).DesignerIsSelected = true;

                    this.RaiseDesignModeControlClick(sender as System.Windows.Controls.Control, false);
                }

                #endregion
            }
            #endregion

            else
            {
                // The toolbar buttons are checked before the MenuButtonCtrl test, so each of them
                // runs its own command and returns; any other MenuButtonCtrl raises the action
                // stored in its settings.
                if (sender == this.btnConfig)
                {
                    this.ExecuteConfig();

                    return;
                }
                if (sender == this.btnExit)
                {
                    this.ExecuteExit();

                    return;
                }
                if (sender == this.btnLanguage)
                {
                    this.ExecuteLanguage();

                    return;
                }
                if (sender == this.btnEye)
                {
                    this.SetContrastOrNoContrastSkin();

                    return;
                }
                if (sender is MenuButtonCtrl)
                {
                    this.RaiseAppAction((sender as MenuButtonCtrl).UserSettings.Action);
                }
            }
        }

        /// <summary>
        /// In design mode, pressing the mouse on an element records it as the selected control and
        /// reports a design click.
        /// </summary>
        private void Element_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.Mode == ModuleMode.Design)
            {
                this._SelectedControl = sender as IControl;
                this.RaiseDesignModeControlClick(sender as FrameworkElement, false);
            }
        }

        /// <summary>
        /// When scaling, the grid is fixed at the designer size minus the height of the button
        /// panel, so the Viewbox scales the same layout the designer saw. For example, 1024 by 768
        /// with a 68-pixel panel gives a grid of 1024 by 700.
        /// </summary>
        private void grMain_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (
                this.Mode != ModuleMode.Design &&
                    this.ModuleSettings.Scale)
            {
                grid.Width = (double)this.ModuleSettings.DesignerSize.Width;
                grid.Height = (double)this.ModuleSettings.DesignerSize.Height - this.pnlButtons.ActualHeight;
            }
        }
        #endregion
    }
}

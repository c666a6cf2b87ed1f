/*
 * A page module built around a button bar, exposing its mute button to the base Module.
 * CreateModule hides or removes buttons according to the mode, back navigation and the app's
 * keyboard, language and skin settings. button_Click either reports design-mode clicks to the
 * designer or, at runtime, runs the command for the clicked button.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;


namespace LorroTra
{
    /// <summary>
    /// Interaction logic for WebPageModule.xaml
    /// </summary>
    public partial class WebPageModule : Module
    {
        /// <summary>
        /// Gives the base Module access to this module's own mute button.
        /// </summary>
        public override ToolButtonCtrl MuteButton
        {
            get { return btnMute; }
        }


        #region Constructors
        public WebPageModule()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Chains to the parameterless constructor so the named buttons exist before Mode is set;
        /// CreateModule later reads Mode.
        /// </summary>
        public WebPageModule(ModuleMode mode)
            : this()
        {
            Mode = mode;
        }
        #endregion

        #region Methods

        public override void UpdateLanguage()
        {
            base.UpdateLanguage();
        }

        #region IModule Members
        public override bool CreateModule(ModuleDefinition moduleDefinition, ModuleSettings moduleSettings, bool canGoBack)
        {
            // If base setup fails, the buttons are left untouched and false is passed on.
            if (!base.CreateModule(moduleDefinition, moduleSettings, canGoBack))
                return false;

            // In design mode the exit button stays visible, so it can still be selected and
            // edited.
            if (Mode != ModuleMode.Design && !CanGoBack)
                btnExit.Visibility = Visibility.Collapsed;

            // hide keyboard button if keyboard is not used
            if (!App.VirtualKeyboardEnabled)
                pnlButtons.Children.Remove(btnKeyboard);

            // Language and contrast buttons stay visible in design mode whatever the settings.
            if (Mode != ModuleMode.Design)
            {
                // hide language button if not used
                if (!App.Settings.Languages.CanShowLanguageButton)
                {
                    btnLanguage.Visibility = Visibility.Collapsed;
                }

                // hide contrast button if not used
                if (!App.Skins.CanUseContrastSkin)
                {
                    btnEye.Visibility = Visibility.Collapsed;
                }
            }

            return true;
        }
        public override void InitModule()
        {
            base.InitModule();
        }
        public override void DestroyModule()
        {
            base.DestroyModule();
        }

        public override void DesignerSelectUserControl(IControl control)
        {
            base.DesignerSelectUserControl(control);
            // Remembers the designer's selection so that the next click on the same control is
            // reported as a repeat.
            _SelectedControl = control;
        }

        #endregion

        #region Event handlers
        private void button_Click(object sender, RoutedEventArgs e)
        {
            if (Mode == ModuleMode.Design)
            {
                if (sender is IControl)
                {
                    // A click on the control that is already selected is raised with true; a click
                    // on any other control selects it and is raised with false.
                    if (sender == _SelectedControl)
                    {
                        this.RaiseDesignModeControlClick(sender as Control, true);
                    }
                    else
                    {
                        _SelectedControl = sender as IControl;
                        this.RaiseDesignModeControlClick(sender as Control, false);
                    }
                }
            }
            else
            {
                // Runtime dispatch by button identity; the named buttons are checked before the
                // general MenuButtonCtrl case, which raises the action set in that button's user
                // settings.
                if (sender == btnConfig)
                {
                    this.ExecuteConfig();
                }
                else if (sender == btnExit)
                {
                    this.ExecuteExit();
                }
                else if (sender == btnLanguage)
                {
                    this.ExecuteLanguage();
                }
                else if (sender == btnEye)
                {
                    this.SetContrastOrNoContrastSkin();
                }
                else if (sender == btnKeyboard)
                {
                    this.ShowOrHideKeyboard();
                }
                else if (sender is MenuButtonCtrl)
                {
                    this.RaiseAppAction((sender as MenuButtonCtrl).UserSettings.Action);
                }
            }
        }
        #endregion
        #endregion

    }
}

/*
 * Builds and runs a menu screen whose buttons are created from stored module settings and placed
 * on a canvas. CreateModule hides optional toolbar buttons according to app settings and caches
 * the canvas's adorner layer. CreateControls rebuilds the buttons and wires them to button_Click.
 * In design mode, clicks and mouse-downs select a control and attach a ResizingAdorner instead of
 * running actions. At run time, toolbar buttons run their fixed commands and every other menu
 * button raises its configured AppAction. When scaling is on, canvas_grid_SizeChanged keeps the
 * canvas at designer size and stretches it with a ScaleTransform.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Newtonsoft.Json;
using LorroTra.X;

namespace LorroTra
{
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class MenuModule : Module
    {
        /// <summary>
        /// Stays null until CreateModule looks it up for the canvas; the designer methods check it
        /// before removing an adorner.
        /// </summary>
        System.Windows.Documents.AdornerLayer _AdornerLayer = null;
        /// <summary>
        /// The adorner on the currently selected control. There is at most one, and every selection
        /// change removes it before adding a new one.
        /// </summary>
        ResizingAdorner _ResizingAdorner;

        public override ToolButtonCtrl MuteButton
        {
            get
            {
                return btnMute;
            }
        }

        static MenuModule()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(MenuModule));
        }

        public MenuModule()
            : base()
        {
            _AdornerLayer = null;
            _ResizingAdorner = null;

            InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() runs InitializeComponent first, so Mode is set on a fully built
        /// control.
        /// </summary>
        public MenuModule(ModuleMode mode)
            : this()
        {
            this.Mode = mode;
        }

        /// <Summary>
        /// ---------------------------------------------------
        /// Member: UpdateLanguage
        /// ---------------------------------------------------
        /// </Summary>
        public override void UpdateLanguage()
        {
            base.UpdateLanguage();

        }

        public override bool CreateModule(ModuleDefinition moduleDefinition, ModuleSettings moduleSettings, bool canGoBack)
        {
            if (!base.CreateModule(moduleDefinition, moduleSettings, canGoBack))
                return false;

            // Fetched after base.CreateModule succeeds. The designer methods later add and remove
            // the selection adorner on this layer.
            _AdornerLayer = System.Windows.Documents.AdornerLayer.GetAdornerLayer(canvas);

            // Outside the designer, Exit only makes sense when there is somewhere to go back to,
            // so it is hidden otherwise.
            if (this.Mode != ModuleMode.Design && !this.CanGoBack)
                btnExit.Visibility = Visibility.Collapsed;

            if (this.Mode != ModuleMode.Design)
            {
                if (!App.Settings.Languages.CanShowLanguageButton)
                {
                    btnLanguage.Visibility = Visibility.Collapsed;
                }
                if (!App.Skins.CanUseContrastSkin)
                {
                    btnEye.Visibility = Visibility.Collapsed;
                }
            }

            return true;
        }

        /// <Summary>
        /// ---------------------------------------------------
        /// Member: InitModule
        /// ---------------------------------------------------
        /// </Summary>
        public override void InitModule()
        {
            base.InitModule();
        }
        /// <Summary>
        /// ---------------------------------------------------
        /// Member: DestroyModule
        /// ---------------------------------------------------
        /// </Summary>
        public override void DestroyModule()
        {
            base.DestroyModule();
            // Detaches button_Click from the generated menu buttons. Other children on the canvas
            // are skipped by the type check.
            foreach (object obj in canvas.Children)
            {
                if (obj is MenuButtonCtrl)
                    (obj as MenuButtonCtrl).Click -= new RoutedEventHandler(button_Click);
            }
        }
        /// <Summary>
        /// ---------------------------------------------------
        /// Member: CreateControls
        /// ---------------------------------------------------
        /// </Summary>
        public override void CreateControls()
        {
            base.CreateControls();

            // In design mode, or when scaling is off, the canvas fills its parent. Otherwise it is
            // pinned top-left, so the ScaleTransform built in canvas_grid_SizeChanged, centred at
            // 0,0, grows it from that corner.
            if (Mode == ModuleMode.Design || !ModuleSettings.Scale)
            {
                canvas.VerticalAlignment = VerticalAlignment.Stretch;
                canvas.HorizontalAlignment = HorizontalAlignment.Stretch;
            }
            else
            {
                canvas.VerticalAlignment = VerticalAlignment.Top;
                canvas.HorizontalAlignment = HorizontalAlignment.Left;
            }


            // Handlers on the old buttons are removed before the children are cleared, so
            // CreateControls can run repeatedly without old buttons still pointing at this module.
            foreach (object obj in canvas.Children)
            {
                if (obj is MenuButtonCtrl)
                    (obj as MenuButtonCtrl).Click -= new RoutedEventHandler(button_Click);
            }
                
            canvas.Children.Clear();
            UserControls.Clear();

            // With no settings, the module is left with an empty canvas and an empty UserControls
            // list.
            if (ModuleSettings == null)
                return;

            // The configured text is used as a format pattern, with the button index as argument
            // {0}.
            string designerName = App.ConfigText("TexteNΡ°%0");

            // Buttons are named button_0 up to button_{ButtonsCount-1}. Those names are the keys
            // looked up in ModuleSettings.ControlSettings, so renaming breaks the link to saved
            // settings.
            for (int i = 0; i < ModuleSettings.MenuModule.ButtonsCount; i++)
            {

                MenuButtonCtrl button = new MenuButtonCtrl();
                button.Style = (Style)TryFindResource("menuButtonCtrlStyle");
                button.Name = string.Format("button_{0}", i);
                button.DesignerName = string.Format(designerName, i);
                button.DesignerVisible = true;
                button.IsDesignerMode = this.Mode == ModuleMode.Design;
                button.Click += new RoutedEventHandler(button_Click);

                canvas.Children.Add(button);
                UserControls.Add(button);

                if (ModuleSettings.ControlSettings.ContainsKey(button.Name) && ModuleSettings.ControlSettings[button.Name] != null)
                {
                    UserControlSettings ctrSettings = null;
                    // In the designer, the button gets a copy made by Json.Clone, so its edits do
                    // not change the stored settings object. At run time, the stored object is
                    // shared.
                    if (this.Mode == ModuleMode.Design)
                        ctrSettings = Json.Clone<UserControlSettings>(ModuleSettings.ControlSettings[button.Name]);
                    else
                        ctrSettings = ModuleSettings.ControlSettings[button.Name];

                    button.UserSettings = ctrSettings;
                }
                else
                {
                    // A button with no saved entry, or a null one, gets a 100x100 default at the
                    // canvas origin.
                    button.UserSettings = new UserControlSettings();
                    button.UserSettings.MenuButton.Size = new Size(100, 100);
                    button.UserSettings.Location = new Point(0, 0);
                }

                button.UpdateSettings();
                // Buttons whose action changes language are also collected in language_buttons.
                if (button.UserSettings.Action.Type == AppActionType.ChangeLanguage)
                {
                    language_buttons.Add(button);
                }

                if (this.Mode != ModuleMode.Design)
                {
                    if (button.UserSettings.Action.Type == AppActionType.GoModule)
                    {
                        // If the SMTP server is not valid, buttons that open a SendMail or
                        // PostCards module are disabled at run time. They are still created and
                        // shown.
                        if (!App.Settings.Mail.SMTPServer.IsValid)
                        {
                            if (button.UserSettings.Action.ModuleDefinition.Type == ModuleType.SendMail || button.UserSettings.Action.ModuleDefinition.Type == ModuleType.PostCards)
                                button.IsEnabled = false;
                        }
                    }
                }
            }
        }

        #region Designer methods

        /// <Summary>
        /// ---------------------------------------------------
        /// Member: DesignerSelectUserControl
        /// ---------------------------------------------------
        /// </Summary>
        public override void DesignerSelectUserControl(IControl control)
        {
            // Any previous selection is torn down first. Its event is detached, the adorner is
            // removed and its control is unmarked. Passing null therefore just clears the
            // selection.
            base.DesignerSelectUserControl(control);
            if (_AdornerLayer != null && _ResizingAdorner != null)
            {
                _ResizingAdorner.AdornerActionEvent -= new RoutedEventHandler(_ResizingAdorner_AdornerActionEvent);
                _AdornerLayer.Remove(_ResizingAdorner);
                if (_ResizingAdorner.AdornedElement is IControl)
                    (_ResizingAdorner.AdornedElement as IControl).DesignerIsSelected = false;
                _ResizingAdorner = null;
            }

            if (control != null)
            {
                _ResizingAdorner = new ResizingAdorner(control as UIElement, true);
                _ResizingAdorner.AdornerActionEvent += new RoutedEventHandler(_ResizingAdorner_AdornerActionEvent);
                _AdornerLayer.Add(_ResizingAdorner);
                control.DesignerIsSelected = true;
            }
        }

        /// <summary>
        /// Any action reported by the resize adorner is passed on as a menu-button change.
        /// </summary>
        void _ResizingAdorner_AdornerActionEvent(object sender, RoutedEventArgs e)
        {
            RaiseMenuButtonChangedEventEvent();
        }

        /// <Summary>
        /// ---------------------------------------------------
        /// Member: button_Click
        /// ---------------------------------------------------
        /// </Summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // In design mode, clicks never run actions. Clicking the selected control raises the
            // design click with true. Clicking another control moves the adorner to it and raises
            // it with false.
            if (Mode == ModuleMode.Design)
            {
                if (_ResizingAdorner != null && _ResizingAdorner.AdornedElement == sender)
                {
                    RaiseDesignModeControlClick(sender as Control, true);
                }
                else
                {
                    if (_AdornerLayer != null && _ResizingAdorner != null)
                    {
                        _ResizingAdorner.AdornerActionEvent -= new RoutedEventHandler(_ResizingAdorner_AdornerActionEvent);
                        _AdornerLayer.Remove(_ResizingAdorner);
                        if (_ResizingAdorner.AdornedElement is IControl)
                            (_ResizingAdorner.AdornedElement as IControl).DesignerIsSelected = false;
                    }

                    _ResizingAdorner = new ResizingAdorner(sender as UIElement, true);
                    _ResizingAdorner.AdornerActionEvent += new RoutedEventHandler(_ResizingAdorner_AdornerActionEvent);
                    _AdornerLayer.Add(_ResizingAdorner);
                    if (sender is IControl)
                        (sender as IControl).DesignerIsSelected = true;
                    RaiseDesignModeControlClick(sender as Control, false);
                }
                return;
            }

            // The toolbar buttons are matched by reference first, so they never fall into the
            // generic branch that raises a configured action.
            if (sender == btnConfig)
            {
                ExecuteConfig();
            }
            else if (sender == btnExit)
            {
                ExecuteExit();
            }
            else if (sender == btnLanguage)
            {
                ExecuteLanguage();
            }
            else if (sender == btnEye)
            {
                SetContrastOrNoContrastSkin();
            }
            else if (sender is MenuButtonCtrl)
            {
                RaiseAppAction((sender as MenuButtonCtrl).UserSettings.Action);
            }

        }

        #endregion

        /// <Summary>
        /// ---------------------------------------------------
        /// Member: Element_PreviewMouseLeftButtonDown
        /// ---------------------------------------------------
        /// </Summary>
        private void Element_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Mode == ModuleMode.Design)
            {
                // Records the pressed element as the selected control before reporting it, so
                // design tools see the new selection.
                _SelectedControl = sender as IControl;
                RaiseDesignModeControlClick(sender as FrameworkElement, false);
            } 
        }

        private void canvas_grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Scaling applies only at run time with Scale enabled. Otherwise the canvas keeps the
            // stretch layout set in CreateControls.
            if (Mode == ModuleMode.Design || !this.ModuleSettings.Scale) 
                return;
            
            canvas.Width = this.ModuleSettings.DesignerSize.Width;
            canvas.Height = this.ModuleSettings.DesignerSize.Height;

            ScaleTransform transform = new ScaleTransform();
            transform.CenterX = 0;
            transform.CenterY = 0;
            // The horizontal factor uses the full designer width. The vertical factor subtracts
            // the button panel's height from the designer height. For example, with a 1000x800
            // designer size, a 100-high panel and a 500x350 grid, ScaleX = 500/1000 = 0.5 and
            // ScaleY = 350/700 = 0.5.
            transform.ScaleX = canvas_grid.ActualWidth / this.ModuleSettings.DesignerSize.Width;
            transform.ScaleY = canvas_grid.ActualHeight / (this.ModuleSettings.DesignerSize.Height - pnlButtons.ActualHeight);

            canvas.RenderTransform = transform;
        }
    }
}

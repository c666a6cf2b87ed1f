/*
 * Shows photos from a configured folder inside a module. InitModule sets the title and calls
 * Refresh. Refresh clears the list, shows a wait indicator, disables the refresh button and starts
 * a timer. The timer's tick stops it and calls ShowGallery, which loads Items and binds them.
 * refreshTimer and the lazily created Items collection are shared between these steps, so the load
 * from Refresh runs on the dispatcher after the delay rather than inside Refresh. In normal mode,
 * clicks are routed by sender to module actions; in design mode they only select controls and
 * report the click to the base class.
 */
namespace LorroTra
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Threading;
    using X;

    public partial class PhotoGalleryModule : Module, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// Acts as a one-shot delay before loading: Refresh starts it, and refreshTimer_Tick stops
        /// it before calling ShowGallery.
        /// </summary>
        private DispatcherTimer refreshTimer;
        private PhotoGalleryItemCollection items;

        public PhotoGalleryItemCollection Items
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Created on first read and again after the setter stores null, so the getter
                // never returns null.
                if (this.items == null)
                {
                    this.items = new PhotoGalleryItemCollection();
                }
                return this.items;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.items = value;
            }
        }

        public override ToolButtonCtrl MuteButton
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.btnMute;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PhotoGalleryModule()
        {
            this.refreshTimer = new DispatcherTimer();
            this.items = null;
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PhotoGalleryModule(ModuleMode mode) : 
                this()
        {
            // Mode is assigned after this() has already run InitializeComponent, so anything done
            // during component setup sees the base class's default mode.
            base.Mode = mode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeStrings()
        {
            string str0 = this.ModuleDefinition.PhotoGallery.Title.Value;
            // The configured gallery title wins; only when it is empty is the application text
            // used instead.
            if (LorroTra.X.String.IsEmpty(str0))
            {
                str0 = App.AppText("T10u01021");
            }
            this.title.Caption = str0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowGallery()
        {
            // Unbinding happens before the design-mode check, so in design mode the list stays
            // empty, and the wait indicator and disabled refresh button left by Refresh are not
            // reset.
            this.photos.ItemsSource = null;
            if (base.Mode == ModuleMode.Design)
            {
                return;
            }
            // Two numeric resources are read as doubles and truncated to int for CreateFromFolder,
            // so a value of 120.7 becomes 120. FindResource throws if either key cannot be found.
            double a = (double)base.FindResource("DH70");
            double b = (double)base.FindResource("DH71");
            this.Items.CreateFromFolder(this.ModuleDefinition.PhotoGallery.Folder.Value, (int)a, (int)b);
            this.photos.ItemsSource = this.Items;
            // The empty-folder message is shown only when the folder produced no items.
            this.tbMessage.Visibility = (this.Items.Count != 0) ? Visibility.Collapsed : Visibility.Visible;
            this.wait.Visibility = Visibility.Hidden;
            this.btnRefresh.IsEnabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Refresh()
        {
            this.photos.ItemsSource = null;
            this.wait.Visibility = Visibility.Visible;
            this.btnRefresh.IsEnabled = false;
            this.tbMessage.Visibility = System.Windows.Visibility.Collapsed;
            // Removing before adding keeps exactly one Tick handler, so calling Refresh several
            // times does not make one tick load the gallery more than once.
            this.refreshTimer.Tick -= new EventHandler(this.refreshTimer_Tick);
            this.refreshTimer.Tick += new EventHandler(this.refreshTimer_Tick);
            // The gallery loads four seconds after Refresh starts the timer.
            this.refreshTimer.Interval = new TimeSpan(0, 0, 4);
            this.refreshTimer.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowPhoto(PhotoGalleryItem item)
        {
            PhotoGalleryItemWindow.Execute(App.MainWindow, item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UpdateLanguage()
        {
            base.UpdateLanguage();
            // Strings are reapplied after the base switches language, so the fallback title
            // follows the new language while a configured title stays as set.
            this.InitializeStrings();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CreateModule(ModuleDefinition moduleDefinition, ModuleSettings moduleSettings, bool canGoBack)
        {
            // If base setup fails, the module stops here and reports false without touching any
            // buttons.
            if (!base.CreateModule(moduleDefinition, moduleSettings, canGoBack))
            {
                return false;
            }
            // The exit button hides only outside design mode and only when the module cannot go
            // back. In design mode every button stays visible so it can be selected.
            if (base.Mode != ModuleMode.Design && !base.CanGoBack)
            {
                this.btnExit.Visibility = Visibility.Collapsed;
            }
            if (base.Mode != ModuleMode.Design)
            {
                if (!App.Settings.Languages.CanShowLanguageButton)
                {
                    this.btnLanguage.Visibility = Visibility.Collapsed;
                }
                if (!App.Skins.CanUseContrastSkin)
                {
                    this.btnEye.Visibility = Visibility.Collapsed;
                }
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitModule()
        {
            base.InitModule();
            this.InitializeStrings();
            // Calls Refresh rather than ShowGallery, so the first load also waits for the timer
            // and shows the wait indicator meanwhile.
            this.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void DestroyModule()
        {
            base.DestroyModule();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void DesignerSelectUserControl(IControl control)
        {
            base.DesignerSelectUserControl(control);
            // Remembered so that a later click on this same control in button_Click is reported as
            // a repeat click.
            this._SelectedControl = control;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button_Click(object sender, RoutedEventArgs e)
        {
            if (base.Mode != ModuleMode.Design)
            {
                if (sender == this.btnConfig)
                {
                    base.ExecuteConfig();
                }
                else if (sender == this.btnRefresh)
                {
                    this.Refresh();
                }
                else if (sender == this.btnExit)
                {
                    base.ExecuteExit();
                }
                else if (sender == this.btnLanguage)
                {
                    base.ExecuteLanguage();
                }
                else if (sender == this.btnEye)
                {
                    base.SetContrastOrNoContrastSkin();
                }
                else if (sender is MenuButtonCtrl)
                {
                    base.RaiseAppAction(((MenuButtonCtrl)sender).UserSettings.Action);
                }
            }
            else if (sender is IControl)
            {
                // A second click on the already selected control is reported with true; a click on
                // any other control selects it and is reported with false.
                if (sender == this._SelectedControl)
                {
                    base.RaiseDesignModeControlClick(sender as Control, true);
                }
                else
                {
                    this._SelectedControl = sender as IControl;
                    base.RaiseDesignModeControlClick(sender as Control, false);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Element_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // As a preview handler, this selects the element on mouse down in design mode, before
            // the element's own handling runs.
            if (base.Mode == ModuleMode.Design)
            {
                this._SelectedControl = sender as IControl;
                base.RaiseDesignModeControlClick(sender as FrameworkElement, false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void refreshTimer_Tick(object a, EventArgs b)
        {
            // Stopping first makes each Refresh produce exactly one ShowGallery call.
            this.refreshTimer.Stop();
            this.ShowGallery();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void photo_PreviewMouseLeftButtonDown(object a, MouseButtonEventArgs b)
        {
            // Each photo's Border carries its item in Tag; clicks on Borders without a Tag are
            // ignored.
            if (a is Border && ((Border)a).Tag != null)
            {
                this.ShowPhoto(((Border)a).Tag as PhotoGalleryItem);
            }
        }
    }
}

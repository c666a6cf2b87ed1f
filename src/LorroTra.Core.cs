/*
 * Provides a settings dialog for the web configuration client, a button that lays out an icon
 * beside text, a dialog that lists groups a user is not yet in, and a converter from Visibility to
 * bool. Both dialogs fill their controls in OnContentRendered, after the window first renders. On
 * OK they set DialogResult to true, and the caller then reads WebConfigSettings or SelectedGroups.
 * The group dialog gets its rows from WebConfigClient using the settings and login held on App,
 * and SelectedGroups reads the groupid column of those rows. The button keeps its values in
 * dependency properties and copies them into child controls that it builds when its template is
 * applied.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Controls;
using LorroTra.X;
using LorroTra.WebConfigWS;

namespace LorroTra
{
    public partial class WebConfigClientSettingsDialog : Window
    {
        /// <summary>
        /// Settings to show when the window renders. Null means the values come from
        /// App.UserSettings.WebConfig instead.
        /// </summary>
        WebConfigSettings initialSettings;

        /// <summary>
        /// Read this after ShowDialog returns true. Before OnContentRendered has filled the
        /// controls, it returns their XAML defaults. IsChecked.Value requires both controls to hold
        /// true or false, not null.
        /// </summary>
        public WebConfigSettings WebConfigSettings
        {
            get
            {
                // A new object is built from the controls on every read. Any server choice other
                // than the rbServerWelroFen radio is stored as Custom, and the custom server text
                // is kept even when it is not used.
                return new WebConfigSettings() { Enabled = chbEnabled.IsChecked.Value, CustomerID = txtCustomerID.Text, ServerType = rbServerWelroFen.IsChecked.Value ? WebConfigServer.WelroFen : WebConfigServer.Custom, CustomServer = txtCustomServer.Text };
            }
        }

        /// <summary>
        /// Localize uses the named controls, so it must come after InitializeComponent.
        /// </summary>
        public WebConfigClientSettingsDialog()
        {
            initialSettings = null;
            InitializeComponent();
            Localize();
        }

        /// <summary>
        /// The chained constructor runs first, so wcSettings replaces the null it stored.
        /// </summary>
        public WebConfigClientSettingsDialog(Window owner, WebConfigSettings wcSettings)
            : this()
        {
            Owner = owner;
            initialSettings = wcSettings;
        }

        private void Localize()
        {
            // Localization
            this.Title = string.Format(App.ConfigText(ConstStr.ID.COUNT + 4225), App.Title);
            // Each text is looked up by an id offset from ConstStr.ID.COUNT. The title line before
            // this inserts App.Title into its looked-up format string.
            this.chbEnabled.Content = App.ConfigText(ConstStr.ID.COUNT + 4315);
            this.tbCustomerID.Text = App.ConfigText(ConstStr.ID.COUNT + 4419);
            this.tbServer.Text = App.ConfigText(ConstStr.ID.COUNT + 4529);
            this.rbServerWelroFen.Content = App.ConfigText(ConstStr.ID.COUNT + 4631);

            // These button texts use the same ids as the buttons in AddGroupsToUserDialog.
            this.btnCancel.Content = App.ConfigText(ConstStr.ID.COUNT + 184);
            this.btnOK.Content = App.ConfigText(ConstStr.ID.COUNT + 158);
        }

        /// <summary>
        /// The custom server box is editable only while the Custom radio is checked. Its text is
        /// still kept and returned while it is disabled.
        /// </summary>
        public void RefreshControls()
        {
            this.txtCustomServer.IsEnabled = rbServerCustom.IsChecked.Value;
        }

        /// <summary>
        /// Closing without setting DialogResult makes ShowDialog return false.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Setting DialogResult closes a window opened with ShowDialog. It throws if the window was
        /// opened with Show.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void rbServerWelroFen_Click(object sender, RoutedEventArgs e)
        {
            RefreshControls();
        }

        private void rbServerCustom_Click(object sender, RoutedEventArgs e)
        {
            RefreshControls();
        }

        /// <summary>
        /// Supplied settings take priority over the stored user settings. Any ServerType other than
        /// Custom selects the rbServerWelroFen radio.
        /// </summary>
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            if (initialSettings != null)
            {
                chbEnabled.IsChecked = initialSettings.Enabled;
                txtCustomerID.Text = initialSettings.CustomerID;
                txtCustomServer.Text = initialSettings.CustomServer;
                if (initialSettings.ServerType == WebConfigServer.Custom)
                    rbServerCustom.IsChecked = true;
                else
                    rbServerWelroFen.IsChecked = true;
            }
            else
            {
                chbEnabled.IsChecked = App.UserSettings.WebConfig.Enabled;
                txtCustomerID.Text = App.UserSettings.WebConfig.CustomerID;
                txtCustomServer.Text = App.UserSettings.WebConfig.CustomServer;
                if (App.UserSettings.WebConfig.ServerType == WebConfigServer.Custom)
                    rbServerCustom.IsChecked = true;
                else
                    rbServerWelroFen.IsChecked = true;
            }
        }
    }

    /// <summary>
    /// Replaces its Content with a two-column grid that holds an Image and a TextBlock, so any
    /// Content set directly is overwritten when the template is applied. Image, ImageSize,
    /// ImageMargin, Text and TextMargin drive the children instead.
    /// </summary>
    public class ButtonWithIconCtrl : Button
    {
        /// <summary>
        /// These child controls are created in OnApplyTemplate. Until then they are null, and the
        /// Update methods skip them.
        /// </summary>
        Image image;
        Grid grid;
        TextBlock text;

        /// <summary>
        /// Each property's change callback copies the new value into the matching child control, so
        /// later setters and bindings still reach the built children.
        /// </summary>
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(ImageSource), typeof(ButtonWithIconCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnImageChanged)));
        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }
        static void OnImageChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) { ((ButtonWithIconCtrl)sender).UpdateImageSource(); }

        /// <summary>
        /// The default Size() is 0 by 0. Unless ImageSize is set, the image gets Width 0 and Height
        /// 0 and takes no space.
        /// </summary>
        public static readonly DependencyProperty ImageSizeProperty = DependencyProperty.Register("ImageSize", typeof(Size), typeof(ButtonWithIconCtrl), new FrameworkPropertyMetadata(new Size(), FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnImageSizeChanged)));
        public Size ImageSize
        {
            get { return (Size)GetValue(ImageSizeProperty); }
            set { SetValue(ImageSizeProperty, value); }
        }
        static void OnImageSizeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) { ((ButtonWithIconCtrl)sender).UpdateImageSize(); }

        public static readonly DependencyProperty ImageMarginProperty = DependencyProperty.Register("ImageMargin", typeof(Thickness), typeof(ButtonWithIconCtrl), new FrameworkPropertyMetadata(new Thickness(), FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnImageMarginChanged)));
        public Thickness ImageMargin
        {
            get { return (Thickness)GetValue(ImageMarginProperty); }
            set { SetValue(ImageMarginProperty, value); }
        }
        static void OnImageMarginChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) { ((ButtonWithIconCtrl)sender).UpdateImageMargin(); }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(ButtonWithIconCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnTextChanged)));
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        static void OnTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) { ((ButtonWithIconCtrl)sender).UpdateText(); }

        public static readonly DependencyProperty TextMarginProperty = DependencyProperty.Register("TextMargin", typeof(Thickness), typeof(ButtonWithIconCtrl), new FrameworkPropertyMetadata(new Thickness(), FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnTextMarginChanged)));
        public Thickness TextMargin
        {
            get { return (Thickness)GetValue(TextMarginProperty); }
            set { SetValue(TextMarginProperty, value); }
        }
        static void OnTextMarginChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) { ((ButtonWithIconCtrl)sender).UpdateTextMargin(); }

        /// <summary>
        /// Called from the change callback and from OnApplyTemplate. Before the template is
        /// applied, image is null and nothing happens; OnApplyTemplate later applies the stored
        /// size.
        /// </summary>
        private void UpdateImageSize()
        {
            if (image != null)
            {
                image.Width = ImageSize.Width;
                image.Height = ImageSize.Height;
            }
        }

        private void UpdateImageSource() { if (image != null) image.Source = Image; }
        private void UpdateTextMargin() { if (text != null) text.Margin= TextMargin; }
        private void UpdateText() { if (text != null) text.Text = Text; }

        private void UpdateImageMargin() { if (image != null) image.Margin = ImageMargin; }

        public ButtonWithIconCtrl()
        {
            image = null;
            grid = null;
            text = null;

            // Layout rounding places sizes and positions on whole pixels, which keeps the icon
            // edges from blurring.
            this.UseLayoutRounding = true;
        }

        /// <summary>
        /// Builds new children on every template application, then pushes all current property
        /// values into them. This is needed because changes made before this point were skipped by
        /// the null checks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.SnapsToDevicePixels = true;

            grid = new Grid();
            // Column 0 sizes to the image, and column 1 takes the remaining width for the text.
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1.0, GridUnitType.Auto) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1.0, GridUnitType.Star) });

            image = new Image();
            image.SetValue(Grid.ColumnProperty, 0);
            image.VerticalAlignment = VerticalAlignment.Center;
            // Nearest-neighbor scaling copies pixels without smoothing, so a scaled bitmap icon
            // keeps hard edges.
            RenderOptions.SetBitmapScalingMode(image, BitmapScalingMode.NearestNeighbor);

            text = new TextBlock();
            text.SetValue(Grid.ColumnProperty, 1);
            text.VerticalAlignment = VerticalAlignment.Center;

            UpdateText();
            UpdateTextMargin();
            UpdateImageSource();
            UpdateImageSize();
            UpdateImageMargin();

            grid.Children.Add(image);
            grid.Children.Add(text);

            this.Content = grid;
        }
    }

    public partial class AddGroupsToUserDialog : Window
    {
        /// <summary>
        /// A value of -1 means no user. In that case LoadGroups returns without a query and the
        /// list stays empty.
        /// </summary>
        int userId;

        /// <summary>
        /// Reads the groupid column of each selected row, in selection order, and returns an empty
        /// list when nothing is selected. The cast to DataRowView relies on LoadGroups binding a
        /// DataView.
        /// </summary>
        public List<int> SelectedGroups
        {
            get
            {
                List<int> lst = new List<int>();

                for (int i = 0; i < this.cbGroups.SelectedItems.Count; i++)
                {
                    System.Data.DataRowView row = this.cbGroups.SelectedItems[i] as System.Data.DataRowView;
                    lst.Add(Convert.ToInt32(row["groupid"]));
                }
                return lst;
            }
        }

        public AddGroupsToUserDialog()
        {
            userId = -1;
            InitializeComponent();
            Localize();
        }

        /// <summary>
        /// The chained constructor runs first and sets userId to -1, which user_id then replaces.
        /// </summary>
        public AddGroupsToUserDialog(Window owner, int user_id)
            : this()
        {
            Owner = owner;
            userId = user_id;
        }

        private void Localize()
        {
            // Localization
            this.Title = string.Format(App.ConfigText(ConstStr.ID.COUNT + 4433), App.Title);
            this.tbSelectGroup.Text = App.ConfigText(ConstStr.ID.COUNT + 4794);

            this.btnCancel.Content = App.ConfigText(ConstStr.ID.COUNT + 184);
            this.btnOK.Content = App.ConfigText(ConstStr.ID.COUNT + 158);
        }

        /// <summary>
        /// Runs on the UI thread from OnContentRendered and waits for the service reply. The
        /// request carries the customer ID and login from App state, the machine MAC, the app token
        /// and type, and the user id.
        /// </summary>
        private void LoadGroups()
        {
            if (userId == -1) return;
            WebConfigClient wc_client = new WebConfigClient();
            wc_client.Url = App.UserSettings.WebConfig.ServerUrl;
            try
            {
                WebConfigParam param = new WebConfigParam();
                param.CustomerID = App.UserSettings.WebConfig.CustomerID;
                param.Login = App.WebConfigLogin.WebConfigUser.Login;
                param.Password = App.WebConfigLogin.WebConfigUser.Password;
                param.System_MAC = Sys.MAC;
                param.AppToken = App.Token;
                param.AppID = (int)App.Type;
                param.User_UserID = userId;

                // The reply is read with WEB_RESULT_PASSWORD, a different constant from
                // WEB_PARAM_PASSWORD used for the request.
                string result_json = wc_client.GetGroupsNotInUserList(Json.SecureSerializeToString(param, WebConfigConst.WEB_PARAM_PASSWORD));
                WebConfigResult result = Json.SecureDeserializeFromString<WebConfigResult>(result_json, WebConfigConst.WEB_RESULT_PASSWORD);
                // A null result or Result false clears the list and shows an error message. An
                // exception instead goes to App.ReportException, leaves ItemsSource as it was and
                // shows no message here.
                if (result == null || result.Result == false)
                {
                    this.cbGroups.ItemsSource = null;
                    MessageBox.Show(App.ConfigText(ConstStr.ID.COUNT + 952), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                else
                {
                    // Only the first table of the returned DataSet is shown.
                    this.cbGroups.ItemsSource = result.DataSet.Tables[0].DefaultView;
                }

            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Loading after render lets the window appear before the service call starts.
        /// </summary>
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            LoadGroups();
        }
    }

    /// <summary>
    /// Maps Visible to true, both Hidden and Collapsed to false, and null to false. Any other
    /// non-null value fails the unboxing cast.
    /// </summary>
    public class VisibilityToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return false;
            Visibility visibility = (Visibility)value;
            return visibility == Visibility.Visible;
        }

        /// <summary>
        /// Only one-way bindings can use this converter, because a write back from target to source
        /// throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

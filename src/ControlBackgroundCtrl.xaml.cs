/*
 * Shows and edits a ControlBackground: the Value dependency property drives a text box showing its
 * text and a rectangle previewing its brush, and UpdateUserControl refreshes both whenever Value
 * is replaced. The clear and edit buttons work on the current object itself instead of assigning a
 * new one, so they call UpdateUserControl directly. Hovering the control switches its border
 * brush.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;
using System.Windows.Threading;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.Primitives;

namespace LorroTra
{
    /// <summary>
    /// Contrôle utilisateur pour saisir le fond d'un contrôle
    /// </summary>
    public partial class ControlBackgroundCtrl:UserControl
    {
        #region Public Properties
        /// <summary>
        /// Fond sélectionné
        /// </summary>
        public ControlBackground Value
        {
            get { return (ControlBackground)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        /// <summary>
        /// Représente la dependency property de la classe
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(ControlBackground), typeof(ControlBackgroundCtrl),
          new FrameworkPropertyMetadata(new ControlBackground(), FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(ValueChanged), (CoerceValueCallback)null));
        #endregion

        #region Constructor
        /// <summary>
        /// Initialise une nouvelle instance de la classe
        /// </summary>
        public ControlBackgroundCtrl()
        {
            InitializeComponent();
            // Gives each control its own object. The metadata default is one instance shared by
            // every control, and clearing changes Value in place, so without this it would change
            // that shared default.
            Value = new ControlBackground();
        }
        #endregion

        #region Private Methods
        void UpdateUserControl()
        {
            // A null Value shows empty text and no preview fill.
            if (Value != null)
                btbcBrush.Text = Value.ToString();
            else
                btbcBrush.Text = "";

            // The rectangle previews whatever brush GetBrush builds from the current settings.
            rect.Fill = Value != null ? Value.GetBrush() : null;
        }
        /// <summary>
        /// La propriété value a changé
        /// </summary>
        static void ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ControlBackgroundCtrl)d).UpdateUserControl();
        }
        #endregion

        private void btbcBrush_ClearButtonClicked(object sender, RoutedEventArgs e)
        {
            // With a null Value, clearing only refreshes the display, which then shows empty.
            if (Value != null)
                Value.BackgroundType = ControlBackgroundType.None;
            // Changing BackgroundType does not go through SetValue, so ValueChanged is not raised
            // and the display must be refreshed here.
            UpdateUserControl();
        }

        private void btbcBrush_EditButtonClicked(object sender, RoutedEventArgs e)
        {
            // The dialog receives the same Value object, not a copy made here.
            ControlBackgroundDialog dlg = new ControlBackgroundDialog(Value, App.MainWindow);
            bool? res = dlg.ShowDialog();
            // ShowDialog gives false or null when the dialog is cancelled, and the display is then
            // left as it was.
            if (res == true)
                UpdateUserControl();
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            border.BorderBrush = SystemColors.HighlightBrush;
        }
        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            border.BorderBrush = SystemColors.ControlDarkBrush;
        }
    }
}

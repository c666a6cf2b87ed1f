/*
 * Shows and edits a Background value: a text box with clear and edit buttons shows its text form,
 * and a rectangle is filled with its brush. Assigning Value runs the dependency property callback,
 * which calls SetControls. The clear and edit buttons change the current Background object in
 * place, so they call SetControls themselves. They then raise the bubbling BackgroundChanged
 * routed event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LorroTra
{
    /// <summary>
    /// Pozadí
    /// </summary>
    public partial class BackgroundCtrl : UserControl
    {
        #region Události

        /// <summary>
        /// Bubble routing lets any ancestor element handle BackgroundChanged, not only code holding
        /// a reference to this control.
        /// </summary>
        public static readonly RoutedEvent BackgroundChangedEvent = EventManager.RegisterRoutedEvent("BackgroundChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BackgroundCtrl));

        /// <summary>Pozadí bylo změněno</summary>
        public event RoutedEventHandler BackgroundChanged
        {
            add
            {
                AddHandler(BackgroundChangedEvent, value);
            }
            remove
            {
                RemoveHandler(BackgroundChangedEvent, value);
            }
        }

        void RaiseBackgroundChangedEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(BackgroundChangedEvent, this);
            RaiseEvent(newEventArgs);
        }
        #endregion

        #region Vlastnosti

        /// <summary>
        /// The metadata default Background is one instance shared by every control that has not set
        /// Value; the callback refreshes the text and fill whenever a different object is assigned.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(Background), typeof(BackgroundCtrl),
            new FrameworkPropertyMetadata(new Background(), FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnValuePropertyChanged)));

        /// <summary>Hodnota</summary>
        public Background Value
        {
            get
            {
                return (Background)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        public static readonly DependencyProperty IsVideoEnabledProperty = DependencyProperty.Register("IsVideoEnabled", typeof(bool), typeof(BackgroundCtrl),
    new PropertyMetadata(true));

        /// <summary>IsVideoEnabled</summary>
        public bool IsVideoEnabled
        {
            get
            {
                return (bool)GetValue(IsVideoEnabledProperty);
            }
            set
            {
                SetValue(IsVideoEnabledProperty, value);
            }
        }

        #endregion

        #region Konstruktor

        /// <summary>
        /// Konstruktor
        /// </summary>
        public BackgroundCtrl()
        {
            InitializeComponent();
            // Gives each control its own Background, so in-place edits never touch the shared
            // metadata default; the assignment also fires the property callback, which fills the
            // text box and rectangle for the first time.
            Value = new Background();
        }

        #endregion

        #region Metody

        /// <summary>
        /// Nastav hodnotu ovládacích prvků
        /// </summary>
        void SetControls()
        {
            // A null Value shows empty text and leaves the rectangle unfilled.
            if (Value != null) btbcBrush.Text = Value.ToString();
            else btbcBrush.Text = "";
            rect.Fill = Value != null ? Value.GetBrush() : null;
        }
        #endregion

        #region Statické události

        /// <summary>Obsluha události DependencyPropertyChangedEventArgs.</summary>
        private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BackgroundCtrl ctrl = (BackgroundCtrl)d;
            ctrl.SetControls();
        }

        #endregion

        #region Události

        /// <summary>Obsluha události Click</summary>
        private void btbcBrush_ClearButtonClicked(object sender, RoutedEventArgs e)
        {
            // The dependency property does not see BackgroundType being changed on the existing
            // object, so SetControls runs explicitly afterwards; with a null Value nothing is
            // changed and no event is raised.
            if (Value != null)
            {
                Value.BackgroundType = BackgroundType.None;
                RaiseBackgroundChangedEvent();
            }
            SetControls();
        }

        /// <summary>Obsluha události Click</summary>
        private void btbcBrush_EditButtonClicked(object sender, RoutedEventArgs e)
        {
            // The dialog gets the current Value object and the inverse of IsVideoEnabled; only a
            // true result refreshes the display and raises BackgroundChanged, so cancelling leaves
            // both untouched.
            BackgroundDialog dialog = new BackgroundDialog(Value, App.MainWindow, !IsVideoEnabled);
            bool? result = dialog.ShowDialog();
            if ((result.HasValue) && (result.Value))
            {
                SetControls();
                RaiseBackgroundChangedEvent();
            }
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            // Highlights the border while the pointer is over the control; MouseLeave restores the
            // darker system colour.
            border.BorderBrush = SystemColors.HighlightBrush;
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            border.BorderBrush = SystemColors.ControlDarkBrush;
        }
        #endregion
    }
}

/*
 * Represents one enum value as a bindable check-box entry whose caption is localized text looked
 * up from the enum type name and the value. The caption is rebuilt when the item is created,
 * whenever Value changes, and whenever App.ConfigLangChanged fires, so it follows the current
 * language. IsChecked is the state that EnumCheckBoxCollection reads and writes after matching
 * items on Value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace LorroTra
{
    /// <summary>
    /// Jediná buňka v kolekci EnumCheckBoxCollection. Zobrazuje enumerátor s checkboxem.
    /// </summary>
    public class EnumCheckBoxItem<T> : DependencyObject
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(EnumCheckBoxItem<T>), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(EnumCheckBoxItem<T>.CaptionPropertyChanged), null));
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(EnumCheckBoxItem<T>), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(EnumCheckBoxItem<T>.IsCheckedPropertyChanged), null));
        /// <summary>
        /// The default Value is the enum member with numeric value 0 when T is an enum, otherwise
        /// null.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(T), typeof(EnumCheckBoxItem<T>), new FrameworkPropertyMetadata((typeof(T).IsEnum ? Enum.ToObject(typeof(T), 0) : null), FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(EnumCheckBoxItem<T>.ValuePropertyChanged), null));

        /// <summary>
        /// Caption odškrtávací položky. Zobrazí se v XAML View.
        /// </summary>
        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        /// <summary>
        /// True pokud je položka zaškrtnuta. Vrací se v kolekci EnumCheckBoxCollection při volání EnumCheckBoxCollection.GetEnumChecked
        /// </summary>
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        /// <summary>
        /// Hodnota enumerátoru
        /// </summary>
        public T Value
        {
            get { return (T)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Subscribes to the application's language event before building the caption, so the item
        /// rebuilds its caption on each later language switch.
        /// </summary>
        public EnumCheckBoxItem()
        {
            App.ConfigLangChanged += new LanguageChangedDelegate(App_LanguageChanged);
            UpdateCaption();
        }

        /// <summary>
        /// The chained constructor has already built a caption for the default Value. Assigning
        /// eValue here triggers ValuePropertyChanged and rebuilds it, unless eValue equals the
        /// default, in which case the earlier caption already fits.
        /// </summary>
        public EnumCheckBoxItem(T eValue, bool isChecked)
            : this()
        {
            this.Value = eValue;
            this.IsChecked = isChecked;
        }

        void App_LanguageChanged(Lang lang)
        {
            UpdateCaption();
        }

        void UpdateCaption()
        {
            // Looks up text under a key built from the type name and value; e.g. T = DayOfWeek and
            // Value = Monday give "EnumCheckBoxItem.DayOfWeek.Monday".
            this.Caption = App.ConfigText(string.Format(@"EnumCheckBoxItem.{0}.{1}", typeof(T).Name, this.Value));
        }

        private void EnumCheckBoxItem_OnPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void CaptionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((EnumCheckBoxItem<T>)sender).EnumCheckBoxItem_OnPropertyChanged(sender, e);
        }

        /// <summary>
        /// Rebuilding the caption here keeps it in step with Value however Value is set, bindings
        /// included.
        /// </summary>
        private static void ValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((EnumCheckBoxItem<T>)sender).UpdateCaption();
        }

        private static void IsCheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((EnumCheckBoxItem<T>)sender).EnumCheckBoxItem_OnPropertyChanged(sender, e);
        }

   }
}

/*
 * Keeps a font-family name in a string Value and in a combo box of FontFamily items in step with
 * each other, in both directions. When Value changes, from code or from a binding, the property
 * callback reselects the matching item. When the user picks an item, the handler writes that
 * item's Source into Value and raises a bubbling SelectionChanged routed event. The
 * handleSelectionChanged flag stops the reselection done by code from reaching the handler, so
 * setting Value never raises the event or loops.
 */
using WpfFontFamily = System.Windows.Media.FontFamily;

using System;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LorroTra.X;

namespace LorroTra
{
    public partial class FontComboBoxCtrl : UserControl
    {
        /// <summary>
        /// A bubbling routed event, so handlers on ancestor elements also receive it after this
        /// control raises it.
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FontComboBoxCtrl));
        
        /// <summary>
        /// Defaults to "", and each change runs Value_Changed, which moves the combo box selection
        /// to match.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value",
                                        typeof(string),
                                        typeof(FontComboBoxCtrl),
                                        new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsArrange, Value_Changed));

        /// <summary>
        /// False only while UpdateSelectedItem changes the selection itself, so the combo box
        /// handler ignores those changes.
        /// </summary>
        private bool handleSelectionChanged;
        //---------------------------------------------------------------------------
        public event RoutedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }
        //-----------------------------------------------------------------------
        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        //---------------------------------------------------------------------------
        public FontComboBoxCtrl()
        {
            // Set before InitializeComponent so the handler reacts from the very first selection
            // change.
            handleSelectionChanged = true;
            InitializeComponent();
        }
        //-----------------------------------------------------------------------
        private void UpdateSelectedItem()
        {
            handleSelectionChanged = false;
            // Clearing first means an empty Value or one with no matching font leaves nothing
            // selected; for example, a Value that no item's Source equals ends at index -1.
            cbFontNames.SelectedIndex = -1;
            if (!X.String.IsEmpty(Value))
            {
                for (int i = 0; i < cbFontNames.Items.Count; i++)
                {
                    // Each item is cast to FontFamily, and string equality here is case-sensitive
                    // and ordinal, so a name differing only in case finds no match.
                    if (Object.Equals(((WpfFontFamily)cbFontNames.Items[i]).Source, Value))
                    {
                        cbFontNames.SelectedIndex = i;
                        break;
                    }
                }
            }
            handleSelectionChanged = true;
        }
        //-----------------------------------------------------------------------
        private void RaiseSelectionChangedEvent()
        {
            var changeEvent = new RoutedEventArgs(FontComboBoxCtrl.SelectionChangedEvent, this);
            this.RaiseEvent(changeEvent);
        }
        //-----------------------------------------------------------------------
        private static void Value_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FontComboBoxCtrl)d).UpdateSelectedItem();
        }
        //-----------------------------------------------------------------------
        private void cbFontNames_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!handleSelectionChanged) return;
            // A cleared selection becomes an empty Value, not null.
            if (cbFontNames.SelectedValue == null) Value = "";
            else Value = ((WpfFontFamily)cbFontNames.SelectedValue).Source;
            // Raised after Value is written, so handlers read the newly chosen name.
            RaiseSelectionChangedEvent();
        }
        //-----------------------------------------------------------------------
    }
}

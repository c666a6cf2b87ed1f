/*
 * Supplies a property grid editor that edits a double in a DoubleUpDown spinner bound to the
 * property item's Value.
 */
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;
using System.Windows;
using System.Windows.Data;
using Xceed.Wpf.Toolkit;

namespace LorroTra
{
    public class FontSizeEditor : ITypeEditor
    {
        public FrameworkElement ResolveEditor(Xceed.Wpf.Toolkit.PropertyGrid.PropertyItem propertyItem)
        {
            DoubleUpDown editor = new DoubleUpDown();
            editor.Minimum = 1;
            // Values show two decimals and step by a quarter, so 12 displays as "12.00" and one
            // up-click gives "12.25"; the spinner's lower bound is 1.
            editor.FormatString = "F2";
            editor.Increment = 0.25;
            editor.Margin = new Thickness(5);

            // Binding
            Binding b = new Binding("Value");
            b.Source = propertyItem;
            b.ValidatesOnExceptions = true;
            b.ValidatesOnDataErrors = true;
            b.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;

            BindingOperations.SetBinding(editor, DoubleUpDown.ValueProperty, b);
            return editor;
        }
    }
}

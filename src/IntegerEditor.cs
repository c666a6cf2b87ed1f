/*
 * Supplies a property grid editor that edits an integer in an IntegerUpDown spinner bound to the
 * property item's Value.
 */
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;
using System.Windows;
using System.Windows.Data;
using Xceed.Wpf.Toolkit;

namespace LorroTra
{
    public class IntegerEditor : ITypeEditor
    {
        public FrameworkElement ResolveEditor(Xceed.Wpf.Toolkit.PropertyGrid.PropertyItem propertyItem)
        {
            IntegerUpDown editor = new IntegerUpDown();
            // The lower bound is 0 and the step is 1, so stepping down from 0 stays at 0; the
            // binding is two-way unless the item is read-only.
            editor.Minimum = 0;
            editor.Increment = 1;
            editor.Margin = new Thickness(5);

            // Binding
            Binding b = new Binding("Value");
            b.Source = propertyItem;
            b.ValidatesOnExceptions = true;
            b.ValidatesOnDataErrors = true;
            b.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;

            BindingOperations.SetBinding(editor, IntegerUpDown.ValueProperty, b);
            return editor;
        }
    }
}

/*
 * Supplies a property grid editor that shows a TextBlockSettingsCtrl and binds its ValueProperty
 * to the property item's Value, so edits in the grid and in the control stay in step.
 */
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

namespace LorroTra.Attributes
{
    internal class MultilineEditor : ITypeEditor
    {
        public FrameworkElement ResolveEditor(Xceed.Wpf.Toolkit.PropertyGrid.PropertyItem propertyItem)
        {
            TextBlockSettingsCtrl editor = new TextBlockSettingsCtrl();
            editor.Margin = new Thickness(5, 5, 5, 5);

            // Binding
            Binding b = new Binding("Value");
            b.Source = propertyItem;
            b.ValidatesOnExceptions = true;
            b.ValidatesOnDataErrors = true;
            // A read-only item gets a one-way binding, so the control never writes back to the
            // property.
            b.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;

            BindingOperations.SetBinding(editor, TextBlockSettingsCtrl.ValueProperty, b);
            return editor;
        }
    }
}

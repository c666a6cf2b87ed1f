/*
 * Supplies a property grid editor built on FontComboBoxCtrl, and binds the control's ValueProperty
 * to the item's Value.
 */
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace LorroTra
{
    public class FontFamilyEditor : ITypeEditor
    {
        public FrameworkElement ResolveEditor(Xceed.Wpf.Toolkit.PropertyGrid.PropertyItem propertyItem)
        {
            FontComboBoxCtrl editor = new FontComboBoxCtrl();
            editor.Margin = new Thickness(5);

            // Binding
            Binding b = new Binding("Value");
            b.Source = propertyItem;
            b.ValidatesOnExceptions = true;
            b.ValidatesOnDataErrors = true;
            // Exceptions and data-error reports from the source show as validation errors on the
            // control; read-only items bind one way, so edits never reach the property.
            b.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;

            BindingOperations.SetBinding(editor, FontComboBoxCtrl.ValueProperty, b);
            return editor;
        }
    }
}

/*
 * Supplies the property grid with a numeric spinner for double values that cannot go below zero,
 * shows two decimals and steps by 0.1, bound to the edited property's Value.
 */
using System.Windows;
using System.Windows.Data;
using Xceed.Wpf.Toolkit;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

namespace LorroTra
{
    public class DoubleEditor : ITypeEditor
    {
        public FrameworkElement ResolveEditor(Xceed.Wpf.Toolkit.PropertyGrid.PropertyItem propertyItem)
        {
            DoubleUpDown doubleUpDown = new DoubleUpDown();
            doubleUpDown.Minimum = 0;
            doubleUpDown.FormatString = "N2";
            doubleUpDown.Increment = 0.1;
            doubleUpDown.Margin = new Thickness(5);

            var binding = new Binding("Value");
            binding.Source = propertyItem;
            binding.ValidatesOnExceptions = true;
            binding.ValidatesOnDataErrors = true;
            // Read-only properties get a one-way binding so the spinner shows the value but edits
            // never write back.
            binding.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;
            BindingOperations.SetBinding(doubleUpDown, DoubleUpDown.ValueProperty, binding);

            return doubleUpDown;
        }
    }
}

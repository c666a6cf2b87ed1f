/*
 * Gives the property grid a numeric up-down editor restricted to 0 to 1 and bound to the edited
 * property's value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;
using Xceed.Wpf.Toolkit.PropertyGrid;

namespace LorroTra.PropertyGridEditors
{
    /// <summary>
    /// Permet la gestion des valeurs 0-1 pour la propertygrid
    /// </summary>
    internal class Norm0to1Editor : ITypeEditor
    {
        public FrameworkElement ResolveEditor(PropertyItem propertyItem)
        {
            Xceed.Wpf.Toolkit.DoubleUpDown ctrl = new Xceed.Wpf.Toolkit.DoubleUpDown();
            ctrl.Minimum = 0;
            ctrl.Maximum = 1;
            // Shows two decimals, so 0.456 is displayed as 0.46.
            ctrl.FormatString = "0.00";
            // Each arrow step adds or removes 0.05, for example from 0.40 to 0.45, and the result
            // stays within the 0 to 1 limits.
            ctrl.Increment = 0.05;
            ctrl.Margin = new Thickness(5);
            Binding binding = new Binding("Value");
            binding.Source = propertyItem;
            binding.ValidatesOnExceptions = true;
            binding.ValidatesOnDataErrors = true;
            // Read-only properties are displayed but never written back.
            binding.Mode = propertyItem.IsReadOnly
                            ? BindingMode.OneWay
                            : BindingMode.TwoWay;
            BindingOperations.SetBinding(ctrl, Xceed.Wpf.Toolkit.Primitives.UpDownBase<double?>.ValueProperty, binding);
            return ctrl;
        }
    }
     
}

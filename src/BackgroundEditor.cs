using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;
using Xceed.Wpf.Toolkit.PropertyGrid;

namespace LorroTra
{
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public class BackgroundEditor : ITypeEditor
    {
        static BackgroundEditor()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(BackgroundEditor));
        }

        /// <summary>
        /// Returns a new control on every call, bound to this property item's Value.
        /// </summary>
        public FrameworkElement ResolveEditor(PropertyItem propertyItem)
        {
            var backgroundCtrl = new BackgroundCtrl();

            backgroundCtrl.Margin = new Thickness(5);

            Binding binding = new Binding("Value");
            binding.Source = propertyItem;

            // Conversion exceptions and IDataErrorInfo errors appear as validation errors on the
            // control, not as thrown exceptions.
            binding.ValidatesOnExceptions = true;
            binding.ValidatesOnDataErrors = true;
            // OneWay keeps the control from writing back into a read-only property.
            binding.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;

            BindingOperations.SetBinding(backgroundCtrl, BackgroundCtrl.ValueProperty, binding);

            return backgroundCtrl;
        }
    }
}

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;
using Xceed.Wpf.Toolkit.PropertyGrid;

namespace LorroTra
{
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public class ControlBackgroundEditor : ITypeEditor
    {
        static ControlBackgroundEditor()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(ControlBackgroundEditor));
        }

        /// <summary>
        /// Same binding setup as BackgroundEditor, but it targets
        /// ControlBackgroundCtrl.ValueProperty.
        /// </summary>
        public FrameworkElement ResolveEditor(PropertyItem propertyItem)
        {
            var controlBackgroundCtrl = new ControlBackgroundCtrl();

            controlBackgroundCtrl.Margin = new Thickness(5);

            Binding binding = new Binding("Value");
            binding.Source = propertyItem;

            // Exceptions from setting the property and IDataErrorInfo errors are shown as
            // validation errors on the control.
            binding.ValidatesOnExceptions = true;
            binding.ValidatesOnDataErrors = true;
            // Read-only properties bind one way, so edits in the control are never pushed back.
            binding.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;

            BindingOperations.SetBinding(controlBackgroundCtrl, ControlBackgroundCtrl.ValueProperty, binding);

            return controlBackgroundCtrl;
        }
    }
}

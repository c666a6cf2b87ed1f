/*
 * Supplies a property-grid editor. Each ResolveEditor call builds a new AlignmentCtrl and binds
 * its ValueProperty to the given PropertyItem's Value, so the control shows the property value
 * and, unless the item is read-only, writes changes back.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class AlignmentEditor : ITypeEditor
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrameworkElement ResolveEditor(PropertyItem propertyItem)
        {
            AlignmentCtrl editor = new AlignmentCtrl();
            editor.Margin = new Thickness(5);
            Binding binding = new Binding("Value");
            binding.Source = propertyItem;
            binding.ValidatesOnExceptions = true;
            binding.ValidatesOnDataErrors = true;
            // Read-only items get OneWay, so edits made in the control never reach the property.
            binding.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;
            BindingOperations.SetBinding(editor, AlignmentCtrl.ValueProperty, binding);
            return editor;
        }
    }
}

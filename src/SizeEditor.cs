using Xceed.Wpf.Toolkit.PropertyGrid.Editors;
using System.Windows.Data;
using System.Windows;

namespace LorroTra
{
    //Default TypeEditor pro Size struktury WPF (2 komponenty ve vztahu Width x Height)
    public class SizeEditor : ITypeEditor
    {
        /// <summary>
        /// A new SizeCtrl is created for each property item, so editors share no state.
        /// </summary>
        public FrameworkElement ResolveEditor(Xceed.Wpf.Toolkit.PropertyGrid.PropertyItem propertyItem)
        {
            SizeCtrl editor = new SizeCtrl();
            editor.Margin = new Thickness(5);
            //'ValueProperty' je vlastní property SizeCtrl komponenty, která je svázána s Value propertou dané 
            //property v objektu (propertyItem.PropertyName v našem případě je 'Size'. 
            //Tím je zaručeno, že v případě změny value dané property z vlastního kódu se ihned změní i hodnota v editoru
            //A na druhou stranu při změně hodnoty přes GUI je hned zapsána do konfigurace
            Binding binding = new Binding("Value");
            binding.Source = propertyItem;
            // Both validation flags are set so that exceptions thrown by the setter, and
            // IDataErrorInfo errors, appear on the editor instead of being lost.
            binding.ValidatesOnExceptions = true;
            binding.ValidatesOnDataErrors = true;
            // Read-only properties bind one way, so edits in the control are never pushed back to
            // the property.
            binding.Mode = (propertyItem.IsReadOnly)
                ? BindingMode.OneWay
                : BindingMode.TwoWay;
            BindingOperations.SetBinding(editor, SizeCtrl.ValueProperty, binding);

            return editor;
        }
    }
}

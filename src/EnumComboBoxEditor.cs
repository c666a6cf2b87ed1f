/*
 * Builds property grid editors that bind an EnumComboBox to a property item's Value; the
 * subclasses below only fix the type argument.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Xceed.Wpf.Toolkit.PropertyGrid;

using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

namespace LorroTra
{
    /// <summary>
    /// Shows an enum combo box for a property grid item; the binding is two-way unless the property
    /// is read-only.
    /// </summary>
    public class EnumComboBoxEditor<T> : ITypeEditor where T : IComparable
    {
        /// <summary>
        /// Creates a new combo box on each call. Exceptions and data errors raised while writing
        /// Value show up as validation errors on the control.
        /// </summary>
        public FrameworkElement ResolveEditor(Xceed.Wpf.Toolkit.PropertyGrid.PropertyItem propertyItem)
        {
            var doc = new EnumComboBox<T>();
            doc.Margin = new Thickness(5);
            var binding = new Binding("Value");
            binding.Source = propertyItem;
            binding.ValidatesOnExceptions = true;
            binding.ValidatesOnDataErrors = true;
            // With OneWay, a read-only item's value still shows, but the selection is never
            // written back.
            binding.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;
            BindingOperations.SetBinding(doc, EnumComboBox<T>.SelectedEnumValueProperty, binding);
            return doc;
        }
    }

    public class FontStylesEditor : EnumComboBoxEditor<FontStyles>
    {


    }

    public class FontStretchesEditor : EnumComboBoxEditor<FontStretches>
    {


    }

    public class FontWeightsEditor : EnumComboBoxEditor<FontWeights>
    {
    }

    public class TextTrimmingEditor : EnumComboBoxEditor<TextTrimming>
    {
    }


}

// Stands in for Xceed.Wpf.Toolkit.PropertyGrid.PropertyItem of the Extended WPF Toolkit: one
// property of the object shown in a PropertyGrid. Editors bind to its Value; a new Value is written
// to the object's property, and the grid raises PropertyValueChanged.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
	public class PropertyItem : DependencyObject
	{
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(PropertyItem),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

		private readonly PropertyGrid _grid;
		private bool _reading;

		internal PropertyItem(PropertyGrid grid, object instance, PropertyDescriptor descriptor)
		{
			_grid = grid;
			Instance = instance;
			PropertyDescriptor = descriptor;
			var order = descriptor.Attributes[typeof(PropertyOrderAttribute)] as PropertyOrderAttribute;
			PropertyOrder = order != null ? order.Order : 0;
			IsExpandable = descriptor.Attributes[typeof(ExpandableObjectAttribute)] != null;
			ReadValue();
		}

		internal object Instance { get; private set; }
		internal PropertyDescriptor PropertyDescriptor { get; private set; }
		internal string PropertyName { get { return PropertyDescriptor.Name; } }
		internal string DisplayName { get { return PropertyDescriptor.DisplayName; } }
		internal string Description { get { return PropertyDescriptor.Description; } }
		internal string Category { get { return PropertyDescriptor.Category; } }
		internal Type PropertyType { get { return PropertyDescriptor.PropertyType; } }
		public bool IsReadOnly { get { return PropertyDescriptor.IsReadOnly; } }
		internal int PropertyOrder { get; private set; }
		internal bool IsExpandable { get; private set; }

		public object Value
		{
			get { return GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
		}

		/// <summary>The nested properties of an expandable value, in grid order.</summary>
		internal IList<PropertyItem> Properties
		{
			get
			{
				if (!IsExpandable || Value == null)
					return new PropertyItem[0];
				return PropertyGrid.CreateItems(_grid, Value);
			}
		}

		/// <summary>Reads the property again from the object, without writing it back.</summary>
		internal void ReadValue()
		{
			_reading = true;
			try
			{
				Value = PropertyDescriptor.GetValue(Instance);
			}
			finally
			{
				_reading = false;
			}
		}

		private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var item = (PropertyItem)d;
			if (!item._reading)
				item.WriteValue(e.NewValue);
		}

		private void WriteValue(object newValue)
		{
			if (IsReadOnly)
				return;
			object value = ConvertToPropertyType(newValue);
			if (value == null && PropertyType.IsValueType && Nullable.GetUnderlyingType(PropertyType) == null)
			{
				// A cleared editor cannot set a value type: the property keeps its value.
				ReadValue();
				return;
			}
			PropertyDescriptor.SetValue(Instance, value);
			ReadValue();
			_grid.OnPropertyValueChanged(this);
		}

		private object ConvertToPropertyType(object value)
		{
			if (value == null || PropertyType.IsInstanceOfType(value))
				return value;
			TypeConverter converter = PropertyDescriptor.Converter;
			if (converter != null && converter.CanConvertFrom(value.GetType()))
			{
				var text = value as string;
				if (text != null && text.Length == 0 && !PropertyType.IsValueType)
					return null;
				return converter.ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, value);
			}
			Type target = Nullable.GetUnderlyingType(PropertyType) ?? PropertyType;
			return Convert.ChangeType(value, target, System.Globalization.CultureInfo.CurrentCulture);
		}
	}
}

// Stands in for Xceed.Wpf.Toolkit.PropertyGrid.PropertyGrid of the Extended WPF Toolkit: lists the
// browsable properties of SelectedObject by category (PropertyOrder within a category,
// CategoryOrder on the class), each with its editor: the ITypeEditor named by [Editor], else one
// for the property's type. [ExpandableObject] properties show their value's properties nested.
// Raises PropertyValueChanged after an edit and PropertyChanged for its own properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
	public class PropertyGrid : Control, INotifyPropertyChanged
	{
		public static readonly DependencyProperty SelectedObjectProperty = DependencyProperty.Register("SelectedObject", typeof(object), typeof(PropertyGrid),
			new FrameworkPropertyMetadata(null, OnSelectedObjectChanged));

		public static readonly RoutedEvent PropertyValueChangedEvent = EventManager.RegisterRoutedEvent("PropertyValueChanged", RoutingStrategy.Bubble,
			typeof(PropertyValueChangedEventHandler), typeof(PropertyGrid));

		private ContentControl _host;
		private object _selectedProperty;
		private readonly List<PropertyItem> _items = new List<PropertyItem>();

		static PropertyGrid()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyGrid), new FrameworkPropertyMetadata(typeof(PropertyGrid)));
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public event PropertyValueChangedEventHandler PropertyValueChanged
		{
			add { AddHandler(PropertyValueChangedEvent, value); }
			remove { RemoveHandler(PropertyValueChangedEvent, value); }
		}

		public object SelectedObject
		{
			get { return GetValue(SelectedObjectProperty); }
			set { SetValue(SelectedObjectProperty, value); }
		}

		/// <summary>The type name of the selected object (e.g. "PostcardPhoto").</summary>
		public string SelectedObjectTypeName
		{
			get { return SelectedObject == null ? string.Empty : SelectedObject.GetType().Name; }
		}

		/// <summary>The name of the property last focused or edited.</summary>
		public object SelectedProperty
		{
			get { return _selectedProperty; }
			set
			{
				if (Equals(_selectedProperty, value))
					return;
				_selectedProperty = value;
				OnPropertyChanged("SelectedProperty");
			}
		}

		/// <summary>Reads every shown property again from the selected object.</summary>
		public void Update()
		{
			Build();
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			_host = GetTemplateChild("PART_Host") as ContentControl;
			Build();
		}

		protected void OnPropertyChanged(string name)
		{
			var handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(name));
		}

		internal void OnPropertyValueChanged(PropertyItem item)
		{
			SelectedProperty = item.PropertyName;
			// Other rows may show values that depend on the one just written.
			foreach (PropertyItem other in _items)
				if (other != item && other.Instance == item.Instance)
					other.ReadValue();
			RaiseEvent(new PropertyValueChangedEventArgs(PropertyValueChangedEvent, this));
		}

		private static void OnSelectedObjectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var grid = (PropertyGrid)d;
			grid.SelectedProperty = null;
			grid.Build();
			grid.OnPropertyChanged("SelectedObject");
			grid.OnPropertyChanged("SelectedObjectTypeName");
		}

		/// <summary>The browsable properties of an object, in grid order.</summary>
		internal static IList<PropertyItem> CreateItems(PropertyGrid grid, object instance)
		{
			var items = TypeDescriptor.GetProperties(instance).Cast<PropertyDescriptor>()
				.Where(p => p.IsBrowsable)
				.Select(p => new PropertyItem(grid, instance, p))
				.ToList();
			List<string> categories;
			// This stub only checks whether a CategoryOrderAttribute is present and ignores the
			// values it carries, ordering categories by the PropertyOrder of their properties; the
			// Extended WPF Toolkit instead orders categories by the order number each
			// CategoryOrderAttribute assigns to its category.
			if (TypeDescriptor.GetAttributes(instance)[typeof(CategoryOrderAttribute)] != null)
				categories = items.OrderBy(i => i.PropertyOrder).Select(i => i.Category).Distinct().ToList();
			else
				categories = items.Select(i => i.Category).Distinct().OrderBy(c => c, StringComparer.CurrentCulture).ToList();
			return items.OrderBy(i => categories.IndexOf(i.Category))
				.ThenBy(i => i.PropertyOrder)
				.ThenBy(i => i.DisplayName, StringComparer.CurrentCulture)
				.ToList();
		}

		private void Build()
		{
			_items.Clear();
			if (_host == null)
				return;
			if (SelectedObject == null)
			{
				_host.Content = null;
				return;
			}
			var panel = new StackPanel();
			foreach (var category in CreateItems(this, SelectedObject).GroupBy(i => i.Category))
			{
				var expander = new Expander { Header = category.Key, IsExpanded = true, Margin = new Thickness(0, 0, 0, 2) };
				expander.Content = CreateRows(category, 0);
				panel.Children.Add(expander);
			}
			_host.Content = panel;
		}

		private Grid CreateRows(IEnumerable<PropertyItem> items, int level)
		{
			var rows = new Grid();
			rows.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
			rows.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
			foreach (PropertyItem item in items)
			{
				_items.Add(item);
				rows.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				int row = rows.RowDefinitions.Count - 1;
				var name = new TextBlock
				{
					Text = item.DisplayName,
					ToolTip = string.IsNullOrEmpty(item.Description) ? null : item.Description,
					Margin = new Thickness(4 + 12 * level, 2, 4, 2),
					VerticalAlignment = VerticalAlignment.Center,
					TextTrimming = TextTrimming.CharacterEllipsis
				};
				Grid.SetRow(name, row);
				rows.Children.Add(name);

				FrameworkElement editor = CreateEditor(item);
				string propertyName = item.PropertyName;
				editor.GotKeyboardFocus += (s, e) => SelectedProperty = propertyName;
				Grid.SetRow(editor, row);
				Grid.SetColumn(editor, 1);
				rows.Children.Add(editor);

				if (item.IsExpandable && item.Value != null)
				{
					rows.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
					var nested = new Expander { Header = item.DisplayName, IsExpanded = false, Margin = new Thickness(12 * level, 0, 0, 0) };
					nested.Content = CreateRows(item.Properties, level + 1);
					Grid.SetRow(nested, rows.RowDefinitions.Count - 1);
					Grid.SetColumnSpan(nested, 2);
					rows.Children.Add(nested);
				}
			}
			return rows;
		}

		/// <summary>The editor for one property: the ITypeEditor of its [Editor] attribute, else one for its type.</summary>
		private static FrameworkElement CreateEditor(PropertyItem item)
		{
			foreach (EditorAttribute attribute in item.PropertyDescriptor.Attributes.OfType<EditorAttribute>())
			{
				Type editorType = Type.GetType(attribute.EditorTypeName, false);
				if (editorType != null && typeof(ITypeEditor).IsAssignableFrom(editorType))
					return ((ITypeEditor)Activator.CreateInstance(editorType, true)).ResolveEditor(item);
			}

			Type type = Nullable.GetUnderlyingType(item.PropertyType) ?? item.PropertyType;
			if (item.IsExpandable)
				return Bind(new TextBlock { Margin = new Thickness(5), Foreground = Brushes.Gray }, TextBlock.TextProperty, item, BindingMode.OneWay);
			if (type == typeof(bool))
				return Bind(new CheckBox { Margin = new Thickness(5), IsEnabled = !item.IsReadOnly }, CheckBox.IsCheckedProperty, item);
			if (type.IsEnum)
				return Bind(new ComboBox { Margin = new Thickness(5), ItemsSource = Enum.GetValues(type), IsEnabled = !item.IsReadOnly }, ComboBox.SelectedItemProperty, item);
			if (type == typeof(int))
				return Bind(new IntegerUpDown { Margin = new Thickness(5), IsEnabled = !item.IsReadOnly }, IntegerUpDown.ValueProperty, item);
			if (type == typeof(double))
				return Bind(new DoubleUpDown { Margin = new Thickness(5), IsEnabled = !item.IsReadOnly }, DoubleUpDown.ValueProperty, item);
			if (type == typeof(Color))
				return Bind(new ColorPicker { Margin = new Thickness(5), IsEnabled = !item.IsReadOnly }, ColorPicker.SelectedColorProperty, item);
			if (type == typeof(DateTime))
				return Bind(new DateTimePicker { Margin = new Thickness(5), IsEnabled = !item.IsReadOnly }, DateTimePicker.ValueProperty, item);
			if (!item.IsReadOnly && (type == typeof(string) || item.PropertyDescriptor.Converter.CanConvertFrom(typeof(string))))
				return Bind(new TextBox { Margin = new Thickness(5) }, TextBox.TextProperty, item);
			return Bind(new TextBlock { Margin = new Thickness(5) }, TextBlock.TextProperty, item, BindingMode.OneWay);
		}

		private static FrameworkElement Bind(FrameworkElement editor, DependencyProperty property, PropertyItem item, BindingMode mode = BindingMode.TwoWay)
		{
			var binding = new Binding("Value")
			{
				Source = item,
				Mode = item.IsReadOnly ? BindingMode.OneWay : mode,
				ValidatesOnExceptions = true
			};
			BindingOperations.SetBinding(editor, property, binding);
			return editor;
		}
	}
}

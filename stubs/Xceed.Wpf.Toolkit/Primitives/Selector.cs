// Stands in for Xceed.Wpf.Toolkit.Primitives.Selector and ItemSelectionChangedEventArgs of the
// Extended WPF Toolkit: a list of check boxes, one per item. The checked items are SelectedItems;
// SelectedMemberPath names the item property that holds the check, ValueMemberPath the value
// joined with Delimiter into SelectedValue. Each check change raises ItemSelectionChanged.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit.Primitives
{
	public delegate void ItemSelectionChangedEventHandler(object sender, ItemSelectionChangedEventArgs e);

	public class ItemSelectionChangedEventArgs : RoutedEventArgs
	{
		public ItemSelectionChangedEventArgs(RoutedEvent routedEvent, object source)
			: base(routedEvent, source)
		{
		}
	}

	public class Selector : ItemsControl
	{
		public static readonly DependencyProperty SelectedMemberPathProperty = DependencyProperty.Register("SelectedMemberPath", typeof(string), typeof(Selector),
			new FrameworkPropertyMetadata(null, (d, e) => ((Selector)d).ReadSelection()));
		public static readonly DependencyProperty ValueMemberPathProperty = DependencyProperty.Register("ValueMemberPath", typeof(string), typeof(Selector),
			new FrameworkPropertyMetadata(null, (d, e) => ((Selector)d).UpdateSelectedValue()));
		public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register("SelectedValue", typeof(string), typeof(Selector),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public static readonly DependencyProperty DelimiterProperty = DependencyProperty.Register("Delimiter", typeof(string), typeof(Selector),
			new FrameworkPropertyMetadata(",", (d, e) => ((Selector)d).UpdateSelectedValue()));

		public static readonly RoutedEvent ItemSelectionChangedEvent = EventManager.RegisterRoutedEvent("ItemSelectionChanged", RoutingStrategy.Bubble,
			typeof(ItemSelectionChangedEventHandler), typeof(Selector));

		private readonly ObservableCollection<object> _selectedItems = new ObservableCollection<object>();
		private bool _updating;

		public Selector()
		{
			_selectedItems.CollectionChanged += SelectedItems_CollectionChanged;
		}

		public IList SelectedItems
		{
			get { return _selectedItems; }
		}

		public string SelectedMemberPath
		{
			get { return (string)GetValue(SelectedMemberPathProperty); }
			set { SetValue(SelectedMemberPathProperty, value); }
		}

		public string ValueMemberPath
		{
			get { return (string)GetValue(ValueMemberPathProperty); }
			set { SetValue(ValueMemberPathProperty, value); }
		}

		public string SelectedValue
		{
			get { return (string)GetValue(SelectedValueProperty); }
			set { SetValue(SelectedValueProperty, value); }
		}

		public string Delimiter
		{
			get { return (string)GetValue(DelimiterProperty); }
			set { SetValue(DelimiterProperty, value); }
		}

		public event ItemSelectionChangedEventHandler ItemSelectionChanged
		{
			add { AddHandler(ItemSelectionChangedEvent, value); }
			remove { RemoveHandler(ItemSelectionChangedEvent, value); }
		}

		protected override bool IsItemItsOwnContainerOverride(object item)
		{
			return item is CheckBox;
		}

		protected override DependencyObject GetContainerForItemOverride()
		{
			return new CheckBox { Margin = new Thickness(2) };
		}

		protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
		{
			base.PrepareContainerForItemOverride(element, item);
			var box = (CheckBox)element;
			box.IsChecked = _selectedItems.Contains(item);
			box.Checked += Container_CheckChanged;
			box.Unchecked += Container_CheckChanged;
		}

		protected override void ClearContainerForItemOverride(DependencyObject element, object item)
		{
			var box = (CheckBox)element;
			box.Checked -= Container_CheckChanged;
			box.Unchecked -= Container_CheckChanged;
			base.ClearContainerForItemOverride(element, item);
		}

		protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
		{
			base.OnItemsChanged(e);
			ReadSelection();
		}

		private void Container_CheckChanged(object sender, RoutedEventArgs e)
		{
			if (_updating)
				return;
			var box = (CheckBox)sender;
			object item = ItemContainerGenerator.ItemFromContainer(box);
			if (item == DependencyProperty.UnsetValue)
				item = box;
			bool isChecked = box.IsChecked == true;
			if (isChecked && !_selectedItems.Contains(item))
				_selectedItems.Add(item);
			else if (!isChecked && _selectedItems.Contains(item))
				_selectedItems.Remove(item);
		}

		/// <summary>Takes the selection from the items' SelectedMemberPath property, without raising events.</summary>
		private void ReadSelection()
		{
			_updating = true;
			try
			{
				if (!string.IsNullOrEmpty(SelectedMemberPath))
				{
					_selectedItems.Clear();
					foreach (object item in Items)
						if (GetMemberValue(item, SelectedMemberPath) is bool && (bool)GetMemberValue(item, SelectedMemberPath))
							_selectedItems.Add(item);
				}
				else
				{
					foreach (object item in _selectedItems.ToList())
						if (!Items.Contains(item))
							_selectedItems.Remove(item);
				}
				SyncContainers();
			}
			finally
			{
				_updating = false;
			}
			UpdateSelectedValue();
		}

		private void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (_updating)
				return;
			_updating = true;
			try
			{
				if (e.Action == NotifyCollectionChangedAction.Reset)
				{
					foreach (object item in Items)
						SetMemberValue(item, false);
				}
				if (e.OldItems != null)
					foreach (object item in e.OldItems)
						SetMemberValue(item, false);
				if (e.NewItems != null)
					foreach (object item in e.NewItems)
						SetMemberValue(item, true);
				SyncContainers();
			}
			finally
			{
				_updating = false;
			}
			UpdateSelectedValue();
			if (e.OldItems != null)
				foreach (object item in e.OldItems)
					RaiseEvent(new ItemSelectionChangedEventArgs(ItemSelectionChangedEvent, this));
			if (e.NewItems != null)
				foreach (object item in e.NewItems)
					RaiseEvent(new ItemSelectionChangedEventArgs(ItemSelectionChangedEvent, this));
		}

		private void SyncContainers()
		{
			foreach (object item in Items)
			{
				var box = ItemContainerGenerator.ContainerFromItem(item) as CheckBox;
				if (box != null)
					box.IsChecked = _selectedItems.Contains(item);
			}
		}

		private void SetMemberValue(object item, bool value)
		{
			if (string.IsNullOrEmpty(SelectedMemberPath) || item == null)
				return;
			PropertyDescriptor property = TypeDescriptor.GetProperties(item)[SelectedMemberPath];
			if (property != null && !property.IsReadOnly)
				property.SetValue(item, value);
		}

		private static object GetMemberValue(object item, string path)
		{
			if (item == null || string.IsNullOrEmpty(path))
				return item;
			PropertyDescriptor property = TypeDescriptor.GetProperties(item)[path];
			return property != null ? property.GetValue(item) : item;
		}

		/// <summary>SelectedValue: the ValueMemberPath values of the checked items (in list order) joined with Delimiter.</summary>
		private void UpdateSelectedValue()
		{
			var values = Items.Cast<object>().Where(i => _selectedItems.Contains(i)).Select(i => GetMemberValue(i, ValueMemberPath));
			SelectedValue = string.Join(Delimiter ?? string.Empty, values.Select(v => v == null ? string.Empty : v.ToString()));
			OnSelectionChanged();
		}

		/// <summary>Lets a derived control show the selection (the check combo box shows it as text).</summary>
		protected virtual void OnSelectionChanged()
		{
		}
	}
}

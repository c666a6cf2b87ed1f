// Stands in for CheckListBox and CheckComboBox of the Extended WPF Toolkit: the check-box list of
// Selector shown as a scrolling list, or as a drop-down whose face shows the checked items.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit.Primitives;

namespace Xceed.Wpf.Toolkit
{
	public class CheckListBox : Selector
	{
		static CheckListBox()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CheckListBox), new FrameworkPropertyMetadata(typeof(CheckListBox)));
		}
	}

	public class CheckComboBox : Selector
	{
		public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(CheckComboBox),
			new FrameworkPropertyMetadata(string.Empty));
		public static readonly DependencyProperty IsDropDownOpenProperty = DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(CheckComboBox),
			new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		static CheckComboBox()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CheckComboBox), new FrameworkPropertyMetadata(typeof(CheckComboBox)));
		}

		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		public bool IsDropDownOpen
		{
			get { return (bool)GetValue(IsDropDownOpenProperty); }
			set { SetValue(IsDropDownOpenProperty, value); }
		}

		/// <summary>The face shows the checked items as their DisplayMemberPath text, joined with Delimiter.</summary>
		protected override void OnSelectionChanged()
		{
			var texts = Items.Cast<object>().Where(i => SelectedItems.Contains(i)).Select(DisplayText);
			Text = string.Join(Delimiter ?? string.Empty, texts);
		}

		private string DisplayText(object item)
		{
			object value = item;
			if (item != null && !string.IsNullOrEmpty(DisplayMemberPath))
			{
				var property = System.ComponentModel.TypeDescriptor.GetProperties(item)[DisplayMemberPath];
				if (property != null)
					value = property.GetValue(item);
			}
			return value == null ? string.Empty : value.ToString();
		}
	}
}

using System.Windows.Controls;

namespace LorroTra
{
	/// <summary>
	/// Combo box whose subclasses list their own entries in OnAddItems, each a caption and the
	/// value it stands for; SelectedValue and SelectedEnumValue give the value of the chosen entry.
	/// </summary>
	public abstract class StandardComboBox : ComboBox
	{
		protected StandardComboBox()
		{
			SelectedValuePath = "Tag";
			OnAddItems();
		}

		public object SelectedEnumValue
		{
			get { return SelectedValue; }
		}

		protected abstract void OnAddItems();

		protected void Add(string text, object value)
		{
			Items.Add(new ComboBoxItem() { Content = text, Tag = value });
		}
	}
}

using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
using Xceed.Wpf.Toolkit.Primitives;
using System.Runtime.CompilerServices;

namespace LorroTra
{
	public partial class SelectControlsDialog : Window
	{
		/// <summary>
		/// Kept as passed in; the list is not copied.
		/// </summary>
		private List<IControl> controlList;

		public List<IControl> SelectedControls
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Builds a new list on each read, in the check list's selection order, not the
				// input order.
				List<IControl> list = new List<IControl>();
				foreach (IControlListItem selectedItem in cbList.SelectedItems)
				{
					list.Add(selectedItem.Control);
				}
				return list;
			}
		}

		public bool ChangeSize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Throws if the check box is ever put into the indeterminate (null) state.
				return chbChangeSize.IsChecked.Value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SelectControlsDialog()
		{
			InitializeComponent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SelectControlsDialog(List<IControl> controls)
			: this()
		{
			controlList = controls;
			foreach (IControl control in controlList)
			{
				// Items are listed under each control's DesignerName; duplicate names appear as
				// separate entries.
				cbList.Items.Add(new IControlListItem(control, control.DesignerName));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitializeStrings()
		{
			Title = App.ConfigText(Protection.StringTable.Get(133168));
			tbTitle.Text = App.ConfigText(Protection.StringTable.Get(133240));
			btnCancel.Content = App.ConfigText(Protection.StringTable.Get(1902));
			btnOK.Content = App.ConfigText(Protection.StringTable.Get(1860));
			chbChangeSize.Content = App.ConfigText(Protection.StringTable.Get(133310));
			lnkUnselectAll.Text = App.ConfigText(Protection.StringTable.Get(133392));
			lnkSelectAll.Text = App.ConfigText(Protection.StringTable.Get(133476));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateControls()
		{
			btnOK.IsEnabled = cbList.SelectedItems.Count > 0;
			// Select all is hidden once everything is selected, unselect all once nothing is; with
			// an empty list both are hidden and OK stays disabled.
			lnkSelectAll.Visibility = ((cbList.Items.Count == cbList.SelectedItems.Count) ? Visibility.Collapsed : Visibility.Visible);
			lnkUnselectAll.Visibility = ((cbList.SelectedItems.Count == 0) ? Visibility.Collapsed : Visibility.Visible);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			InitializeStrings();
			UpdateControls();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btnOK_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			DialogResult = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void cbList_ItemSelectionChanged(object sender, ItemSelectionChangedEventArgs e)
		{
			UpdateControls();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void lnkSelectAll_LinkClicked(object sender, RoutedEventArgs e)
		{
			// Clearing first keeps items that were already selected from being added twice.
			cbList.SelectedItems.Clear();
			foreach (object item in cbList.Items)
			{
				cbList.SelectedItems.Add(item);
			}
			UpdateControls();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void lnkUnselectAll_LinkClicked(object sender, RoutedEventArgs e)
		{
			cbList.SelectedItems.Clear();
			UpdateControls();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<IControl> Execute(List<IControl> controls, Window owner, ref bool changeSize)
		{
			SelectControlsDialog selectControlsDialog = new SelectControlsDialog(controls);
			selectControlsDialog.Owner = owner;
			// ShowDialog returns false, not null, when the window is closed without OK or Cancel.
			bool value = selectControlsDialog.ShowDialog().Value;
			// changeSize is written even on cancel, so callers receive the check box state in
			// either case.
			changeSize = selectControlsDialog.ChangeSize;
			if (value)
			{
				return selectControlsDialog.SelectedControls;
			}
			// Null means cancelled; an accepted dialog always has at least one control because OK
			// is disabled otherwise.
			return null;
		}
	}
}

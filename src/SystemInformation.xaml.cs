/*
 * Builds the WPF system-information page: a tree of categories on one side and a stack panel of
 * detail grids for the selected category. InitializeControl localizes every tree header through
 * App.ConfigText, stores each SystemInformationCategory from the supplied SystemInformation in a
 * TreeViewItem's Tag, and then selects the Processor node. That selection raises
 * tvItems_SelectedItemChanged. The handler clears spItems, shows the node header as the title and,
 * based on the category Name, renders either two-column key/value grids or a five-column
 * capacity/usage table with progress bars. All layout is built in code from Grid, Border and
 * TextBlock elements rather than declared in XAML.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using X = LorroTra.X;


#endregion

namespace LorroTra
{
	/// <summary>
	/// Interaction logic for SystemInformation.xaml
	/// </summary>
	public partial class SystemInformationCtrl : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Only builds the XAML element tree; the header texts and category data arrive later
		/// through InitializeControl.
		/// </summary>
		public SystemInformationCtrl()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Replaces every tree node header with a configured text looked up by key, so the tree
		/// shows localized names even when no data is supplied.
		/// </summary>
		public void InitializeStrings() {
			this.tviHardware.Header = App.ConfigText("SystemInformation_Hardware");
			this.tviHardware_Printers.Header = App.ConfigText("SystemInformation_Printers");
			this.tviHardware_Processor.Header = App.ConfigText("SystemInformation_Processor");
			this.tviHardware_VideoController.Header = App.ConfigText("SystemInformation_VideoController");
			this.tviHardware_USBController.Header = App.ConfigText("SystemInformation_USBController");
			this.tviHardware_SoundDevice.Header = App.ConfigText("SystemInformation_SoundDevice");
			this.tviHardware_SerialPort.Header = App.ConfigText("SystemInformation_SerialPort");
			this.tviHardware_Keyboard.Header = App.ConfigText("SystemInformation_Keyboard");
			this.tviHardware_PointingDevice.Header = App.ConfigText("SystemInformation_PointingDevice");
			this.tviHardware_IDEController.Header = App.ConfigText("SystemInformation_IDEController");
			this.tviHardware_FloppyDrive.Header = App.ConfigText("SystemInformation_FloppyDrive");
			this.tviHardware_CDROMDrive.Header = App.ConfigText("SystemInformation_CDROMDrive");
			this.tviHardware_BIOS.Header = App.ConfigText("SystemInformation_BIOS");
			this.tviHardware_BaseBoard.Header = App.ConfigText("SystemInformation_BaseBoard");

			this.tviDataStorage.Header = App.ConfigText("SystemInformation_DataStorage");
			this.tviDataStorage_DiskDrive.Header = App.ConfigText("SystemInformation_DiskDrive");
			this.tviDataStorage_DiskPartition.Header = App.ConfigText("SystemInformation_DiskPartition");
			this.tviDataStorage_LogicalDisk.Header = App.ConfigText("SystemInformation_LogicalDisk");

			this.tviMemory.Header = App.ConfigText("SystemInformation_Memory");
			this.tviMemory_MemoryDevice.Header = App.ConfigText("SystemInformation_MemoryDevice");
			this.tviMemory_PhysicalMemory.Header = App.ConfigText("SystemInformation_PhysicalMemory");

			this.tviSystem.Header = App.ConfigText("SystemInformation_System");
			this.tviSystem_OperatingSystem.Header = App.ConfigText("SystemInformation_OperatingSystem");
			this.tviSystem_Account.Header = App.ConfigText("SystemInformation_AccountUser");
			this.tviSystem_Process.Header = App.ConfigText("SystemInformation_Process");
			this.tviSystem_Service.Header = App.ConfigText("SystemInformation_Service");

			this.tviNetwork.Header = App.ConfigText("SystemInformation_Network");
			this.tviNetwork_Adapter.Header = App.ConfigText("SystemInformation_NetworkAdapter");
		}

		/// <summary>
		/// Must run after construction; it assigns each node's Tag and then selects a default node,
		/// and the selection handler reads those Tags.
		/// </summary>
		public void InitializeControl(SystemInformation si) {
			this.InitializeStrings();
			// Headers are already set, so a null source still gives a labeled tree, but no node
			// gets a Tag and no node is selected.
			if(si==null)return;
			this.tviHardware_Printers.Tag = si.Printers;
			this.tviHardware_Processor.Tag = si.Processor;
			this.tviHardware_VideoController.Tag = si.VideoController;
			this.tviHardware_USBController.Tag = si.USBController;
			this.tviHardware_SoundDevice.Tag = si.SoundDevice;
			this.tviHardware_SerialPort.Tag = si.SerialPort;
			this.tviHardware_Keyboard.Tag = si.Keyboard;
			this.tviHardware_PointingDevice.Tag = si.PointingDevice;
			this.tviHardware_IDEController.Tag = si.IDEController;
			this.tviHardware_FloppyDrive.Tag = si.FloppyDrive;
			this.tviHardware_CDROMDrive.Tag = si.CDROMDrive;
			this.tviHardware_BIOS.Tag = si.BIOS;
			this.tviHardware_BaseBoard.Tag = si.BaseBoard;

			// The group nodes for storage, memory and system carry their own summary categories,
			// so selecting the group itself can show content.
			this.tviDataStorage.Tag = si.DiskSummary;
			this.tviDataStorage_DiskDrive.Tag = si.DiskDrive;
			this.tviDataStorage_DiskPartition.Tag = si.DiskPartition;
			this.tviDataStorage_LogicalDisk.Tag = si.LogicalDisk;

			this.tviMemory.Tag = si.MemorySummary;
			this.tviMemory_MemoryDevice.Tag = si.MemoryDevice;
			this.tviMemory_PhysicalMemory.Tag = si.PhysicalMemory;

			this.tviSystem.Tag = si.SystemSummary;
			this.tviSystem_OperatingSystem.Tag = si.OperatingSystem;
			this.tviSystem_Account.Tag = si.Account;
			this.tviSystem_Process.Tag = si.Process;
			this.tviSystem_Service.Tag = si.Service;

			this.tviNetwork_Adapter.Tag = si.NetworkAdapter;
			
			// Selecting a node raises SelectedItemChanged, which renders the Processor page at
			// once; this line has to come after the Tag assignments or the handler would find no
			// category.
			this.tviHardware_Processor.IsSelected = true;
		}

		/// <summary>
		/// Rebuilds the right-hand panel for the newly selected tree node, dispatching on the
		/// category Name to pick a layout.
		/// </summary>
		private void tvItems_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
			if (tvItems.SelectedItem == null) return ;

			// Clearing happens before the remaining checks, so a node whose Tag is not a category
			// still leaves an empty panel rather than the previous node's content.
			spItems.Children.Clear();

			if (!(this.tvItems.SelectedItem is System.Windows.Controls.TreeViewItem)) return ;
			System.Windows.Controls.TreeViewItem tvi = this.tvItems.SelectedItem as System.Windows.Controls.TreeViewItem;
			if (tvi == null) return ;
			// The title is set before the Tag check, so nodes without data still show their header
			// as the title.
			this.tbTitle.Text = tvi.Header.ToString();

			SystemInformationCategory sic = tvi.Tag as SystemInformationCategory;
			if (sic == null) return ;
			// An empty category shows one centered "no items" text in place of grids.
			if (sic.Items.Count == 0) {
				TextBlock tb = new System.Windows.Controls.TextBlock();
				tb.Text = App.ConfigText("SystemInformation_NoItems");
				tb.HorizontalAlignment = HorizontalAlignment.Center;
				tb.Margin = new Thickness(5);
				spItems.Children.Add(tb);
			}else {
				// Only the "diskdrive" category uses the capacity/usage table of
				// DisplayMemoryItems; every other name, including unknown ones, gets the expander
				// layout.
				switch (sic.Name) {
					case "diskdrive":
						DisplayMemoryItems(sic);
						break;
					default:
						DisplaySystemInformationItems(sic);
						break;
				}
			}
		}

		/// <summary>
		/// Returns a two-column grid with one auto-height row per entry: keys in an auto-width
		/// column, values in a star column that takes the remaining width. Rows follow the
		/// dictionary's key enumeration order, and an empty dictionary gives a grid with columns
		/// but no rows or children.
		/// </summary>
		private Grid CreateGridFromDictionary(Dictionary<string, string> keyValueSet) {

			Grid grid = new Grid();
			grid.ShowGridLines = false;
			grid.SnapsToDevicePixels = true;

			grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });
			grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
			// Rows are declared up front because Grid.Row values beyond the declared rows would
			// all land in the last row.
			for (int i = 0; i < keyValueSet.Count; i++) {
				grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
			}
			int nRow = 0;
			foreach (string key in keyValueSet.Keys) {
				Border bd = new Border();
				bd.BorderBrush = new SolidColorBrush(Colors.LightGray);
				// Only the first row draws a top edge, and each later row relies on the bottom
				// edge of the row above, so adjacent cells never show a doubled two-pixel line.
				bd.BorderThickness = new System.Windows.Thickness(1, (nRow == 0 ? 1 : 0), 1, 1);
				bd.SetValue(Grid.RowProperty, nRow);
				bd.SetValue(Grid.ColumnProperty, 0);
				TextBlock tbKey = new System.Windows.Controls.TextBlock();
				tbKey.Text = key;
				tbKey.Margin = new System.Windows.Thickness(5, 3, 5, 3);
				bd.Child = tbKey;
				grid.Children.Add(bd);

				bd = new Border();
				bd.BorderBrush = new SolidColorBrush(Colors.LightGray);
				// The value cell has no left edge because the key cell's right edge already
				// separates the two columns.
				bd.BorderThickness = new System.Windows.Thickness(0, (nRow == 0 ? 1 : 0), 1, 1);
				bd.SetValue(Grid.RowProperty, nRow);
				bd.SetValue(Grid.ColumnProperty, 1);
				TextBlock tbValue = new System.Windows.Controls.TextBlock();
				tbValue.Text = keyValueSet[key];
				tbValue.Margin = new System.Windows.Thickness(5, 3, 5, 3);
				bd.Child = tbValue;
				grid.Children.Add(bd);

				nRow++;
			}
			return grid;
		}
		/// <summary>
		/// Adds one Expander per item, headed by the item's Caption and holding its key/value grid
		/// indented 15 units on the left.
		/// </summary>
		private void DisplaySystemInformationItems(SystemInformationCategory sic) {
			if (sic == null) return ;
			if (sic.Items.Count == 0) {
				TextBlock tb = new System.Windows.Controls.TextBlock();
				tb.Text = App.ConfigText("SystemInformation_NoItems");
				tb.HorizontalAlignment = HorizontalAlignment.Center;
				tb.Margin = new Thickness(5);
				spItems.Children.Add(tb);
			}else {
				foreach (SystemInformationItem sii in sic.Items) {
					Expander exp = new System.Windows.Controls.Expander();
					exp.Header = sii.Caption;
					// A single item is opened automatically; with two or more items every expander
					// starts collapsed.
					if(sic.Items.Count==1)exp.IsExpanded = true;
					Grid grid = CreateGridFromDictionary(sii.Items);
					grid.Margin = new Thickness(15, 5, 5, 5);
					exp.Content = grid;
					exp.Margin = new Thickness(5);
					spItems.Children.Add(exp);
				}
			}
		}

		/// <summary>
		/// Adds one capacity table per item directly to the panel, with no expanders.
		/// </summary>
		private void DisplayMemoryItems(SystemInformationCategory sic) {
			if (sic == null) return ;
			if (sic.Items.Count == 0) {
				TextBlock tb = new System.Windows.Controls.TextBlock();
				tb.Text = App.ConfigText("SystemInformation_NoItems");
				tb.HorizontalAlignment = HorizontalAlignment.Center;
				tb.Margin = new Thickness(5);
				spItems.Children.Add(tb);
			}else {
				foreach (SystemInformationItem sii in sic.Items) {
					Grid grid = CreateGridFromDictionary_Memory(sii.Items);
					grid.Margin = new Thickness(5, 10, 5, 5);
					spItems.Children.Add(grid);
				}
			}
		}

		/// <summary>
		/// Builds a five-column table: a description column, a star-width progress bar column, then
		/// percent, capacity and used columns. Row 0 holds the headers and each entry fills one row
		/// below it. Each value is expected to be "total,used" as two integers; text that does not
		/// parse as a long makes long.Parse throw, and the table is not built.
		/// </summary>
		private Grid CreateGridFromDictionary_Memory(Dictionary<string, string> keyValueSet) {

			Grid grid = new Grid();
			grid.ShowGridLines = false;
			grid.SnapsToDevicePixels = true;

			grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });
			grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });
			grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });
			grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });
			// The extra row is the header row, so a dictionary with 3 entries gives 4 rows.
			for (int i = 0; i < keyValueSet.Count+1; i++) {
				grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
			}
			
			// The second header spans columns 1 and 2, so it sits over both the progress bar and
			// the percent text. Column 2 gets no header of its own.
			AddHeader(grid, 0, App.ConfigText("SystemInformation_DescriptionHeader"), 1);
			AddHeader(grid, 1, App.ConfigText("SystemInformation_DeviceLocatorHeader"),2);

			AddHeader(grid, 3, App.ConfigText("SystemInformation_CapacityHeader"));
			AddHeader(grid, 4, App.ConfigText("SystemInformation_MB_UsedHeader"));

			// Data starts at row 1 because row 0 is taken by the headers. The nRow == 0 tests
			// below are therefore always false here, and the top line comes from the header row's
			// bottom border.
			int nRow = 1;
			foreach (string key in keyValueSet.Keys) {
				Border bd = new Border();
				bd.BorderBrush = new SolidColorBrush(Colors.LightGray);
				bd.BorderThickness = new System.Windows.Thickness(1, (nRow == 0 ? 1 : 0), 1, 1);
				bd.SetValue(Grid.RowProperty, nRow);
				bd.SetValue(Grid.ColumnProperty, 0);
				TextBlock tbKey = new System.Windows.Controls.TextBlock();
				tbKey.Text = key;
				tbKey.Margin = new System.Windows.Thickness(5, 3, 5, 3);
				tbKey.VerticalAlignment = VerticalAlignment.Center;
				bd.Child = tbKey;
				grid.Children.Add(bd);

				bd = new Border();
				bd.BorderBrush = new SolidColorBrush(Colors.LightGray);
				// No right edge here, so the bar cell and the percent cell read as one merged cell
				// under the spanning header.
				bd.BorderThickness = new System.Windows.Thickness(0, (nRow == 0 ? 1 : 0), 0, 1);
				bd.SetValue(Grid.RowProperty, nRow);
				bd.SetValue(Grid.ColumnProperty, 1);
				// A value with no comma yields only a total, and used stays 0; for example "4096"
				// gives total 4096 and used 0.
				string[] sArr = keyValueSet[key].Split(",".ToCharArray());
				long nTotal = 0L, nUsed = 0L;
				if (sArr.Length > 0) nTotal = long.Parse(sArr[0]);
				if (sArr.Length > 1) nUsed = long.Parse(sArr[1]);

				ProgressBar pb = new System.Windows.Controls.ProgressBar();
				pb.Minimum = 0;
				pb.Maximum = nTotal;
				// The bar's length is the unused part, total minus used. For example, total 8192
				// and used 2048 give a bar at 6144 out of 8192.
				pb.Value = nTotal - nUsed;
				pb.Margin = new System.Windows.Thickness(5);
				pb.MinHeight = 21;
				bd.Child = pb;
				grid.Children.Add(bd);

				bd = new Border();
				bd.BorderBrush = new SolidColorBrush(Colors.LightGray);
				bd.BorderThickness = new System.Windows.Thickness(0, (nRow == 0 ? 1 : 0), 1, 1);
				bd.SetValue(Grid.RowProperty, nRow);
				bd.SetValue(Grid.ColumnProperty, 2);
				TextBlock tbPercent = new System.Windows.Controls.TextBlock();
				// The percent uses integer math, so it truncates: 2048 of 8192 gives 25%, and 1 of
				// 3 gives 33%. A zero total is handled explicitly and shows 0% instead of dividing
				// by zero.
				tbPercent.Text = string.Format("{0}%", (int)(nTotal == 0 ? 0 : (nUsed * 100 / nTotal)));
				tbPercent.Margin = new System.Windows.Thickness(5, 3, 5, 3);
				tbPercent.HorizontalAlignment = HorizontalAlignment.Right;
				tbPercent.VerticalAlignment = VerticalAlignment.Center;
				bd.Child = tbPercent;
				grid.Children.Add(bd);

				bd = new Border();
				bd.BorderBrush = new SolidColorBrush(Colors.LightGray);
				bd.BorderThickness = new System.Windows.Thickness(0, (nRow == 0 ? 1 : 0), 1, 1);
				bd.SetValue(Grid.RowProperty, nRow);
				bd.SetValue(Grid.ColumnProperty, 3);
				TextBlock tbTotal = new System.Windows.Controls.TextBlock();
				// Capacity and used are passed to X.String.GetMemoryInMB as unsigned values, and
				// its result is shown right-aligned.
				tbTotal.Text = X.String.GetMemoryInMB((ulong)nTotal);
				tbTotal.Margin = new System.Windows.Thickness(5, 3, 5, 3);
				tbTotal.HorizontalAlignment = HorizontalAlignment.Right;
				tbTotal.VerticalAlignment = VerticalAlignment.Center;
				bd.Child = tbTotal;
				grid.Children.Add(bd);

				bd = new Border();
				bd.BorderBrush = new SolidColorBrush(Colors.LightGray);
				bd.BorderThickness = new System.Windows.Thickness(0, (nRow == 0 ? 1 : 0), 1, 1);
				bd.SetValue(Grid.RowProperty, nRow);
				bd.SetValue(Grid.ColumnProperty, 4);
				TextBlock tbUsed = new System.Windows.Controls.TextBlock();
				tbUsed.Text = X.String.GetMemoryInMB((ulong)nUsed);
				tbUsed.Margin = new System.Windows.Thickness(5, 3, 5, 3);
				tbUsed.HorizontalAlignment = HorizontalAlignment.Right;
				tbUsed.VerticalAlignment = VerticalAlignment.Center;
				bd.Child = tbUsed;
				grid.Children.Add(bd);

				nRow++;
			}
			return grid;
		}

		/// <summary>
		/// Adds a header cell in row 0 at the given column, optionally spanning several columns,
		/// with centered text.
		/// </summary>
		private static void AddHeader(Grid grid, int nCol, string sText, int nColSpan=1) {
			Border bd = new Border();
			bd.BorderBrush = new SolidColorBrush(Colors.LightGray);
			// Only column 0 draws a left edge, and every other header relies on its left
			// neighbour's right edge, matching the data-row borders.
			bd.BorderThickness = new System.Windows.Thickness((nCol==0?1:0), 1, 1, 1);
			bd.SetValue(Grid.RowProperty, 0);
			bd.SetValue(Grid.ColumnProperty, nCol);
			bd.SetValue(Grid.ColumnSpanProperty, nColSpan);
			TextBlock tbText = new System.Windows.Controls.TextBlock();
			tbText.Text = sText;
			tbText.Margin = new System.Windows.Thickness(5, 3, 5, 3);
			tbText.HorizontalAlignment = HorizontalAlignment.Center;
			bd.Child = tbText;
			grid.Children.Add(bd);
		}

		/// <summary>
		/// Adds one grid per item from CreateGridFromDictionary_DiskDrive, following the same
		/// empty-category rule as the other display methods.
		/// </summary>
		private void DisplaySummaryItems(SystemInformationCategory sic) {
			if (sic == null) return ;
			if (sic.Items.Count == 0) {
				TextBlock tb = new System.Windows.Controls.TextBlock();
				tb.Text = App.ConfigText("SystemInformation_NoItems");
				tb.HorizontalAlignment = HorizontalAlignment.Center;
				tb.Margin = new Thickness(5);
				spItems.Children.Add(tb);
			}else {
				foreach (SystemInformationItem sii in sic.Items) {
					Grid grid = CreateGridFromDictionary_DiskDrive(sii.Items);
					grid.Margin = new Thickness(5, 10, 5, 5);
					spItems.Children.Add(grid);
				}
			}
		}
		/// <summary>
		/// Returns only the skeleton of a key/value grid, with two columns and one auto row per
		/// entry; it adds no cells, so the grid displays nothing.
		/// </summary>
		private Grid CreateGridFromDictionary_DiskDrive(Dictionary<string, string> keyValueSet) {

			Grid grid = new Grid();
			grid.ShowGridLines = false;
			grid.SnapsToDevicePixels = true;

			grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });
			grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
			for (int i = 0; i < keyValueSet.Count; i++) {
				grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
			}
			return grid;
		}
	}
}

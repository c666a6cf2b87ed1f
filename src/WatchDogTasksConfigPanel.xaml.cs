/*
 * Edits the watchdog task manager settings. InitializeControls loads the enabled flag, copies the
 * stored tasks into a local AppTaskCollection and binds it to the data grid; UpdateSettings writes
 * both back. Adding, removing or changing any task raises the modify-settings event, which
 * InitializeControls holds back while it reloads. The enabled checkbox gates the grid and the add
 * and delete links. Each days-of-week cell is a CheckComboBox whose check items are built from the
 * task's flag value and written back to it.
 */
namespace LorroTra
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Documents;
	using System.Windows.Threading;
    using Xceed.Wpf.Toolkit;
    using Xceed.Wpf.Toolkit.Primitives;
    using System.Collections.Specialized;
    using System.Xml.Serialization;

	public partial class WatchDogTasksConfigPanel : ConfigPanel
	{
		/// <summary>
		/// Created once and reused, so each reload clears and refills this same collection.
		/// </summary>
		private AppTaskCollection tasks = new AppTaskCollection();

		public WatchDogTasksConfigPanel()
		{
            InitializeComponent();
		}

		public override void InitializeStrings()
		{
			base.InitializeStrings();

			tbTitle.Text = App.ConfigText("PG3MIyfBHbc4YosU6");

			chbTaskManagerEnabled.Content = App.ConfigText("PG3MIyfBHbcJesliJ");

			tbTaskList.Text = App.ConfigText("PG3MIyfBHbcoU4XH5");

			lnkAdd.Text = App.ConfigText("Ao3WYXeA96c");

			lnkDel.Text = App.ConfigText("U35jnhjAOzc");

			colEnabled.Header = App.ConfigText("PG3MIyfBHbcqY7o0");

			colAction.Header = App.ConfigText("PG3MIyfBHbcNTdZ");

			colActionParams.Header = App.ConfigText("wXTPfYUcw3dosbrR7");

			colDaysOfWeek.Header = App.ConfigText("PG3MIyfBHbc6i8rU");

			colTime.Header = App.ConfigText("Xc0uPBVrrXybJ5jt9");

			colInterval.Header = App.ConfigText("f19UN46Qgd7lMBIf0");
		}

		public override void InitializeControls()
		{
			base.InitializeControls();

			// Stays off until the collection is refilled and its handlers are attached, so loading
			// does not look like a user edit.
			CanRaiseModifySettingsEvent = false;

			if (tasks != null)
			{
				// Detaching before Clear keeps the clear from raising events, and stops handlers
				// from being attached twice when this runs again.
				tasks.CollectionChanged -= tasks_CollectionChanged;
				tasks.AppTaskChangedEvent -= tasks_AppTaskChanged;
				tasks.Clear();
				dgItems.ItemsSource = null;
			}

			chbTaskManagerEnabled.IsChecked = App.Settings.WatchDog.TaskManager.Enabled;

			tasks.Read(App.Settings.WatchDog.TaskManager.Tasks);
			tasks.CollectionChanged += tasks_CollectionChanged;
			tasks.AppTaskChangedEvent += tasks_AppTaskChanged;
			dgItems.ItemsSource = tasks;

			CanRaiseModifySettingsEvent = true;

			UpdateGrid();
			UpdateLinks();
		}

		public override void UpdateSettings()
		{
			base.UpdateSettings();
			App.Settings.WatchDog.TaskManager.Enabled = chbTaskManagerEnabled.IsChecked.Value;
			// The settings get a new list holding the same task objects, so later adds or removals
			// are not stored until this runs again.
			App.Settings.WatchDog.TaskManager.Tasks = tasks.ToList();
		}

		private void chbTaskManagerEnabled_Click(object sender, RoutedEventArgs e)
		{
			RaiseModifySettingsEvent();
			
			UpdateGrid();
			UpdateLinks();
		}

		/// <summary>
		/// Asks for confirmation first, with a singular or plural message, and No as the default
		/// answer.
		/// </summary>
		private void lnkDel_LinkClicked(Object sender, RoutedEventArgs e)
		{
			if (dgItems.SelectedItems.Count == 0)
				return;

			String message = "";
			if (dgItems.SelectedItems.Count == 1)
				message = App.ConfigText("ALQdW0aDRyc");
			else
				message = App.ConfigText("BF01wMI8Yhc");
			if (System.Windows.MessageBox.Show(message, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.Yes)
				return;

			// The selection is copied first because each Remove changes SelectedItems, which would
			// break a loop over it; each Remove also raises the modify event.
			List<AppTask> selectedTasks = dgItems.SelectedItems.Cast<AppTask>().ToList();
			foreach (AppTask task in selectedTasks)
			{
				tasks.Remove(task);
			}
			dgItems.ItemsSource = null;
			dgItems.ItemsSource = tasks;
		}

		private void lnkAdd_LinkClicked(Object sender, RoutedEventArgs e)
		{
			// The source is detached and then reattached so the grid shows the new row, which is
			// then selected and scrolled into view at column index 1.
			dgItems.ItemsSource = null;
			AppTask task = new AppTask();
			tasks.Add(task);
			dgItems.ItemsSource = tasks;
			dgItems.SelectedItem = task;
			dgItems.ScrollIntoView(task, dgItems.Columns[1]);
		}

		private void dgItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			UpdateLinks();
		}

		private void tasks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			RaiseModifySettingsEvent();
		}

		private void tasks_AppTaskChanged(AppTaskCollection collection, AppTask task)
		{
			RaiseModifySettingsEvent();
		}

		/// <summary>
		/// Finds the row's task through the ValueMemberPath binding and builds seven items, Monday
		/// to Sunday, each checked when its flag bit is set; for Monday|Friday only those two are
		/// checked.
		/// </summary>
		private void cmbDaysOfWeek_Loaded(object sender, RoutedEventArgs e)
		{
			CheckComboBox comboBox = sender as CheckComboBox;
			BindingExpression binding = comboBox.GetBindingExpression(Selector.ValueMemberPathProperty);
			if (binding == null)
				return;
			AppTask task = binding.DataItem as AppTask;
			if (task == null)
				return;

			EnumCheckBoxCollection<DaysOfWeek> items = new EnumCheckBoxCollection<DaysOfWeek>();
			items.Add(new EnumCheckBoxItem<DaysOfWeek>(DaysOfWeek.Monday, (task.DaysOfWeek & DaysOfWeek.Monday) == DaysOfWeek.Monday));
			items.Add(new EnumCheckBoxItem<DaysOfWeek>(DaysOfWeek.Tuesday, (task.DaysOfWeek & DaysOfWeek.Tuesday) == DaysOfWeek.Tuesday));
			items.Add(new EnumCheckBoxItem<DaysOfWeek>(DaysOfWeek.Wednesday, (task.DaysOfWeek & DaysOfWeek.Wednesday) == DaysOfWeek.Wednesday));
			items.Add(new EnumCheckBoxItem<DaysOfWeek>(DaysOfWeek.Thursday, (task.DaysOfWeek & DaysOfWeek.Thursday) == DaysOfWeek.Thursday));
			items.Add(new EnumCheckBoxItem<DaysOfWeek>(DaysOfWeek.Friday, (task.DaysOfWeek & DaysOfWeek.Friday) == DaysOfWeek.Friday));
			items.Add(new EnumCheckBoxItem<DaysOfWeek>(DaysOfWeek.Saturday, (task.DaysOfWeek & DaysOfWeek.Saturday) == DaysOfWeek.Saturday));
			items.Add(new EnumCheckBoxItem<DaysOfWeek>(DaysOfWeek.Sunday, (task.DaysOfWeek & DaysOfWeek.Sunday) == DaysOfWeek.Sunday));
			comboBox.ItemsSource = items;
		}

		/// <summary>
		/// Rebuilds the flag from None by OR-ing in each checked day, so Tuesday and Sunday checked
		/// give Tuesday|Sunday; it relies on the item collection set in Loaded.
		/// </summary>
		private void cmbDaysOfWeek_ItemSelectionChanged(object sender, Xceed.Wpf.Toolkit.Primitives.ItemSelectionChangedEventArgs e)
		{
			CheckComboBox comboBox = sender as CheckComboBox;
			BindingExpression binding = comboBox.GetBindingExpression(Selector.ValueMemberPathProperty);
			if (binding == null)
				return;
			AppTask task = binding.DataItem as AppTask;
			if (task == null)
				return;

			task.DaysOfWeek = DaysOfWeek.None;
			EnumCheckBoxCollection<DaysOfWeek> items = comboBox.ItemsSource as EnumCheckBoxCollection<DaysOfWeek>;
			if (items.GetEnumChecked(DaysOfWeek.Monday)) task.DaysOfWeek |= DaysOfWeek.Monday;
			if (items.GetEnumChecked(DaysOfWeek.Friday)) task.DaysOfWeek |= DaysOfWeek.Friday;
			if (items.GetEnumChecked(DaysOfWeek.Saturday)) task.DaysOfWeek |= DaysOfWeek.Saturday;
			if (items.GetEnumChecked(DaysOfWeek.Sunday)) task.DaysOfWeek |= DaysOfWeek.Sunday;
			if (items.GetEnumChecked(DaysOfWeek.Thursday)) task.DaysOfWeek |= DaysOfWeek.Thursday;
			if (items.GetEnumChecked(DaysOfWeek.Tuesday)) task.DaysOfWeek |= DaysOfWeek.Tuesday;
			if (items.GetEnumChecked(DaysOfWeek.Wednesday)) task.DaysOfWeek |= DaysOfWeek.Wednesday;
		}

		/// <summary>
		/// Collapsing the column, forcing layout, then restoring star width makes the days column
		/// measure itself again after the bound data changes.
		/// </summary>
		private void dgItems_TargetUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
		{
			colDaysOfWeek.Width = 0.0;
			dgItems.UpdateLayout();
			colDaysOfWeek.Width = new DataGridLength(1.0, DataGridLengthUnitType.Star);
		}

		/// <summary>
		/// The button's Tag holds the row's task, and only SendNotifyMail has a parameter dialog;
		/// the modify event is raised only when that dialog returns true.
		/// </summary>
		private void btnActionParams_Click(object sender, RoutedEventArgs e)
		{
			AppTask task = (sender as Button).Tag as AppTask;
			if (task == null)
				return;
			switch (task.Action)
			{
				case AppTaskActionType.SendNotifyMail:
					{
						AppTaskSendNotifyMailParamsDialog dialog = new AppTaskSendNotifyMailParamsDialog(task.SendNotifyMailParams, App.MainWindow);
						Boolean? result = dialog.ShowDialog();
						if (result == true)
						{
							RaiseModifySettingsEvent();
						}
					}
					break;
			}
		}

		/// <summary>
		/// Delete needs the task manager enabled and at least one selected row, while Add needs
		/// only the enabled flag.
		/// </summary>
		private void UpdateLinks()
		{
			lnkDel.IsEnabled = chbTaskManagerEnabled.IsChecked.Value && dgItems.SelectedItems.Count > 0;
			lnkAdd.IsEnabled = chbTaskManagerEnabled.IsChecked.Value;
		}

		/// <summary>
		/// Unchecking the task manager disables the whole grid, so tasks cannot be edited.
		/// </summary>
		private void UpdateGrid()
		{
			dgItems.IsEnabled = chbTaskManagerEnabled.IsChecked.Value;
		}
	}
}

/*
 * Edits the list of user interface modules and the choice of default module inside the
 * configuration window. InitializeControls loads a working list from App.Settings, drops modules
 * whose type Module.CanUseModule rejects, and takes a copy of the default module. The grid and the
 * combo box are bound to that list, and the add, copy, edit and delete handlers change it and call
 * RaiseModifySettingsEvent. UpdateSettings writes the list and the default back. The loaded flag
 * and UpdateDefaultModuleComboBox keep the stored default ID pointing at a module in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
namespace LorroTra
{
	using System.ComponentModel;

	using LorroTra;
	using LorroTra.X;

	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;

	/// <summary>
	/// UserInterfaceConfigPanel.xaml에 대한 상호 작용 논리
	/// </summary>
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public partial class UserInterfaceConfigPanel : ConfigPanel
	{
		public ModuleSettingsCollection Modules
		{
			get
			{
				if (modules == null) modules = new ModuleSettingsCollection();
				return modules;
			}
			set { modules = value; }
		}

		ModuleDefinition defaultModule = new ModuleDefinition();
		/// <summary>
		/// While false, cbDefaultModule_SelectionChanged ignores selection events.
		/// </summary>
		bool loaded = true;

		ModuleSettingsCollection modules = null;

		public UserInterfaceConfigPanel()
		{
			InitializeComponent();
		}

		static UserInterfaceConfigPanel()
		{
			LicenseManager.Validate(typeof(UserInterfaceConfigPanel));
		}

		public override void InitializeStrings()
		{
			base.InitializeStrings();

			tbTitle.Text = App.ConfigText("UserInterfaceConfigPanel.Title");

			dgcName.Header = App.ConfigText("UserInterfaceConfigPanel.NameColumnHeader");
			dgcType.Header = App.ConfigText("UserInterfaceConfigPanel.TypeColumnHeader");

			tbModules.Text = App.ConfigText("UserInterfaceConfigPanel.Modules");
			llAddModule.Text = App.ConfigText("UserInterfaceConfigPanel.AddModule");

			tbDefaultModule.Text = App.ConfigText("UserInterfaceConfigPanel.DefaultModule");

			dgItems.ItemsSource = null;
			dgItems.ItemsSource = Modules;
		}

		public override void InitializeControls()
		{
			base.InitializeControls();

			// It is turned off for the reload and turned back on at the end, so the rebuild and
			// the default selection below run with it off.
			CanRaiseModifySettingsEvent = false;

			dgItems.ItemsSource = null;
			// Detaching from the old collection before replacing it stops that collection's
			// changes from reaching this panel.
			if (modules != null) modules.ModuleSettingsCollectionChangedEvent -= Modules_ModuleSettingsCollectionChangedEvent;
			modules = new ModuleSettingsCollection();
			Modules.Read(App.Settings.Modules);

			for (int i = 0; i < Modules.Count; i++)
			{
				ModuleSettings module = Modules[i];
				if (!Module.CanUseModule(module.Type))
				{
					Modules.Remove(module);
					// Stepping back after a removal keeps the next item from being skipped:
					// removing index 2 moves index 3 to 2, which is then checked next.
					i--;
				}
			}

			Modules.ModuleSettingsCollectionChangedEvent += Modules_ModuleSettingsCollectionChangedEvent;

			dgItems.ItemsSource = Modules;

			// The copy is taken with Json.Clone and written back only in UpdateSettings, so edits
			// stay on the panel until that runs.
			defaultModule = Json.Clone(App.Settings.DefaultModule);

			UpdateDefaultModuleComboBox();

			CanRaiseModifySettingsEvent = true;
		}

		public override void UpdateSettings()
		{
			base.UpdateSettings();

			App.Settings.Modules = Modules.ToList();
			App.Settings.DefaultModule = Json.Clone(defaultModule);
		}

		void UpdateDefaultModuleComboBox()
		{
			// Rebinding clears the selection, which would run the handler and null the stored ID;
			// clearing loaded blocks that. Selections made below, after loaded is back on, do run
			// the handler and update the type and ID.
			loaded = false;

			cbDefaultModule.ItemsSource = null;
			cbDefaultModule.ItemsSource = Modules;

			loaded = true;

			// With no modules there is no default. With no stored ID, or with one not found in the
			// list, the first module becomes the default.
			if (cbDefaultModule.Items.Count == 0)
			{
				defaultModule.ModuleID = null;
			}
			else
			{
				if (String.IsEmpty(defaultModule.ModuleID))
				{
					cbDefaultModule.SelectedIndex = 0;
					defaultModule.ModuleID = (cbDefaultModule.Items[0] as ModuleSettings).ID;
				}
				else
				{
					bool found = false;
					foreach (ModuleSettings module in Modules)
					{
						if (module.ID == defaultModule.ModuleID)
						{
							found = true;

							cbDefaultModule.SelectedItem = module;
							break;
						}
					}

					if (!found)
					{
						cbDefaultModule.SelectedIndex = 0;
						defaultModule.ModuleID = (cbDefaultModule.Items[0] as ModuleSettings).ID;
					}
				}
			}
		}

		void EditSelectedModule()
		{
			if (dgItems.SelectedItem == null) return;

			ModuleSettings module = dgItems.SelectedItem as ModuleSettings;
			if (module == null) return;

			if (ConfigWindow.Instance != null)
			{
				// Unsaved changes must be saved before the editor opens; answering No cancels the
				// edit.
				if (ConfigWindow.Instance.IsModify)
				{
					MessageBoxResult mResult = MessageBox.Show(App.ConfigText("ConfigWindow.IsModify.Body"), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
					if (mResult == MessageBoxResult.Yes)
						ConfigWindow.Instance.SaveDocument(SaveType.Save);
					else
						return;
				}
			}

			// A null result leaves the list unchanged.
			ModuleSettings newModule = ModuleEditorDialog.Execute(module, ConfigWindow.Instance);
			if (newModule != null)
			{
				// The ID is captured before the swap so the default selection can be restored by
				// ID afterwards, because the edited module comes back as a different object.
				string oldDefaultModuleID = GetDefaultModuleID();

				// Inserting at the old index keeps the module in its place in the list.
				int index = Modules.IndexOf(module);
				Modules.Remove(module);
				Modules.Insert(index, newModule);

				dgItems.SelectedItem = newModule;

				if (String.IsEmpty(oldDefaultModuleID))
				{
					cbDefaultModule.SelectedIndex = -1;
				}
				else
				{
					foreach (ModuleSettings module1 in Modules)
					{
						if (module1.ID == oldDefaultModuleID)
						{
							cbDefaultModule.SelectedItem = module1;
							break;
						}
					}
				}

				RaiseModifySettingsEvent();
			}
		}

		public string GetDefaultModuleID()
		{
			// Reads the ID from the combo box, not from defaultModule. It returns null when
			// nothing is selected or the item is not a ModuleSettings.
			if (cbDefaultModule.SelectedIndex == -1)
			{
				return null;
			}
			else
			{
				ModuleSettings Module = cbDefaultModule.SelectedItem as ModuleSettings;
				if (Module != null)
				{
					return Module.ID;
				}
				else
				{
					return null;
				}
			}
		}

		private void UpdateCbModulesEditButtonVisible()
		{
			cbDefaultModule.EditButtonVisible = false;

			if (cbDefaultModule.SelectedIndex == -1) return;

			if (cbDefaultModule.SelectedValue != null && cbDefaultModule.SelectedValue is ModuleSettings)
			{
				ModuleSettings module = cbDefaultModule.SelectedValue as ModuleSettings;
				// The edit button is shown only for a selected module whose type is not URLButton,
				// Menu or GridMenu.
				if (module.Type != ModuleType.URLButton && module.Type != ModuleType.Menu && module.Type != ModuleType.GridMenu)
					cbDefaultModule.EditButtonVisible = true;
			}
		}

		void Modules_ModuleSettingsCollectionChangedEvent(ModuleSettingsCollection collection, ModuleSettings module)
		{
			RaiseModifySettingsEvent();
		}

		private void llAddModule_LinkClicked(object sender, RoutedEventArgs e)
		{
			ModuleType type = ModuleType.None;
			string title = "";

			if (AddModuleDialog.Execute(ConfigWindow.Instance, ref type, ref title))
			{
				if (type != ModuleType.None)
				{
					string id = Guid.NewGuid().ToString();
					ModuleSettings module = new ModuleSettings { ID = id, Name = title, Type = type };

					Modules.Add(module);

					// Rebinding ItemsSource makes the grid show the added row.
					dgItems.ItemsSource = null;
					dgItems.ItemsSource = Modules;

					RaiseModifySettingsEvent();
				}
			}
		}

		private void btnEdit_Click(object sender, RoutedEventArgs e)
		{
			EditSelectedModule();
		}

		private void btnDelete_Click(object sender, RoutedEventArgs e)
		{
			if (dgItems.SelectedItem == null) return;

			ModuleSettings module = dgItems.SelectedItem as ModuleSettings;
			if (module == null) return;

			if (MessageBox.Show(App.ConfigText("UserInterfaceConfigPanel.DeleteModuleConfirm"), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes) return;

			dgItems.ItemsSource = null;
			Modules.Remove(module);
			dgItems.ItemsSource = Modules;

			// Runs after the removal so that, if the deleted module was the default, the first
			// remaining module, or none, is chosen.
			UpdateDefaultModuleComboBox();
			RaiseModifySettingsEvent();
		}

		private void cbDefaultModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (!loaded) return;

			UpdateCbModulesEditButtonVisible();

			if (cbDefaultModule.SelectedIndex == -1)
			{
				// With nothing selected, only the ID is cleared and the stored type is kept.
				defaultModule.ModuleID = null;
			}
			else
			{
				ModuleSettings module = cbDefaultModule.SelectedItem as ModuleSettings;
				if (module != null)
				{
					defaultModule.Type = module.Type;
					defaultModule.ModuleID = module.ID;
				}
				else
				{
					defaultModule.Type = ModuleType.None;
					defaultModule.ModuleID = null;
				}
			}

			RaiseModifySettingsEvent();
		}

		private void cbModules_EditButtonClicked(object sender, RoutedEventArgs e)
		{
			if (defaultModule == null) return;

			ModuleDefinition newModule = ModuleDefinitionDialog.Execute(defaultModule, ConfigWindow.Instance, defaultModule.ModuleID);

			if (newModule != null)
			{
				// The dialog result replaces the working default; a null result means the dialog
				// was cancelled and nothing changes.
				defaultModule = Json.Clone(newModule);

				RaiseModifySettingsEvent();
			}
		}

		private void btnCopy_Click(object sender, RoutedEventArgs e)
		{
			if (dgItems.SelectedItem == null) return;

			ModuleSettings module = dgItems.SelectedItem as ModuleSettings;
			if (module == null) return;

			ModuleSettings newModule = Json.Clone(module);
			// A fresh GUID keeps module IDs unique, so default lookups by ID never confuse the
			// copy with the original.
			newModule.ID = Guid.NewGuid().ToString();
			newModule.Name += App.ConfigText("UserInterfaceConfigPanel.CopyModuleSuffix");

			Modules.Add(newModule);

			dgItems.ItemsSource = null;
			dgItems.ItemsSource = Modules;
			dgItems.SelectedItem = newModule;

			RaiseModifySettingsEvent();
		}
	}
}

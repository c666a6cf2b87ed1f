/*
 * Edits one ModuleListItem: its title and subtitle texts, its action type and, depending on that
 * action, either a target module or run-app parameters. The public constructor stores the item
 * through Json.Clone and sets the owner. Window_Loaded then fills the controls from ListItem and
 * loads the module list, and the selection handlers write choices straight back into ListItem. On
 * OK, UpdateListItem copies the remaining control values into ListItem, so the caller reads the
 * result from ListItem after a true dialog result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace LorroTra
{
	public partial class ModuleListItemDialog : Window
	{
		/// <summary>
		/// ID of a module that is left out of the module choices and passed on to
		/// ModuleDefinitionDialog; may be null.
		/// </summary>
		private string m_ModuleID = null;

		/// <summary>
		/// Reference.
		/// </summary>
		private ModuleListItem m_Item = null;

		/// <summary>
		/// Reference.
		/// </summary>
		public ModuleListItem ListItem
		{
			get { return m_Item; }
			set { m_Item = value; }
		}

		/// <summary>
		/// Reference.
		/// </summary>
		private ModuleSettingsCollection m_Modules = null;

		/// <summary>
		/// Reference.
		/// </summary>
		public ModuleSettingsCollection Modules
		{
			get
			{
				// Created on first read, so the getter never returns null.
				if (m_Modules == null)
					m_Modules = new ModuleSettingsCollection();
				return m_Modules;
			}
			set { m_Modules = value; }
		}

		#region Constructors

		private ModuleListItemDialog()
		{
			this.m_ModuleID = null;

			this.m_Item = null;
			this.m_Modules = null;

			InitializeComponent();

			// Both action-specific panels start hidden; cbAction_SelectionChanged shows the one
			// that matches the chosen action.
			this.tbModule.Visibility = Visibility.Collapsed;
			this.cbModules.Visibility = Visibility.Collapsed;

			this.tbRunApp.Visibility = Visibility.Collapsed;
			this.runAppCtrl.Visibility = Visibility.Collapsed;
		}

		public ModuleListItemDialog(ModuleListItem item, Window owner, string moduleID) : this()
		{
			this.m_ModuleID = moduleID;

			if (item != null)
			{
				ListItem = LorroTra.X.Json.Clone<ModuleListItem>(item);
				// The run-app control is initialized only when an item is passed.
				this.runAppCtrl.InitializeControl(ListItem.RunAppParams, false);
			}

			Owner = owner;

			InitializeStrings();

			// Runs before Window_Loaded assigns the module list to cbModules.
			UpdateGetModulePanel();
		}

		#endregion

		public void InitializeStrings()
		{
			Title = string.Format(App.ConfigText("LSM_32"), App.Title);

			this.btnCancel.Content = App.ConfigText("WEC_44");
			this.btnOK.Content = App.ConfigText("WCL_MSG_7");

			this.tbTitle.Text = App.ConfigText("RIC_3");
			this.tbSubTitle.Text = App.ConfigText("RIC_4");
			this.tbAction.Text = App.ConfigText("RIC_5");
			this.runAppCtrl.InitializeStrings();

			this.tbModule.Text = App.ConfigText("RIC_6");
			this.tbRunApp.Text = App.ConfigText("RIC_7");
		}

		public void UpdateListItem(ModuleListItem item)
		{
			if (item != null)
			{
				item.TitleDictionary = LorroTra.X.Json.Clone<TextDictionary>(this.btxtTitle.TextDictionary);
				item.SubTitleDictionary = LorroTra.X.Json.Clone<TextDictionary>(this.btxtSubTitle.TextDictionary);
				item.ActionType = cbAction.SelectedEnumValue;

				// The module definition is taken from ListItem rather than item, because the
				// module combo and the edit dialog write it there.
				item.ModuleDefinition = LorroTra.X.Json.Clone<ModuleDefinition>(this.ListItem.ModuleDefinition);
				runAppCtrl.UpdateParams(item.RunAppParams);
			}
		}

		private void UpdateGetModulePanel()
		{
			cbModules.EditButtonVisible = false;
			// The edit button stays hidden when nothing is selected or the module type is None,
			// Menu or GridMenu.
			if (cbModules.SelectedIndex == -1) return;
			if (cbModules.SelectedValue != null && cbModules.SelectedValue is ModuleSettings)
			{
				ModuleSettings moduleSettings = cbModules.SelectedValue as ModuleSettings;

				if (moduleSettings.Type != ModuleType.None && moduleSettings.Type != ModuleType.Menu && moduleSettings.Type != ModuleType.GridMenu)
					cbModules.EditButtonVisible = true;
			}
		}

		/// <summary>
		/// Сохранение изменений модуля.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			// A dialog opened without an item still yields a new ListItem on OK.
			if (ListItem == null) ListItem = new ModuleListItem();
			UpdateListItem(ListItem);
			DialogResult = true; // есть свойства в этом модуле, которые могут устанавливаться вызывающим окном, после закрытия диалога. Нужно обнаруживать закрытие диалога по OK
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			if (ListItem != null)
			{
				this.btxtTitle.TextDictionary = LorroTra.X.Json.Clone<TextDictionary>(ListItem.TitleDictionary);
				this.btxtSubTitle.TextDictionary = LorroTra.X.Json.Clone<TextDictionary>(ListItem.SubTitleDictionary);
				cbAction.SelectedEnumValue = this.ListItem.ActionType;
			}

			Modules.Read(App.Settings.Modules);

			// Removes the first module whose ID matches m_ModuleID from the choices; nothing is
			// removed when IsEmpty reports the ID empty.
			if (!LorroTra.X.String.IsEmpty(m_ModuleID))
			{
				for (int m = 0; m < Modules.Count; m++)
				{
					if (Modules[m].ID == m_ModuleID)
					{
						Modules.RemoveAt(m);
						break;
					}
				}
			}

			this.cbModules.ItemsSource = Modules;

			// Reselects the module the item already points to; if that ID is not in Modules,
			// nothing is selected.
			if (ListItem != null && !LorroTra.X.String.IsEmpty(ListItem.ModuleDefinition.ModuleID))
			{
				foreach (ModuleSettings m in this.Modules)
				{
					if (m.ID == ListItem.ModuleDefinition.ModuleID)
					{
						this.cbModules.SelectedItem = m;
						break;
					}
				}
			}
		}

		private void cbModules_EditButtonClicked(object sender, RoutedEventArgs e)
		{
			// Without an item there is no definition to edit; a null result from the dialog leaves
			// the definition unchanged.
			if (this.ListItem == null) return;

			ModuleDefinition newDef = ModuleDefinitionDialog.Execute(ListItem.ModuleDefinition, this, m_ModuleID);
			if (newDef != null)
			{
				ListItem.ModuleDefinition = LorroTra.X.Json.Clone<ModuleDefinition>(newDef);
			}
		}

		private void cbModules_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			UpdateGetModulePanel();

			if (ListItem == null) ListItem = new ModuleListItem();

			// Clearing the selection resets the target to no module, with type None.
			if (cbModules.SelectedItem == null)
			{
				ListItem.ModuleDefinition.ModuleID = null;
				ListItem.ModuleDefinition.Type = ModuleType.None;
			}
			else
			{
				ListItem.ModuleDefinition.ModuleID = (cbModules.SelectedItem as ModuleSettings).ID;
				ListItem.ModuleDefinition.Type = (cbModules.SelectedItem as ModuleSettings).Type;
			}
		}

		private void cbAction_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.tbModule.Visibility = Visibility.Collapsed;
			this.cbModules.Visibility = Visibility.Collapsed;
			this.tbRunApp.Visibility = Visibility.Collapsed;
			this.runAppCtrl.Visibility = Visibility.Collapsed;

			// With no action chosen all four controls stay hidden and the item's action becomes
			// None.
			if (cbAction.SelectedIndex == -1)
			{
				if (ListItem != null)
					ListItem.ActionType = ModuleListActionType.None;
				return;
			}

			ModuleListActionType cat = cbAction.SelectedEnumValue;
			if (cat == ModuleListActionType.GoModule)
			{
				this.tbModule.Visibility = Visibility.Visible;
				this.cbModules.Visibility = Visibility.Visible;
			}
			else if (cat == ModuleListActionType.RunApp)
			{
				this.tbRunApp.Visibility = Visibility.Visible;
				this.runAppCtrl.Visibility = Visibility.Visible;
			}

			// Action types other than GoModule and RunApp leave both panels hidden but are still
			// stored on the item.
			if (ListItem != null)
				ListItem.ActionType = cat;
		}
	}
}

/*
 * Shows a titled list of entries from the module definition and turns a picked entry into an
 * application action. In design mode, clicks select controls for the designer instead of acting.
 * CreateModule hides the exit, language and contrast buttons that the running app cannot offer.
 * InitModule and UpdateLanguage both refill the title and list through ShowList, and the button
 * and mouse handlers branch on Mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using LorroTra.X;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
	public partial class ListModule : Module
	{
		public override ToolButtonCtrl MuteButton { get { return btnMute; } }

		static ListModule()
		{
			LicenseManager.Validate(typeof(ListModule));
		}

		public ListModule()
		{
			UnlockLibLic.InitLicense();
			InitializeComponent();
		}

		public ListModule(ModuleMode mode)
			: this()
		{
			UnlockLibLic.InitLicense();
			Mode = mode;
		}

		public override void UpdateLanguage()
		{
			base.UpdateLanguage();
			ShowList();
		}

		public override bool CreateModule(ModuleDefinition moduleDefinition, ModuleSettings moduleSettings, bool canGoBack)
		{
			if (!base.CreateModule(moduleDefinition, moduleSettings, canGoBack))
				return false;

			// Outside design mode the exit button is hidden when there is nowhere to go back to;
			// in design mode it stays visible so it can still be selected and edited.
			if (Mode != ModuleMode.Design && !CanGoBack)
				btnExit.Visibility = Visibility.Collapsed;

			if (Mode != ModuleMode.Design)
			{
				if (!App.Settings.Languages.CanShowLanguageButton)
				{
					btnLanguage.Visibility = Visibility.Collapsed;
				}

				if (!App.Skins.CanUseContrastSkin)
				{
					btnEye.Visibility = Visibility.Collapsed;
				}
			}

			return true;
		}

		public override void InitModule()
		{
			base.InitModule();

			//nastavenie jednotlivych prvkov...

			ShowList();
		}

		public override void DestroyModule()
		{
			base.DestroyModule();
		}

		public override void DesignerSelectUserControl(IControl control)
		{
			base.DesignerSelectUserControl(control);
			this._SelectedControl = control;
		}

		void button_Click(object sender, RoutedEventArgs e)
		{
			if (Mode == ModuleMode.Design)
			{
				if (sender is IControl)
				{
					// A second click on the control that is already selected is reported with
					// true. A click on another control first makes it the selection and is then
					// reported with false.
					if (sender == _SelectedControl)
					{
						RaiseDesignModeControlClick(sender as Control, true);
					}
					else
					{
						_SelectedControl = sender as IControl;
						RaiseDesignModeControlClick(sender as Control, false);
					}
				}
			}
			else
			{
				if (sender == btnConfig)
				{
					ExecuteConfig();
				}
				else if (sender == btnExit)
				{
					ExecuteExit();
				}
				else if (sender == btnLanguage)
				{
					ExecuteLanguage();
				}
				else if (sender == btnEye)
				{
					SetContrastOrNoContrastSkin();
				}
				else if (sender is MenuButtonCtrl)
				{
					RaiseAppAction((sender as MenuButtonCtrl).UserSettings.Action);
				}
			}
		}

		/// <summary>
		/// Handles the preview (tunnelling) press, so the designer sees it before the element
		/// handles it; in design mode every such press selects the element.
		/// </summary>
		void Element_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (Mode == ModuleMode.Design)
			{
				_SelectedControl = sender as IControl;
				RaiseDesignModeControlClick(sender as FrameworkElement, false);
			}
		}

		public void InitializeStrings()
		{
			string s = this.ModuleDefinition.List.Title.Value;
			// An empty configured title falls back to a stock application text.
			if (X.String.IsEmpty(s))
				s = App.AppText(1506);
			title.Caption = s;
		}

		public void ShowList()
		{
			InitializeStrings();
			listBox.ItemsSource = this.ModuleDefinition.List.Items;
		}

		private void listBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// No selection, or an entry that is not a ModuleListItem, raises no action.
			if (listBox.SelectedItem == null)
				return;
			var li = listBox.SelectedItem as ModuleListItem;
			if (li == null)
				return;
			var action = new AppAction();
			if (li.ActionType == ModuleListActionType.GoModule)
			{
				action.Type = AppActionType.GoModule;
				action.ModuleDefinition = X.Json.Clone<ModuleDefinition>(li.ModuleDefinition);
			}
			else if (li.ActionType == ModuleListActionType.RunApp)
			{
				action.Type = AppActionType.RunApp;
				action.RunAppParams = X.Json.Clone<RunAppParams>(li.RunAppParams);
			}
			else
				return;
			this.RaiseAppAction(action);
		}
	}
}

/*
 * A modal WPF window that edits a control's user settings: its captions and visibility, and for
 * menu buttons also an image, location, size and an action. Execute builds the window through the
 * parameterized constructor, which fills the UI from the settings and edits a JSON clone of the
 * action instead of the original. Window_Loaded then fills the module and language lists and
 * selects the items that match the saved action. cbAppActionType_SelectionChanged shows only the
 * fields for the chosen action type, and cbModules_SelectionChanged keeps the cloned module
 * definition in step with the list. Settings are written back only in btnOK_Click, which clones
 * the action again and calls UpdateSettings, so Cancel leaves the control as it was.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
using System.Windows.Markup;

namespace LorroTra
{
  /// <summary>
  /// Interaction logic for UserControlSettingsWindow.xaml
  /// </summary>
  public partial class UserControlSettingsWindow : Window, IComponentConnector
  {
    #region  Private

    /// <summary>
    /// The control whose settings are edited. It is set only when the parameterized constructor
    /// receives a non-null control.
    /// </summary>
    private IControl m_Control = null;

    /// <summary>
    /// Working copy of the control's action, cloned from the settings. It stays null when there is
    /// no control or no UserSettings, which is why the handlers check it before writing the type,
    /// module or language.
    /// </summary>
    private AppAction m_AppAction = null;

    /// <summary>
    /// Passed on to ModuleDefinitionDialog.Execute when the module edit button is used.
    /// </summary>
    private string m_ModuleID = null;

    #endregion

    #region  Constructors

    // ****************************************
    // Constructors
    // ****************************************

    public UserControlSettingsWindow()
    {
      // Must run first, because every named element used below is created by it.
      InitializeComponent();

      // Every action-specific row starts hidden. cbAppActionType_SelectionChanged later reveals
      // the group for the selected type, and Window_Loaded shows the action row itself only for
      // menu buttons.
      tbAction.Visibility = Visibility.Collapsed;
      cbAppActionType.Visibility = Visibility.Collapsed;
      tbModule.Visibility = Visibility.Collapsed;
      cbModules.Visibility = Visibility.Collapsed;
      tbRunApp.Visibility = Visibility.Collapsed;
      runAppCtrl.Visibility = Visibility.Collapsed;
      tbLanguage.Visibility = Visibility.Collapsed;
      cbLanguages.Visibility = Visibility.Collapsed;
      tbLanguageButton.Visibility = Visibility.Collapsed;
      spLanguageButtonState.Visibility = Visibility.Collapsed;
      tbSoundFilePath.Visibility = Visibility.Collapsed;
      txtSoundFilePath.Visibility = Visibility.Collapsed;
      tbTitle.Visibility = Visibility.Collapsed;
      txtTitle.Visibility = Visibility.Collapsed;
      tbAudioVolume.Visibility = Visibility.Collapsed;
      spAudioVolume.Visibility = Visibility.Collapsed;
      chbNotShowPlayerWindow.Visibility = Visibility.Collapsed;
      tbSendMailMessageAddress.Visibility = Visibility.Collapsed;
      tbSendMailMessageBody.Visibility = Visibility.Collapsed;
      tbSendMailMessageSubject.Visibility = Visibility.Collapsed;
      chbSendMailMessageShowInfo.Visibility = Visibility.Collapsed;
      txtSendMailMessageAddress.Visibility = Visibility.Collapsed;
      txtSendMailMessageBody.Visibility = Visibility.Collapsed;
      txtSendMailMessageSubject.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Chains to the parameterless constructor, so all action fields start collapsed before the
    /// settings are applied. The owner is set even when the control is null.
    /// </summary>
    public UserControlSettingsWindow(Window owner, IControl control, string moduleID)
      : this()
    {
      // Set owner

      Owner = owner;

      // With no control, the window opens with default values and the fields stay null.
      if (control == null)
        return;

      // *****

      m_Control = control;

      // Sets how many caption editors are shown. When DesignerEditCaptions is false this is 0 and
      // both caption rows are hidden; with CaptionsCount 1 only the first caption row stays
      // visible.
      Int32 displayedCaptionsCount = m_Control.DesignerEditCaptions ? m_Control.CaptionsCount : 0;

      m_ModuleID = moduleID;

      // Initialize UI with settings

      if (m_Control.UserSettings != null)
      {
        // The window edits a clone, so changes made before Cancel never reach the control's
        // action; btnOK_Click clones it back.
        m_AppAction = X.Json.Clone<AppAction>(m_Control.UserSettings.Action);

        runAppCtrl.InitializeControl(m_AppAction.RunAppParams, false);

        cbVisibility.SelectedEnumValue = m_Control.UserSettings.Visibility;

        // Initialize UI

        txtSoundFilePath.TextDictionary = new TextDictionary(m_AppAction.FilePath);
        txtTitle.TextDictionary = new TextDictionary(m_AppAction.Title);

        // The action stores volume as a fraction and the editor shows a percentage, so 0.75
        // appears as 75.
        numAudioVolume.Value = (Int32)Math.Round(m_AppAction.AudioVolume * 100);
        chbNotShowPlayerWindow.IsChecked = m_AppAction.NotShowPlayerWindow;

        txtSendMailMessageSubject.TextDictionary = new TextDictionary(m_AppAction.SendMailMessage.Subject);
        txtSendMailMessageBody.TextDictionary = new TextDictionary(m_AppAction.SendMailMessage.Message);
        txtSendMailMessageAddress.TextDictionary = new TextDictionary(m_AppAction.SendMailMessage.Address);
        chbSendMailMessageShowInfo.IsChecked = m_AppAction.SendMailMessage.ShowInfo;

        // Initialize UI

        if (displayedCaptionsCount > 0)
        {
          // The editor's check state marks whether the caption is used. It is checked only for a
          // non-null, non-empty dictionary, and btnOK_Click saves an empty dictionary when it is
          // unchecked.
          txtFirstCaption.TextDictionary = new TextDictionary(m_Control.UserSettings.CaptionDictionary);

          txtFirstCaption.IsChecked = (m_Control.UserSettings.CaptionDictionary != null) &&
            !m_Control.UserSettings.CaptionDictionary.IsEmpty;
        }
        else
        {
          tbFirstCaption.Visibility = Visibility.Collapsed;
          txtFirstCaption.Visibility = Visibility.Collapsed;
        }

        if (displayedCaptionsCount > 1)
        {
          txtSecondCaption.TextDictionary = new TextDictionary(m_Control.UserSettings.SubCaptionDictionary);

          txtSecondCaption.IsChecked = (m_Control.UserSettings.SubCaptionDictionary != null) &&
            !m_Control.UserSettings.SubCaptionDictionary.IsEmpty;
        }
        else
        {
          tbSecondCaption.Visibility = Visibility.Collapsed;
          txtSecondCaption.Visibility = Visibility.Collapsed;
        }

        // The image row applies only to menu buttons.
        tbImage.Visibility = (m_Control is MenuButtonCtrl) ? Visibility.Visible : Visibility.Collapsed;
        txtImage.Visibility = (m_Control is MenuButtonCtrl) ? Visibility.Visible : Visibility.Collapsed;
      }


      if (control is MenuButtonCtrl)
      {
        cbAppActionType.SelectedEnumValue = m_AppAction.Type;

        // Visibility

        if (((control as FrameworkElement).Parent is CanvasCtrl)
            && m_Control.OwnerElement.Visibility == Visibility.Visible)
        {
          // Location can be edited only when the button sits directly on a CanvasCtrl and its
          // owner element is visible.
          pcLocation.Value = m_Control.UserSettings.Location;

          tbLocation.Visibility = Visibility.Visible;
          pcLocation.Visibility = Visibility.Visible;
        }
        else
        {
          tbLocation.Visibility = Visibility.Collapsed;
          pcLocation.Visibility = Visibility.Collapsed;
        }

        // Size is editable only while the owner element is visible. btnOK_Click writes location
        // and size back under this same visibility test.
        if (m_Control.OwnerElement.Visibility == Visibility.Visible)
        {
          scSize.Value = m_Control.UserSettings.MenuButton.Size;

          tbSize.Visibility = Visibility.Visible;
          scSize.Visibility = Visibility.Visible;
        }
        else
        {
          tbSize.Visibility = Visibility.Collapsed;
          scSize.Visibility = Visibility.Collapsed;
        }
      }
      else
      {
        tbLocation.Visibility = Visibility.Collapsed;
        pcLocation.Visibility = Visibility.Collapsed;
        tbSize.Visibility = Visibility.Collapsed;
        scSize.Visibility = Visibility.Collapsed;
      }

      // Sets the edit button state from the current module selection, before Window_Loaded assigns
      // the module list.
      cbModules_UpdateEditButton();
    }

    #endregion


    #region  Event Handlers

    // ****************************************
    // Event Handlers
    // ****************************************


    private void Window_Loaded(Object sender, RoutedEventArgs e)
    {
      // Both keyboard toggle buttons start in the "show" state, and only when the virtual keyboard
      // is enabled.
      btnHideKeyboard.Visibility = Visibility.Collapsed;
      btnShowKeyboard.Visibility = (App.VirtualKeyboardEnabled ? Visibility.Visible : Visibility.Collapsed);

      if (App.VirtualKeyboardEnabled)
      {
        // The settings must be assigned before the control and its keys are initialized from them.
        keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;

        keyboard.InitKeyboardCtrl();
        keyboard.InitKeys();
      }

      if (m_Control != null && m_Control.UserSettings != null)
      {
        MenuButtonCtrl menuButtonCtrl = m_Control as MenuButtonCtrl;

        if (menuButtonCtrl != null)
        {
          // The action selector is shown only for menu buttons that have settings.
          tbAction.Visibility = Visibility.Visible;
          cbAppActionType.Visibility = Visibility.Visible;

          // A clone, so typing in txtImage does not change the stored image unless OK is pressed.
          txtImage.TextDictionary = X.Json.Clone<TextDictionary>(m_Control.UserSettings.Image);
        }
      }

      // Selecting an item below raises cbModules_SelectionChanged. That handler rewrites the
      // working copy's ModuleID and Type from the chosen module settings.
      cbModules.ItemsSource = App.Settings.Modules;

      // Matches modules by ID and takes the first match. If no module matches, the list stays
      // unselected.
      if (m_AppAction != null && !X.String.IsEmpty(m_AppAction.ModuleDefinition.ModuleID))
      {
        foreach (ModuleSettings moduleSettingsItem in App.Settings.Modules)
        {
          if (moduleSettingsItem.ID == m_AppAction.ModuleDefinition.ModuleID)
          {
            cbModules.SelectedItem = moduleSettingsItem;
            break;
          }
        }
      }

      cbLanguages.ItemsSource = App.Settings.Languages.AppLangList;

      // Languages are matched by Lang. If none matches, nothing is selected, and btnOK_Click then
      // stores Lang.none.
      foreach (AppLang appLangItem in App.Settings.Languages.AppLangList)
      {
        if (m_AppAction != null && appLangItem.Lang == m_AppAction.Language)
        {
          cbLanguages.SelectedItem = appLangItem;
          break;
        }
      }

      if (m_AppAction != null)
        cbLanguageButtonState.SelectedEnumValue = m_AppAction.ChangeLanguageButtonState;

      // For a GoModule action whose saved module was not found, the first module is selected so
      // the action still has a module whenever the list has any.
      if (cbAppActionType.SelectedEnumValue == AppActionType.GoModule)
      {
        if (cbModules.SelectedIndex == -1)
          if (cbModules.Items.Count > 0)
            cbModules.SelectedIndex = 0;
      }
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
      // Closes the dialog without writing anything, so Execute returns false.
      DialogResult = false;
    }

    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
      // Captions and visibility are saved for any control with settings. Action, image, location
      // and size are saved for menu buttons only.
      if (m_Control.UserSettings != null)
      {
        m_Control.UserSettings.Visibility = cbVisibility.SelectedEnumValue;

        // Each caption is copied into a new dictionary, so the settings do not share the editor's
        // instance.
        if (txtFirstCaption.IsChecked)
          m_Control.UserSettings.CaptionDictionary = new TextDictionary(txtFirstCaption.TextDictionary);
        else
          m_Control.UserSettings.CaptionDictionary = new TextDictionary();

        if (txtSecondCaption.IsChecked)
          m_Control.UserSettings.SubCaptionDictionary = new TextDictionary(txtSecondCaption.TextDictionary);
        else
          m_Control.UserSettings.SubCaptionDictionary = new TextDictionary();

        // All action fields are saved, including those of types that are not selected, so values
        // entered for another type are kept.
        if (m_Control is MenuButtonCtrl)
        {
          m_AppAction.FilePath = new TextDictionary(txtSoundFilePath.TextDictionary);
          m_AppAction.Title = new TextDictionary(txtTitle.TextDictionary);

          // Converts the percentage back to a fraction: 75 gives 0.75, and an empty value counts
          // as 100, giving 1.0.
          m_AppAction.AudioVolume = ((Double)(numAudioVolume.Value ?? 100)) / 100;
          m_AppAction.NotShowPlayerWindow = chbNotShowPlayerWindow.IsChecked ?? false;

          m_AppAction.SendMailMessage.Address = new TextDictionary(txtSendMailMessageAddress.TextDictionary);
          m_AppAction.SendMailMessage.Message = new TextDictionary(txtSendMailMessageBody.TextDictionary);
          m_AppAction.SendMailMessage.Subject = new TextDictionary(txtSendMailMessageSubject.TextDictionary);
          m_AppAction.SendMailMessage.ShowInfo = chbSendMailMessageShowInfo.IsChecked ?? false;

          // runAppCtrl writes its edited values into the working copy's RunAppParams.
          runAppCtrl.UpdateParams(m_AppAction.RunAppParams);

          // With no selection, or an item that is not an AppLang, the language falls back to
          // Lang.none.
          if (cbLanguages.SelectedItem != null && cbLanguages.SelectedItem is AppLang)
            m_AppAction.Language = (cbLanguages.SelectedItem as AppLang).Lang;
          else
            m_AppAction.Language = Lang.none;

          m_AppAction.ChangeLanguageButtonState = cbLanguageButtonState.SelectedEnumValue;

          // Cloned again so the settings do not share an object with this window's working copy.
          m_Control.UserSettings.Action = X.Json.Clone<AppAction>(m_AppAction);
          m_Control.UserSettings.Image = X.Json.Clone<TextDictionary>(txtImage.TextDictionary);

          if (m_Control.OwnerElement.Visibility == Visibility.Visible)
          {
            m_Control.UserSettings.Location = pcLocation.Value;
            m_Control.UserSettings.MenuButton.Size = scSize.Value;
          }
        }

        // Lets the control apply the changed settings.
        m_Control.UpdateSettings();
      }

      // Closes the dialog so that Execute returns true.
      DialogResult = true;
    }

    /// <summary>
    /// Resets captions, the action type and the image. Setting the type to None also runs through
    /// the type selection handler, and visibility, location and size are not touched.
    /// </summary>
    private void btnClear_Click(object sender, RoutedEventArgs e)
    {
      txtFirstCaption.Clear();
      txtSecondCaption.Clear();

      cbAppActionType.SelectedEnumValue = AppActionType.None;

      txtImage.Clear();
    }

    private void btnShowKeyboard_Click(object sender, RoutedEventArgs e)
    {
      // Guards against showing a keyboard that Window_Loaded never initialized.
      if (!App.VirtualKeyboardEnabled)
        return;

      // Keyboard button

      btnShowKeyboard.Visibility = Visibility.Collapsed;
      btnHideKeyboard.Visibility = Visibility.Visible;

      // Keyboard

      keyboard.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// Swaps the toggle buttons back and hides the keyboard.
    /// </summary>
    private void btnHideKeyboard_Click(object sender, RoutedEventArgs e)
    {
      // Keyboard button

      btnShowKeyboard.Visibility = Visibility.Visible;
      btnHideKeyboard.Visibility = Visibility.Collapsed;

      // Keyboard

      keyboard.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Tears the keyboard down only under the same condition under which Window_Loaded set it up.
    /// </summary>
    private void Window_Closed(Object sender, EventArgs e)
    {
      if (App.VirtualKeyboardEnabled && keyboard != null)
        keyboard.DestroyKeyboardCtrl();
    }

    #endregion

    #region  cbAppActionType

    // ****************************************
    // cbAppActionType
    // ****************************************

    private void cbAppActionType_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Reset visibility
      tbModule.Visibility = Visibility.Collapsed;
      // Every group is hidden first so that, after the branch below, only the group for the
      // current type is visible.
      cbModules.Visibility = Visibility.Collapsed;

      tbRunApp.Visibility = Visibility.Collapsed;
      runAppCtrl.Visibility = Visibility.Collapsed;

      tbLanguage.Visibility = Visibility.Collapsed;
      cbLanguages.Visibility = Visibility.Collapsed;

      tbLanguageButton.Visibility = Visibility.Collapsed;
      spLanguageButtonState.Visibility = Visibility.Collapsed;

      tbSoundFilePath.Visibility = Visibility.Collapsed;
      txtSoundFilePath.Visibility = Visibility.Collapsed;

      tbTitle.Visibility = Visibility.Collapsed;
      txtTitle.Visibility = Visibility.Collapsed;

      tbAudioVolume.Visibility = Visibility.Collapsed;
      spAudioVolume.Visibility = Visibility.Collapsed;

      chbNotShowPlayerWindow.Visibility = Visibility.Collapsed;

      tbSendMailMessageAddress.Visibility = Visibility.Collapsed;
      tbSendMailMessageBody.Visibility = Visibility.Collapsed;
      tbSendMailMessageSubject.Visibility = Visibility.Collapsed;
      chbSendMailMessageShowInfo.Visibility = Visibility.Collapsed;

      txtSendMailMessageAddress.Visibility = Visibility.Collapsed;
      txtSendMailMessageBody.Visibility = Visibility.Collapsed;
      txtSendMailMessageSubject.Visibility = Visibility.Collapsed;

      // With no selection, the working copy's type becomes None.
      if (cbAppActionType.SelectedIndex == -1)
      {
        if (m_AppAction != null)
          m_AppAction.Type = AppActionType.None;
      }
      else
      {
        AppActionType actionType = cbAppActionType.SelectedEnumValue;

        if (actionType == AppActionType.GoModule)
        {
          tbModule.Visibility = Visibility.Visible;
          cbModules.Visibility = Visibility.Visible;

          // Same default as in Window_Loaded: the first module is picked when none is selected.
          if (cbModules.SelectedIndex == -1)
            if (cbModules.Items.Count > 0)
              cbModules.SelectedIndex = 0;
        }
        else if (actionType == AppActionType.RunApp)
        {
          tbRunApp.Visibility = Visibility.Visible;
          runAppCtrl.Visibility = Visibility.Visible;
        }
        else if (actionType == AppActionType.ChangeLanguage)
        {
          tbLanguage.Visibility = Visibility.Visible;
          cbLanguages.Visibility = Visibility.Visible;

          tbLanguageButton.Visibility = Visibility.Visible;
          spLanguageButtonState.Visibility = Visibility.Visible;
        }
        else if (actionType == AppActionType.PlaySound)
        {
          tbSoundFilePath.Visibility = Visibility.Visible;
          txtSoundFilePath.Visibility = Visibility.Visible;

          tbTitle.Visibility = Visibility.Visible;
          txtTitle.Visibility = Visibility.Visible;

          tbAudioVolume.Visibility = Visibility.Visible;
          spAudioVolume.Visibility = Visibility.Visible;

          chbNotShowPlayerWindow.Visibility = Visibility.Visible;
        }
        else if (actionType == AppActionType.SendMailMessage)
        {
          tbSendMailMessageAddress.Visibility = Visibility.Visible;
          tbSendMailMessageBody.Visibility = Visibility.Visible;
          tbSendMailMessageSubject.Visibility = Visibility.Visible;
          chbSendMailMessageShowInfo.Visibility = Visibility.Visible;

          txtSendMailMessageAddress.Visibility = Visibility.Visible;
          txtSendMailMessageBody.Visibility = Visibility.Visible;
          txtSendMailMessageSubject.Visibility = Visibility.Visible;
        }

        // Only the type is changed here; the other fields stay in the working copy, so switching
        // back to a type shows its earlier values again.
        if (m_AppAction != null)
          m_AppAction.Type = actionType;
      }
    }

    #endregion

    #region  cbModules

    // ****************************************
    // cbModules
    // ****************************************

    private void cbModules_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Refreshes the edit button first, since its visibility depends on the new selection's
      // module type.
      cbModules_UpdateEditButton();

      if (m_AppAction != null)
      {
        if (cbModules.SelectedItem == null)
        {
          // Clearing the selection also clears the module definition, both ID and type.
          m_AppAction.ModuleDefinition.ModuleID = null;
          m_AppAction.ModuleDefinition.Type = ModuleType.None;
        }
        else
        {
          // ID and type are both taken from the selected module settings, so they always match the
          // list entry.
          m_AppAction.ModuleDefinition.ModuleID = (cbModules.SelectedItem as ModuleSettings).ID;
          m_AppAction.ModuleDefinition.Type = (cbModules.SelectedItem as ModuleSettings).Type;
        }
      }
    }

    /// <summary>
    /// Opens the module definition dialog on the current definition. A null result is taken as
    /// cancel, and any other result replaces the definition as a clone.
    /// </summary>
    private void cbModules_EditButtonClicked(object sender, RoutedEventArgs e)
    {
      if (m_AppAction == null)
        return;

      // m_ModuleID is passed along with this window as the owner.
      ModuleDefinition moduleDefinition = ModuleDefinitionDialog.Execute(m_AppAction.ModuleDefinition, this, m_ModuleID);

      if (moduleDefinition != null)
      {
        m_AppAction.ModuleDefinition = X.Json.Clone<ModuleDefinition>(moduleDefinition);
      }
    }

    #endregion


    #region  Private Methods

    // ****************************************
    // Private Methods
    // ****************************************

    #region  InitializeStrings, cbModules_UpdateEditButton

    public void InitializeStrings()
    {
      // Each text is looked up through App.ConfigText by key. The window title additionally
      // inserts App.Title into the format string.
      Title = String.Format(App.ConfigText("String_124602"), App.Title);

      btnClear.Content = App.ConfigText("String_7104");
      btnCancel.Content = App.ConfigText("String_1902");
      btnOK.Content = App.ConfigText("String_1860");
      btnShowKeyboard.Content = App.ConfigText("String_2320");
      btnHideKeyboard.Content = App.ConfigText("String_2382");

      tbFirstCaption.Text = App.ConfigText("String_124664");
      tbSecondCaption.Text = App.ConfigText("String_124740");
      tbVisibility.Text = App.ConfigText("String_124818");
      tbImage.Text = App.ConfigText("String_124900");
      tbAction.Text = App.ConfigText("String_124960");
      tbLocation.Text = App.ConfigText("String_125024");
      tbSize.Text = App.ConfigText("String_125092");
      tbModule.Text = App.ConfigText("String_26520");
      tbRunApp.Text = App.ConfigText("String_26584");
      tbLanguage.Text = App.ConfigText("String_125152");
      tbLanguageButton.Text = App.ConfigText("String_125220");
      tbLanguageButtonState.Text = App.ConfigText("String_125300");
      tbSoundFilePath.Text = App.ConfigText("String_125390");
      tbTitle.Text = App.ConfigText("String_125468");
      tbAudioVolume.Text = App.ConfigText("String_125542");

      chbNotShowPlayerWindow.Content = App.ConfigText("String_125616");

      tbSendMailMessageAddress.Text = App.ConfigText("String_125706");
      tbSendMailMessageSubject.Text = App.ConfigText("String_125794");
      tbSendMailMessageBody.Text = App.ConfigText("String_125882");
      chbSendMailMessageShowInfo.Content = App.ConfigText("String_125970");

      // The child editors look up their own texts.
      scSize.InitializeStrings();
      pcLocation.InitializeStrings();
      runAppCtrl.InitializeStrings();
    }

    private void cbModules_UpdateEditButton()
    {
      // The button is hidden by default and shown only when the selected module's type is not
      // None, Menu or GridMenu.
      cbModules.EditButtonVisible = false;

      if (cbModules.SelectedIndex == -1)
        return;

      if (cbModules.SelectedValue != null && cbModules.SelectedValue is ModuleSettings)
      {
        ModuleSettings moduleSettings = cbModules.SelectedValue as ModuleSettings;

        if (moduleSettings.Type != ModuleType.None && moduleSettings.Type != ModuleType.Menu && moduleSettings.Type != ModuleType.GridMenu)
          cbModules.EditButtonVisible = true;
      }
    }

    #endregion

    #endregion

    #region  Protected Methods

    // ****************************************
    // Protected Methods
    // ****************************************

    #region  OnInitialized

    protected override void OnInitialized(EventArgs e)
    {
      // Texts are loaded here, before Window_Loaded runs.
      base.OnInitialized(e);

      InitializeStrings();

      // The height follows the content, so the window shrinks or grows as rows are collapsed or
      // shown.
      SizeToContent = SizeToContent.Height;
    }

    #endregion

    #endregion


    #region  Public Methods

    // ****************************************
    // Public Methods
    // ****************************************

    // *****

    public static Boolean Execute(IControl control, Window owner, String moduleID)
    {
      // The constructor fills the UI from the control's settings before the dialog is shown.
      UserControlSettingsWindow dlg = new UserControlSettingsWindow(owner, control, moduleID);

      // Blocks until the dialog closes. OK and Cancel set DialogResult, which ends ShowDialog.
      Boolean? result = dlg.ShowDialog();

      // True only when the window was closed with OK.
      return result.Value;
    }
  }
  #endregion
}

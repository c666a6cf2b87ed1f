/*
 * Edits one PlayerEvent in a modal WPF window. InitControls copies the event's fields into the
 * controls, the user edits them, and UpdateEvent writes the control values back into the same
 * object. Which inputs are visible depends on the selected event type and duration mode:
 * RefreshEventType picks the groups for the type, and RefreshDuration then narrows the duration
 * and repetition fields. Border and text-block settings have no control on this form. They are
 * kept in fields and edited through a separate BorderSettingsDialog opened from the appearance
 * link. Reference-typed values pass through Json.Clone in both directions between the event and
 * the dialog.
 */
namespace LorroTra
{
  using System;
  using System;
  using System.ComponentModel;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics.CodeAnalysis;
  using System.Windows.Interop;
  using System.Windows.Media.Animation;
  using System.Windows;
  using LorroTra;
  using LorroTra.X;

  [LicenseProvider(typeof(Protection.LicenseProvider))]
  public partial class PlayerEventDialog : BaseWindow
  { 
    /// <summary>
    /// Border settings edited through the appearance dialog. InitControls loads them and
    /// UpdateEvent writes them back.
    /// </summary>
    BorderSettings borderSettings = new BorderSettings();
    /// <summary>
    /// Text-block settings for ShowText events. They are handed to the appearance dialog only for
    /// that type.
    /// </summary>
    TextBlockSettings textBlockSettings = new TextBlockSettings();
    /// <summary>
    /// Cleared while RefreshEventType rebuilds the duration-mode list, so that SelectionChanged
    /// events raised by Remove/Add are ignored. RefreshDuration is then called once at the end.
    /// </summary>
    bool loaded = true;
    PlayerSyriuszSettings playerSyriuszSettings = new PlayerSyriuszSettings();

    /// <summary>
    /// Runs once before the type is first used. If LicenseManager.Validate finds no valid license
    /// it throws, so no dialog can be created.
    /// </summary>
    static PlayerEventDialog()
    {
      LicenseManager.Validate(typeof(PlayerEventDialog));
    }

    /// <summary>
    /// SizeToContent.Height lets the window height follow its content while the width stays as set.
    /// The show and hide keyboard handlers reassign it to re-fit.
    /// </summary>
    public PlayerEventDialog()
    {
      InitializeComponent();
      this.SizeToContent = System.Windows.SizeToContent.Height;
    }

    /// <summary>
    /// If the IsEmpty check holds for title, App.Title is used instead. Window_Loaded replaces
    /// either value later, when InitializeStrings sets a formatted title.
    /// </summary>
    public PlayerEventDialog(WebUrl webUrl, Window ownerWindow, string title = null) : this()
    {
      this.Owner = ownerWindow;       
      if (LorroTra.X.String.IsEmpty(title))    
        this.Title = App.Title;   
      else  
        this.Title = title;
    }

    #region Public methods

    /// <summary>
    /// Fills every caption through App.ConfigText from string-table entries. The window title is a
    /// format string whose placeholder receives App.Title. Called from Window_Loaded, so captions
    /// set before the window loads are overwritten.
    /// </summary>
    public void InitializeStrings()
    {
      this.Title = string.Format(
        App.ConfigText(Protection.StringTable.Get(69290)), App.Title);
      tbType.Text = App.ConfigText(Protection.StringTable.Get(69356));
      tbTitle.Text = App.ConfigText(Protection.StringTable.Get(69430));
      tbBounds.Text = App.ConfigText(Protection.StringTable.Get(69506));
      tbDuration.Text = App.ConfigText(Protection.StringTable.Get(69584));
      tbDurationMode.Text = App.ConfigText(Protection.StringTable.Get(69666));
      tbFilePath.Text = App.ConfigText(Protection.StringTable.Get(69756));
      tbRepetitionsNumber.Text = App.ConfigText(Protection.StringTable.Get(69838));
      tbStartTime.Text = App.ConfigText(Protection.StringTable.Get(69938));

      btnCancel.Content = App.ConfigText(Protection.StringTable.Get(1902));
      btnOK.Content = App.ConfigText(Protection.StringTable.Get(1860)); 
      btnClear.Content = App.ConfigText(Protection.StringTable.Get(7104));  
      btnShowKeyboard.Content = App.ConfigText(Protection.StringTable.Get(2320)); 
      btnHideKeyboard.Content = App.ConfigText(Protection.StringTable.Get(2382));

      tbBackground.Text = App.ConfigText(Protection.StringTable.Get(70022));
      tbText.Text = App.ConfigText(Protection.StringTable.Get(70108));
      
      llAppearance.Text = App.ConfigText(Protection.StringTable.Get(70182));
    }

    /// <summary>
    /// A null event leaves the controls as they are. File path, background and text are cloned into
    /// the controls. Border and text-block settings go into the fields, because only the appearance
    /// dialog displays them.
    /// </summary>
    public void InitControls(PlayerEvent player_event)
    {
      if (player_event == null)
        return;

      cbEventType.SelectedEnumValue = player_event.Type;
      cbDurationMode.SelectedEnumValue = player_event.DurationMode;

      txtTitle.Text = player_event.Title;

      dtpStartTime.Value = player_event.StartTime;
      dtpDuration.Value = player_event.Duration;
      numRepetitionsNumber.Value = player_event.RepetitionsNumber;
      btxtFilePath.TextDictionary = Json.Clone(player_event.FilePath);

      rcBounds.Value = player_event.Bounds;
      backgroundCtrl.Value = Json.Clone(player_event.Background);

      btxtText.TextDictionary = Json.Clone(player_event.Text);

      this.borderSettings = Json.Clone(player_event.Border);
      this.textBlockSettings = Json.Clone(player_event.TextBlock);
    }

    /// <summary>
    /// A null event is left untouched. Every field is written, including those whose controls are
    /// currently collapsed, so hidden values are saved as they stand.
    /// </summary>
    public void UpdateEvent(PlayerEvent player_event)
    {
      if (player_event == null)
        return;

      player_event.Type = cbEventType.SelectedEnumValue;
      player_event.DurationMode = cbDurationMode.SelectedEnumValue;

      player_event.Title = txtTitle.Text;
      // An empty repetitions box yields 0 through GetValueOrDefault.
      player_event.RepetitionsNumber = numRepetitionsNumber.Value.GetValueOrDefault();
      player_event.FilePath = Json.Clone(btxtFilePath.TextDictionary);

      player_event.Bounds = rcBounds.Value;
      // Only hours, minutes and seconds are kept, so days and fractions of a second are dropped: 2
      // h 3 min 4.5 s is stored as 02:03:04.
      player_event.StartTime = new TimeSpan(dtpStartTime.Value.Hours, dtpStartTime.Value.Minutes, dtpStartTime.Value.Seconds);
      player_event.Duration = new TimeSpan(dtpDuration.Value.Hours, dtpDuration.Value.Minutes, dtpDuration.Value.Seconds);
      player_event.Background = Json.Clone(backgroundCtrl.Value);

      player_event.Text = Json.Clone(btxtText.TextDictionary);

      player_event.Border = Json.Clone(this.borderSettings);
      player_event.TextBlock = Json.Clone(this.textBlockSettings);
    }

    /// <summary>
    /// Hides the four duration and repetition inputs, then reveals some of them only while the
    /// duration-mode combo is visible. With FixedTime the duration is shown, plus repetitions only
    /// for PlaySound or PlayVideo. With MediaDuration only repetitions are shown, and any other
    /// mode leaves all four hidden. Example: ShowImage with FixedTime shows the duration but no
    /// repetitions.
    /// </summary>
    public void RefreshDuration()
    {
      this.tbDuration.Visibility = System.Windows.Visibility.Collapsed;
      this.dtpDuration.Visibility = System.Windows.Visibility.Collapsed;
      this.tbRepetitionsNumber.Visibility = System.Windows.Visibility.Collapsed;
      this.numRepetitionsNumber.Visibility = System.Windows.Visibility.Collapsed;

      if (this.cbDurationMode.Visibility == System.Windows.Visibility.Visible)
      {
        PlayerEventDurationMode durationMode = this.cbDurationMode.SelectedEnumValue;
        PlayerEventType eventType = this.cbEventType.SelectedEnumValue;

        if (durationMode == PlayerEventDurationMode.FixedTime)
        {
          this.tbDuration.Visibility = System.Windows.Visibility.Visible;
          this.dtpDuration.Visibility = System.Windows.Visibility.Visible;
          this.tbRepetitionsNumber.Visibility = (eventType == PlayerEventType.PlaySound || eventType == PlayerEventType.PlayVideo) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
          this.numRepetitionsNumber.Visibility = (eventType == PlayerEventType.PlaySound || eventType == PlayerEventType.PlayVideo) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }
        else if (durationMode == PlayerEventDurationMode.MediaDuration)
        {
          this.tbRepetitionsNumber.Visibility = System.Windows.Visibility.Visible;
          this.numRepetitionsNumber.Visibility = System.Windows.Visibility.Visible;
        }
      }
    }

    /// <summary>
    /// Resets the whole layout for the selected event type. It first collapses every type-specific
    /// input and removes the MediaDuration option, then re-enables the groups and option that fit
    /// the type.
    /// </summary>
    public void RefreshEventType()
    {
      this.loaded = false;

      PlayerEventType eventType = this.cbEventType.SelectedEnumValue;

      this.tbBackground.Visibility = System.Windows.Visibility.Collapsed;
      this.backgroundCtrl.Visibility = System.Windows.Visibility.Collapsed;
      this.tbFilePath.Visibility = System.Windows.Visibility.Collapsed;
      this.btxtFilePath.Visibility = System.Windows.Visibility.Collapsed;
      this.tbBounds.Visibility = System.Windows.Visibility.Collapsed;
      this.rcBounds.Visibility = System.Windows.Visibility.Collapsed;
      this.tbText.Visibility = System.Windows.Visibility.Collapsed;
      this.btxtText.Visibility = System.Windows.Visibility.Collapsed;
      this.llAppearance.Visibility = System.Windows.Visibility.Collapsed;
      this.tbDurationMode.Visibility = System.Windows.Visibility.Collapsed;
      this.cbDurationMode.Visibility = System.Windows.Visibility.Collapsed;
      // MediaDuration is removed for every type and added back only for PlaySound and PlayVideo,
      // so other types never offer it.
      this.cbDurationMode.Remove(PlayerEventDurationMode.MediaDuration);

      this.tbDuration.Visibility = System.Windows.Visibility.Collapsed;
      this.dtpDuration.Visibility = System.Windows.Visibility.Collapsed;
      this.tbRepetitionsNumber.Visibility = System.Windows.Visibility.Collapsed;
      this.numRepetitionsNumber.Visibility = System.Windows.Visibility.Collapsed;

      // ChangeBackground shows only the background editor. A type not matched by any branch keeps
      // everything collapsed.
      if (eventType == PlayerEventType.ChangeBackground)
      {
        this.tbBackground.Visibility = System.Windows.Visibility.Visible;
        this.backgroundCtrl.Visibility = System.Windows.Visibility.Visible;
      }
      else if (eventType == PlayerEventType.PlaySound)
      {
        this.tbFilePath.Visibility = System.Windows.Visibility.Visible;
        this.btxtFilePath.Visibility = System.Windows.Visibility.Visible;
        this.tbDurationMode.Visibility = System.Windows.Visibility.Visible;
        this.cbDurationMode.Visibility = System.Windows.Visibility.Visible;
        this.cbDurationMode.Add(PlayerEventDurationMode.MediaDuration);

        this.tbDuration.Visibility = System.Windows.Visibility.Visible;
        this.dtpDuration.Visibility = System.Windows.Visibility.Visible;
        this.tbRepetitionsNumber.Visibility = System.Windows.Visibility.Visible;
        this.numRepetitionsNumber.Visibility = System.Windows.Visibility.Visible;
      }
      else if (eventType == PlayerEventType.PlayVideo)
      {
        this.tbFilePath.Visibility = System.Windows.Visibility.Visible;
        this.btxtFilePath.Visibility = System.Windows.Visibility.Visible;
        this.tbBounds.Visibility = System.Windows.Visibility.Visible;
        this.rcBounds.Visibility = System.Windows.Visibility.Visible;
        this.llAppearance.Visibility = System.Windows.Visibility.Visible;
        this.tbDurationMode.Visibility = System.Windows.Visibility.Visible;
        this.cbDurationMode.Visibility = System.Windows.Visibility.Visible;
        this.cbDurationMode.Add(PlayerEventDurationMode.MediaDuration);

        this.tbDuration.Visibility = System.Windows.Visibility.Visible;
        this.dtpDuration.Visibility = System.Windows.Visibility.Visible;
        this.tbRepetitionsNumber.Visibility = System.Windows.Visibility.Visible;
        this.numRepetitionsNumber.Visibility = System.Windows.Visibility.Visible;
      }
      else if (eventType == PlayerEventType.ShowImage)
      {
        this.tbDurationMode.Visibility = System.Windows.Visibility.Visible;
        this.cbDurationMode.Visibility = System.Windows.Visibility.Visible;
        this.tbDuration.Visibility = System.Windows.Visibility.Visible;
        this.dtpDuration.Visibility = System.Windows.Visibility.Visible;
        this.tbFilePath.Visibility = System.Windows.Visibility.Visible;
        this.btxtFilePath.Visibility = System.Windows.Visibility.Visible;
        this.tbBounds.Visibility = System.Windows.Visibility.Visible;
        this.rcBounds.Visibility = System.Windows.Visibility.Visible;
        this.llAppearance.Visibility = System.Windows.Visibility.Visible;
      }
      else if (eventType == PlayerEventType.ShowWebPage)
      {
        this.tbDurationMode.Visibility = System.Windows.Visibility.Visible;
        this.cbDurationMode.Visibility = System.Windows.Visibility.Visible;
        this.tbDuration.Visibility = System.Windows.Visibility.Visible;
        this.dtpDuration.Visibility = System.Windows.Visibility.Visible;
        this.tbFilePath.Visibility = System.Windows.Visibility.Visible;
        this.btxtFilePath.Visibility = System.Windows.Visibility.Visible;
        this.tbBounds.Visibility = System.Windows.Visibility.Visible;
        this.rcBounds.Visibility = System.Windows.Visibility.Visible;
        this.llAppearance.Visibility = System.Windows.Visibility.Visible;
      }
      else if (eventType == PlayerEventType.ShowFlash)
      {
        this.tbDurationMode.Visibility = System.Windows.Visibility.Visible;
        this.cbDurationMode.Visibility = System.Windows.Visibility.Visible;
        this.tbDuration.Visibility = System.Windows.Visibility.Visible;
        this.dtpDuration.Visibility = System.Windows.Visibility.Visible;
        this.tbFilePath.Visibility = System.Windows.Visibility.Visible;
        this.btxtFilePath.Visibility = System.Windows.Visibility.Visible;
        this.tbBounds.Visibility = System.Windows.Visibility.Visible;
        this.rcBounds.Visibility = System.Windows.Visibility.Visible;
        this.llAppearance.Visibility = System.Windows.Visibility.Visible;
      }
      else if (eventType == PlayerEventType.ShowText)
      {
        this.tbDurationMode.Visibility = System.Windows.Visibility.Visible;
        this.cbDurationMode.Visibility = System.Windows.Visibility.Visible;
        this.tbDuration.Visibility = System.Windows.Visibility.Visible;
        this.dtpDuration.Visibility = System.Windows.Visibility.Visible;
        this.tbBounds.Visibility = System.Windows.Visibility.Visible;
        this.rcBounds.Visibility = System.Windows.Visibility.Visible;
        this.tbText.Visibility = System.Windows.Visibility.Visible;
        this.btxtText.Visibility = System.Windows.Visibility.Visible;
        this.llAppearance.Visibility = System.Windows.Visibility.Visible;
      }

      // Applies the selected duration mode. In this block FixedTime shows repetitions for any
      // type. The RefreshDuration call below runs afterwards, so its rules decide the final state,
      // hiding repetitions again for types other than sound and video.
      if (this.cbDurationMode.Visibility == System.Windows.Visibility.Visible)
      {
        PlayerEventDurationMode durationMode = this.cbDurationMode.SelectedEnumValue;

        if (durationMode == PlayerEventDurationMode.FixedTime)
        {
          this.tbDuration.Visibility = System.Windows.Visibility.Visible;
          this.dtpDuration.Visibility = System.Windows.Visibility.Visible;
          this.tbRepetitionsNumber.Visibility = System.Windows.Visibility.Visible;
          this.numRepetitionsNumber.Visibility = System.Windows.Visibility.Visible;
        }
        else if (durationMode == PlayerEventDurationMode.MediaDuration)
        {
          this.tbDuration.Visibility = System.Windows.Visibility.Collapsed;
          this.dtpDuration.Visibility = System.Windows.Visibility.Collapsed;
          this.tbRepetitionsNumber.Visibility = System.Windows.Visibility.Visible;
          this.numRepetitionsNumber.Visibility = System.Windows.Visibility.Visible;
        }
        else
        {
          this.tbDuration.Visibility = System.Windows.Visibility.Collapsed;
          this.dtpDuration.Visibility = System.Windows.Visibility.Collapsed;
          this.tbRepetitionsNumber.Visibility = System.Windows.Visibility.Collapsed;
          this.numRepetitionsNumber.Visibility = System.Windows.Visibility.Collapsed;
        }
      }

      // Restored before RefreshDuration so that later duration-mode changes by the user are
      // handled again.
      this.loaded = true;

      RefreshDuration();
    }

    #endregion

    #region Static methods

    /// <summary>
    /// Creates the dialog with the given owner and title and shows it modally. Returns true only
    /// when OK set DialogResult. Cancel, or closing the window without a button, gives false.
    /// </summary>
    public static bool Execute(WebUrl webUrl, Window ownerWindow, string title)
    {
      PlayerEventDialog dialog = new PlayerEventDialog(webUrl, ownerWindow, title);
      return dialog.ShowDialog().Value;
    }

    #endregion

    #region Events

    #region Window

    /// <summary>
    /// Captions are set here instead of in the constructor. The hide button starts collapsed. The
    /// show button appears only when the virtual keyboard is enabled, and only then is the keyboard
    /// control configured: settings are assigned before InitKeyboardCtrl and InitKeys.
    /// </summary>
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      this.InitializeStrings();

      this.btnHideKeyboard.Visibility = System.Windows.Visibility.Collapsed;
      this.btnShowKeyboard.Visibility = (App.VirtualKeyboardEnabled) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
      
      if (App.VirtualKeyboardEnabled)
      {
        this.keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
        this.keyboard.InitKeyboardCtrl();
        this.keyboard.InitKeys();
      }
    }

    /// <summary>
    /// Setting DialogResult closes the modal window, and its value becomes the return value of
    /// ShowDialog.
    /// </summary>
    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = false;
    }

    /// <summary>
    /// Closes the window with a true result. Callers read the edits afterwards through UpdateEvent.
    /// </summary>
    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = true;
    }

    private void btnClear_Click(object sender, RoutedEventArgs e)
    {
    }

    /// <summary>
    /// Ignored when the virtual keyboard is disabled. App.DoEvents runs before the height is
    /// re-fitted, so the now-visible keyboard counts toward the new height.
    /// </summary>
    private void btnShowKeyboard_Click(object sender, RoutedEventArgs e)
    {
      if (!App.VirtualKeyboardEnabled)
        return;

      this.btnShowKeyboard.Visibility = System.Windows.Visibility.Collapsed;
      this.btnHideKeyboard.Visibility = System.Windows.Visibility.Visible;
      keyboard.Visibility = System.Windows.Visibility.Visible;

      App.DoEvents();
      this.SizeToContent = System.Windows.SizeToContent.Height;
    }

    /// <summary>
    /// Reverses the show handler and re-fits the height without the keyboard.
    /// </summary>
    private void btnHideKeyboard_Click(object sender, RoutedEventArgs e)
    {
      this.btnShowKeyboard.Visibility = System.Windows.Visibility.Visible;
      this.btnHideKeyboard.Visibility = System.Windows.Visibility.Collapsed;
      keyboard.Visibility = System.Windows.Visibility.Collapsed;

      this.SizeToContent = System.Windows.SizeToContent.Height;
    }

    /// <summary>
    /// The keyboard control is released only under the same condition that initialized it in
    /// Window_Loaded.
    /// </summary>
    private void Window_Closed(object sender, EventArgs e)
    {
      if (App.VirtualKeyboardEnabled && keyboard != null)
        keyboard.DestroyKeyboardCtrl();
    }

    #endregion

    #region cbDurationMode

    /// <summary>
    /// Skipped while RefreshEventType is rebuilding the mode list.
    /// </summary>
    private void cbDurationMode_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      if (!this.loaded)
        return;
      
      RefreshDuration();
    }

    #endregion

    #region cbEventType

    /// <summary>
    /// Every change of event type rebuilds the visible inputs, including the duration-mode choices.
    /// </summary>
    private void cbEventType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      RefreshEventType();
    }

    #endregion

    #region llAppearance

    /// <summary>
    /// Opens the border editor with the current bounds and border settings. Text-block settings are
    /// passed only for ShowText and are null for other types. Results are stored only when the
    /// editor returns true, and a null result counts as cancel. They reach the event only when
    /// UpdateEvent is called.
    /// </summary>
    private void llAppearance_LinkClicked(object sender, RoutedEventArgs e)
    {
      PlayerEventType eventType = this.cbEventType.SelectedEnumValue;
      TextBlockSettings textBlockSettings = null;
      
      if (eventType == PlayerEventType.ShowText)
        textBlockSettings = this.textBlockSettings;
      
      BorderSettingsDialog dialog = new BorderSettingsDialog(this.rcBounds.Value, this.borderSettings, textBlockSettings, this);

      if (dialog.ShowDialog().GetValueOrDefault())
      {
        this.borderSettings = dialog.BorderSettings;

        if (eventType == PlayerEventType.ShowText)
          this.textBlockSettings = dialog.TextBlockSettings;
      }      
    }

    #endregion

    #endregion
  }
}

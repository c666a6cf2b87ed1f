using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace LorroTra
{
  /// <summary>
  /// Designer-facing wrapper around NumericTextBox; the designer reads the properties below, and
  /// most of them only store a value without acting on it.
  /// </summary>
  public class NumericTextBoxCtrl : NumericTextBox
  {
    #region ControlDesignerIcon

    private static BitmapImage ControlDesignerIconValue;
    public static BitmapImage ControlDesignerIcon
    {
      get
      {
        // The icon is created once on first access and shared by every instance; this lazy check
        // has no locking, so it assumes use from the UI thread.
        if (ControlDesignerIconValue is null)
          ControlDesignerIconValue = new BitmapImage(new Uri("/LorroTra;component/Img/NumericTextBox32.png", UriKind.Relative));
        return ControlDesignerIconValue;
      }
    }

    #endregion

    #region DesignerName

    private string DesignerNameValue = default;
    public string DesignerName
    {
      get
      {
        return DesignerNameValue;
      }
      set
      {
        DesignerNameValue = value;
      }
    }


    #endregion

    #region DesignerVisible

    private bool DesignerVisibleValue = default;
    public bool DesignerVisible
    {
      get
      {
        return DesignerVisibleValue;
      }
      set
      {
        DesignerVisibleValue = value;
      }
    }


    #endregion

    #region DesignerShowChildren

    private bool DesignerShowChildrenValue = true;
    public bool DesignerShowChildren
    {
      get
      {
        return DesignerShowChildrenValue;
      }
      set
      {
        DesignerShowChildrenValue = value;
      }
    }


    #endregion

    #region DesignerToolTip

    public string DesignerToolTip
    {
      get
      {
        // The configured text is a format string, and DesignerName fills its {0} placeholder; a
        // null name formats as an empty string.
        return string.Format(App.ConfigText("Control_NumericTextBox"), DesignerName);
      }
    }

    #endregion

    #region DesignerIcon

    public BitmapImage DesignerIcon
    {
      get
      {
        return ControlDesignerIcon;
      }
    }

    #endregion

    #region CaptionsCount

    public int CaptionsCount
    {
      get
      {
        // This control has no captions, so the count is always zero.
        return 0;
      }
    }

    #endregion

    #region UserSettings

    private UserControlSettings UserSettingsValue = default;
    public UserControlSettings UserSettings
    {
      get
      {
        // Never returns null: the first read creates default settings, but a later set can store
        // null again.
        if (UserSettingsValue is null)
          UserSettingsValue = new UserControlSettings
          {
          };
        return UserSettingsValue;
      }
      set
      {
        UserSettingsValue = value;
      }
    }

    #endregion

    #region DesignerIsSelected

    private bool DesignerIsSelectedValue = default;
    public bool DesignerIsSelected
    {
      get
      {
        return DesignerIsSelectedValue;
      }
      set
      {
        DesignerIsSelectedValue = value;
      }
    }


    #endregion

    #region DesignerEditCaptions

    /// <summary>
    /// Umožňuje editovat v designeru captions
    /// </summary>
    private bool DesignerEditCaptionsValue = true;
    public bool DesignerEditCaptions
    {
      get
      {
        return DesignerEditCaptionsValue;
      }
      set
      {
        DesignerEditCaptionsValue = value;
      }
    }


    #endregion

    #region OwnerElement

    public UIElement OwnerElement
    {
      get
      {
        // The control is its own owner element, so the designer selects and positions the control
        // itself.
        return this;
      }
    }

    #endregion

    #region UpdateLanguage

    public void UpdateLanguage()
    {
    }


    #endregion

    #region UpdateSettings

    public void UpdateSettings()
    {
      // Only visibility is applied from the user settings; nothing else in them affects the
      // control.
      Visibility = UserSettings.Visibility;
    }

    #endregion
  }
}

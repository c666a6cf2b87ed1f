/*
 * Lets the user edit the application's thirteen hotkeys in a DataGrid and then write them back to
 * App.Settings. InitializeControls fills a fresh HotKeyCollection with one entry per settings
 * slot, each passed through X.Json.Clone. It then subscribes to the collection's change event and
 * binds the collection to dgItems. Any change to the collection raises the modify-settings event
 * through OnHotKeysChanged. UpdateSettings later walks the collection and stores each entry, again
 * through X.Json.Clone, in the settings slot that matches its HotKeyType.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace LorroTra {
  //-----------------------------------------------------------------------------

  public partial class AppHotKeysConfigPanel : ConfigPanel {

    //-----------------------------------------------------------------------------

    HotKeyCollection hotKeys;
    public HotKeyCollection HotKeys {
      get {
        // Created on first read, so the getter never returns null; a collection assigned through
        // the setter is not subscribed to, only the one built in InitializeControls is.
        if (hotKeys == null) hotKeys = new HotKeyCollection();
        return hotKeys;
      }
      set { hotKeys = value; }
    }

    //-----------------------------------------------------------------------------

    #region constructor, language

    public AppHotKeysConfigPanel() {
      // Starting at null lets the first InitializeControls skip the unsubscribe step.
      hotKeys = null;
      InitializeComponent();
    } // constructor

    public override void InitializeStrings() {
      base.InitializeStrings();
      tbTitle.Text = App.ConfigText(110);
      dgcEnabled.Header = App.ConfigText(2);
      dgcType.Header = App.ConfigText(3);
      dgcKeyCode.Header = App.ConfigText(4);
      // The key-code column offers every value of the VirtualKeys enum as a choice.
      dgcKeyCode.ItemsSource = System.Enum.GetValues(typeof(VirtualKeys));
      dgcAlt.Header = App.ConfigText(5);
      dgcShift.Header = App.ConfigText(6);
      dgcControl.Header = App.ConfigText(7);
      // Clearing ItemsSource before reassigning it makes the grid rebuild its rows even when
      // HotKeys is the same collection, because setting an unchanged value would have no effect.
      dgItems.ItemsSource = null;
      dgItems.ItemsSource = HotKeys;
    } // InitializeStrings
    #endregion

    #region InitializeControls

    public override void InitializeControls() {
      base.InitializeControls();
      // Stays false for the whole rebuild and is set back to true only after the grid is bound.
      CanRaiseModifySettingsEvent = false;

      dgItems.ItemsSource = null;
      // The old collection is unhooked before it is replaced, so it no longer calls
      // OnHotKeysChanged on this panel.
      if (hotKeys != null) hotKeys.HotKeyCollectionChangedEvent -= OnHotKeysChanged;
      hotKeys = new HotKeyCollection();

      HotKeys.Add(X.Json.Clone<HotKey>(App.Settings.HotKeys.CloseAppKey));
      HotKeys.Add(X.Json.Clone<HotKey>(App.Settings.HotKeys.RunConfigKey));
      HotKeys.Add(X.Json.Clone<HotKey>(App.Settings.HotKeys.ShowAppInfoKey));
      HotKeys.Add(X.Json.Clone<HotKey>(App.Settings.HotKeys.ScreenCaptureKey));
      HotKeys.Add(X.Json.Clone<HotKey>(App.Settings.HotKeys.NextSkinKey));
      HotKeys.Add(X.Json.Clone<HotKey>(App.Settings.HotKeys.PrevSkinKey));
      HotKeys.Add(X.Json.Clone<HotKey>(App.Settings.HotKeys.NextLanguageKey));
      HotKeys.Add(X.Json.Clone<HotKey>(App.Settings.HotKeys.PrevLanguageKey));
      HotKeys.Add(X.Json.Clone<HotKey>(App.Settings.HotKeys.GoBackKey));
      HotKeys.Add(X.Json.Clone<HotKey>(App.Settings.HotKeys.GoDefaultKey));
      HotKeys.Add(X.Json.Clone<HotKey>(App.Settings.HotKeys.ExitWithLogoffKey));
      HotKeys.Add(X.Json.Clone<HotKey>(App.Settings.HotKeys.ExitWithRestartSysKey));
      HotKeys.Add(X.Json.Clone<HotKey>(App.Settings.HotKeys.ExitWithShutdownSysKey));

      // Subscribed only after all thirteen Adds, so filling the list does not itself call
      // OnHotKeysChanged.
      HotKeys.HotKeyCollectionChangedEvent += OnHotKeysChanged;

      dgItems.ItemsSource = HotKeys;

      CanRaiseModifySettingsEvent = true;
    } // InitializeControls

    public override void UpdateSettings() {
      base.UpdateSettings();
      // Entries are matched by HotKeyType, not by position; an entry whose type is not listed is
      // ignored, and if two entries share a type the later one wins.
      foreach (HotKey op in HotKeys) {
        if (op.HotKeyType == HotKeyType.CloseApp) App.Settings.HotKeys.CloseAppKey = X.Json.Clone<HotKey>(op);
        else if (op.HotKeyType == HotKeyType.RunConfigurator) App.Settings.HotKeys.RunConfigKey = X.Json.Clone<HotKey>(op);
        else if (op.HotKeyType == HotKeyType.ShowAppInfo) App.Settings.HotKeys.ShowAppInfoKey = X.Json.Clone<HotKey>(op);
        else if (op.HotKeyType == HotKeyType.ScreenCapture) App.Settings.HotKeys.ScreenCaptureKey = X.Json.Clone<HotKey>(op);
        else if (op.HotKeyType == HotKeyType.NextSkin) App.Settings.HotKeys.NextSkinKey = X.Json.Clone<HotKey>(op);
        else if (op.HotKeyType == HotKeyType.PrevSkin) App.Settings.HotKeys.PrevSkinKey = X.Json.Clone<HotKey>(op);
        else if (op.HotKeyType == HotKeyType.NextLanguage) App.Settings.HotKeys.NextLanguageKey = X.Json.Clone<HotKey>(op);
        else if (op.HotKeyType == HotKeyType.PrevLanguage) App.Settings.HotKeys.PrevLanguageKey = X.Json.Clone<HotKey>(op);
        else if (op.HotKeyType == HotKeyType.GoBack) App.Settings.HotKeys.GoBackKey = X.Json.Clone<HotKey>(op);
        else if (op.HotKeyType == HotKeyType.GoDefault) App.Settings.HotKeys.GoDefaultKey = X.Json.Clone<HotKey>(op);
        else if (op.HotKeyType == HotKeyType.ExitWithLogoff) App.Settings.HotKeys.ExitWithLogoffKey = X.Json.Clone<HotKey>(op);
        else if (op.HotKeyType == HotKeyType.ExitWithRestartSys) App.Settings.HotKeys.ExitWithRestartSysKey = X.Json.Clone<HotKey>(op);
        else if (op.HotKeyType == HotKeyType.ExitWithShutdownSys) App.Settings.HotKeys.ExitWithShutdownSysKey = X.Json.Clone<HotKey>(op);
      }
    }
    /// <summary>
    /// Both arguments are ignored: any change, whichever entry it concerns, raises the same event.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] void OnHotKeysChanged(HotKeyCollection a, HotKey b) {
      RaiseModifySettingsEvent();
    }
    #endregion

    //-----------------------------------------------------------------------------
  } // AppHotKeysConfigPanel
}

/*
 * Holds small WPF helpers used around a player app. They are an event-args type for clicks on
 * controls in design mode, static master-volume access through the default audio output device, a
 * category attribute whose text comes from the app's config text, an alignment value type,
 * web-config server settings, an image-presence converter, and a user control hosting a WinForms
 * web browser. The volume helpers share one rule: any exception is passed to App.ReportException
 * and turned into a neutral result instead of propagating.
 */
namespace LorroTra
{

/// <summary>
/// Carries the element that was clicked and whether its settings should be opened for editing, for
/// routed events raised in design mode.
/// </summary>
public class DesignModeControlClickEventArgs : System.Windows.RoutedEventArgs
{

#region Public Properties

    private System.Windows.FrameworkElement _control;
    
    public System.Windows.FrameworkElement Control
    {
        get
        {
            return _control;
        }
        set
        {
            _control = value;
        }
    }

    private bool _editControlSettings;
    
    public bool EditControlSettings
    {
        get
        {
            return _editControlSettings;
        }
        set
        {
            _editControlSettings = value;
        }
    }

#endregion


    public DesignModeControlClickEventArgs(System.Windows.FrameworkElement control, bool editControlSettings)
    {
        _control = null;
        _editControlSettings = false;
        _control = control;
        _editControlSettings = editControlSettings;
    }
};

}

namespace LorroTra
{

public static class AudioVolume
{
    /// <summary>
    /// Asks for the render endpoint in the multimedia role. On any failure it reports the error and
    /// returns null, so both callers must check for null before use.
    /// </summary>
    private static CoreAudioApi.MMDevice GetDefaultDevice()
    {
        try
        {
            CoreAudioApi.MMDeviceEnumerator enumerator = new CoreAudioApi.MMDeviceEnumerator();
            return enumerator.GetDefaultAudioEndpoint(CoreAudioApi.EDataFlow.eRender, CoreAudioApi.ERole.eMultimedia);
        }
        catch (System.Exception ex)
        {
            App.ReportException(ex);
            return null;
        }
    }
    /// <summary>
    /// The device reports a 0..1 scalar, which is scaled and truncated, e.g. 0.755 becomes 75. A
    /// missing device or an error also yields 0, so callers cannot tell that from a volume of zero.
    /// </summary>
    public static int GetMasterVolume()
    {
        try
        {
            CoreAudioApi.MMDevice device = GetDefaultDevice();
            if (null == device)
                return 0;
            return (int)(device.AudioEndpointVolume.MasterVolumeLevelScalar * 100f);
        }
        catch (System.Exception ex)
        {
            App.ReportException(ex);
            return 0;
        }
    }
    /// <summary>
    /// The value is clamped to 0..100 before scaling, so 150 becomes 100 (scalar 1.0) and -5
    /// becomes 0. Float division keeps fractions, e.g. 50 gives 0.5.
    /// </summary>
    public static void SetMasterVolume(int vol)
    {
        if (vol < 0)
            vol = 0;
        if (100 < vol)
            vol = 100;

        try
        {
            CoreAudioApi.MMDevice device = GetDefaultDevice();
            if (null == device)
                return;
            device.AudioEndpointVolume.MasterVolumeLevelScalar = vol / 100f;
        }
        catch (System.Exception ex)
        {
            App.ReportException(ex);
        }
    }
};

}

namespace LorroTra
{
    
public class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute
{
    private readonly string _id;
    
    /// <summary>
    /// Ignores the incoming value and looks the category text up by the id given to the
    /// constructor.
    /// </summary>
    protected override string GetLocalizedString(string value)
    {
        return App.ConfigText(_id);
    }

    public LocalizedCategoryAttribute(string id)
    {
        _id = id;
    }
};

}

namespace LorroTra
{
    
    
    public struct Alignment
    {
        private System.Windows.VerticalAlignment _vertical;
        [LocalizedDisplayName("Attribute.Common.VerticalAlignmentDisplayName")]
        public System.Windows.VerticalAlignment Vertical
        {
            get
            {
                return _vertical;
            }
            set
            {
                _vertical = value;
            }
        }
        
        private System.Windows.HorizontalAlignment _horizontal;
        [LocalizedDisplayName("Attribute.Common.HorizontalAlignmentDisplayName")]
        public System.Windows.HorizontalAlignment Horizontal
        {
            get
            {
                return _horizontal;
            }
            set
            {
                _horizontal = value;
            }
        }
		
        public Alignment(System.Windows.VerticalAlignment vAlign, System.Windows.HorizontalAlignment hAlign)
        {
            _vertical = vAlign;
            _horizontal = hAlign;
        }

        /// <summary>
        /// The text comes from a format string in the string table, filled with a config text
        /// entry.
        /// </summary>
        public override string ToString()
        {
            return string.Format(Protection.StringTable.Get(46362), App.ConfigText(Protection.StringTable.Get(147120)));
        }
    };
	
}

namespace LorroTra
{
    public class WebConfigSettings
    {
        private bool _enabled;
        private WebConfigServer _serverType;
        private string _customServer;
        private string _customerID;

        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }

        public WebConfigServer ServerType
        {
            get
            {
                return _serverType;
            }
            set
            {
                _serverType = value;
            }
        }

        public string CustomServer
        {
            get
            {
                return _customServer;
            }
            set
            {
                _customServer = value;
            }
        }

        public string CustomerID
        {
            get
            {
                return _customerID;
            }
            set
            {
                _customerID = value;
            }
        }

        /// <summary>
        /// Derived from the other settings and excluded from JSON, so only the stored fields are
        /// serialized.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string ServerUrl
        {
            get
            {
                switch (ServerType)
                {
                    case WebConfigServer.Custom:
                        // A Custom type with an empty or whitespace address has no usable URL and
                        // gives null rather than falling back to a standard server.
                        if (string.IsNullOrWhiteSpace(CustomServer))
                            return null;

                        // The separator from the table is added only when the trimmed address does
                        // not already end with it, so it is never doubled before the client class
                        // name.
                        return CustomServer.Trim().EndsWith(Protection.StringTable.Get(46236))
                            ? CustomServer + C.WebConfigServers.WebConfigClientClass
                            : CustomServer + Protection.StringTable.Get(46236) + C.WebConfigServers.WebConfigClientClass;
                    case WebConfigServer.WelroFenDemo:
                        return C.WebConfigServers.WelroFenDemo;
                    // WelroFen and any other unmatched value fall back to the standard server.
                    default:
                        return C.WebConfigServers.WelroFen;
                }
            }
        }

        /// <summary>
        /// New settings start enabled on the standard server. CustomerID starts as an empty string
        /// rather than null.
        /// </summary>
        public WebConfigSettings()
        {
            _enabled = true;
            _serverType = WebConfigServer.WelroFen;
            _customServer = null;
            _customerID = "";
        }
    };
}

namespace LorroTra
{
    public class ImageSourceToBoolConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Gives true only for a non-null ImageSource. Null and any other type give false.
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (null == value)
                return false;
            else if (!(value is System.Windows.Media.ImageSource))
                return false;
            else
            {
                System.Windows.Media.ImageSource imageSource = value as System.Windows.Media.ImageSource;
                return imageSource != null;
            }
        }
        /// <summary>
        /// Throws NotSupportedException, so the converter only works in one-way bindings.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
        public ImageSourceToBoolConverter()
        {
        }
    };
}

namespace LorroTra
{
    public partial class PlayerWebCtrl : System.Windows.Controls.UserControl
    {
        private System.Windows.Forms.WebBrowser _browser;
        
        public PlayerWebCtrl()
        {
            _browser = null;
            // The browser is created after InitializeComponent because wfh, its host, exists only
            // from that point.
            InitializeComponent();

            System.Windows.Forms.WebBrowser browser = new System.Windows.Forms.WebBrowser();
            _browser = browser;
            // Script error dialogs, scroll bars and the browser's own context menu are turned off
            // so the page shows as plain content.
            _browser.ScriptErrorsSuppressed = true;
            _browser.ScrollBarsEnabled = false; 
            _browser.IsWebBrowserContextMenuEnabled = false;
            wfh.Child = _browser;
        }
        
        public void ShowWebPage(string filePath)
        {
            // Relative paths are resolved through App.GetAbsoluteFilePath before navigation.
            _browser.Navigate(App.GetAbsoluteFilePath(filePath));
        }
        
        /// <summary>
        /// Replaces the current page by navigating to a fixed address taken from the string table.
        /// </summary>
        public void Clear()
        {
            _browser.Navigate(Protection.StringTable.Get(11408));
        }
        
        public void SetAppeareance(PlayerEvent playerEvent)
        {
            // A null event leaves the border and margin as they are.
            if (playerEvent != null)
            {
                playerEvent.Border.Set(border);
                // Insets the host by half the largest corner radius on every side, e.g. a max
                // corner of 20 gives a margin of 10.
                wfh.Margin = new System.Windows.Thickness(playerEvent.Border.CornerRadius.MaxCorner() / 2.0);
            }
        }
    };
}

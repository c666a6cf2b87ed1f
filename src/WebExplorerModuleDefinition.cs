/*
 * Settings for a web explorer module: a home URL and a browser engine, which defaults to Trident.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.Xml.Serialization;
using LorroTra;

namespace LorroTra
{
    #region module definition

    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class WebExplorerModuleDefinition
    {
        #region public properties

        private WebUrl _HomeUrl = null;
        public WebUrl HomeUrl
        {
            get
            {
                // The URL is created on first read, so callers never get null, even after null has
                // been assigned.
                if (_HomeUrl == null)
                    _HomeUrl = new WebUrl();

                return _HomeUrl;
            }
            set
            {
                this._HomeUrl = value;
            }
        }

        private WebBrowserEngine _WebBrowserEngine = WebBrowserEngine.Trident;
        public WebBrowserEngine WebBrowserEngine
        {
            get { return _WebBrowserEngine; }
            set { _WebBrowserEngine = value; }
        }

        #endregion
    }

    #endregion
}

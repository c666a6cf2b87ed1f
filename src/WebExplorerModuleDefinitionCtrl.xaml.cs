/*
 * Edits the web explorer settings of a module definition: InitializeControl copies the home URL
 * and browser engine into the controls, and UpdateDefinition writes them back, each returning
 * without action on null. Both directions clone the URL through JSON.
 */
using System.Windows.Controls;
using System.Windows.Markup;

namespace LorroTra
{
    /// <summary>
    /// Interaktionslogik für WebExplorerModuleDefinitionCtrl.xaml
    /// </summary>
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class WebExplorerModuleDefinitionCtrl : UserControl
    {
        #region License

        /// <summary>
        /// Validates the license once, before the type is first used.
        /// </summary>
        static WebExplorerModuleDefinitionCtrl()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(WebExplorerModuleDefinitionCtrl));
        }
        #endregion

        #region Construction

        public WebExplorerModuleDefinitionCtrl()
        {
            InitializeComponent();
            InitializeStrings();
        }

        public void InitializeControl(ModuleDefinition moduleDefinition)
        {
            if (moduleDefinition == null)
                return;

            // The JSON clone keeps edits in the text box from touching the definition's own WebUrl
            // until UpdateDefinition runs.
            btxtHomeUrl.WebUrl = LorroTra.X.Json.Clone<WebUrl>(moduleDefinition.WebExplorer.HomeUrl);
            cbBrowserEngine.SelectedEnumValue = moduleDefinition.WebExplorer.WebBrowserEngine;
        }

        #endregion

        #region Methods
        public void UpdateDefinition(ModuleDefinition moduleDefinition)
        {
            if (moduleDefinition == null)
                return;

            // Cloning again means later edits in the control do not change the stored URL.
            moduleDefinition.WebExplorer.HomeUrl = LorroTra.X.Json.Clone<WebUrl>(btxtHomeUrl.WebUrl);
            moduleDefinition.WebExplorer.WebBrowserEngine = cbBrowserEngine.SelectedEnumValue;
        }

        public void InitializeStrings()
        {
            tbTitle.Text = App.ConfigText(StringId.Mdle_Mdle10_Title);
            tbHomeUrl.Text = App.ConfigText(StringId.Mdle_Mdle10_HomepageUrl);
            tbBrowserEngine.Text = App.ConfigText(StringId.Mdle_Mdle10_BrowserEngine);
        }
        #endregion
    }
}

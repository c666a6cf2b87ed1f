namespace LorroTra
{
    using System.Windows;
    using System.ComponentModel;

    using LorroTra.X;

    /// <summary>
    /// Class to indicate a WebPage definition
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class WebPageModuleDefinition
    {
        #region Constructors

        /// <summary>
        /// Validates the license of the type
        /// </summary>
        static WebPageModuleDefinition()
        {
            LicenseManager.Validate(typeof(WebPageModuleDefinition));
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public WebPageModuleDefinition()
        {
        }

        #endregion
        
    }
}

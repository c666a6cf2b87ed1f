namespace LorroTra
{
    using System.ComponentModel;

    using LorroTra.X;  

    /// <summary>
    /// Represents the settings for the keyboard in one module
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class ModuleKeyboardSettings
    {
        /// <summary>
        /// Null until first read; the Opacity getter creates it when needed.
        /// </summary>
        private OpacitySettings opacity;

        /// <summary>
        /// Gets or sets the Enabled property
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the Visible property
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Gets or sets the Docked property
        /// </summary>
        public bool Docked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the keyboard can be shown or hidden by the user
        /// </summary>
        public bool CanShowHide { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the keyboard can be docked or undocked by the user
        /// </summary>
        public bool CanDockUndock { get; set; }

        /// <summary>
        /// Gets or sets the layout
        /// </summary>
        public string Layout { get; set; }

        /// <summary>
        /// Gets or sets the OpacitySettings (created on first access)
        /// </summary>
        public OpacitySettings Opacity
        {
            get
            {
                // Lazy creation means readers never get null, even after Opacity has been set to
                // null.
                if (this.opacity == null)
                {
                    this.opacity = new OpacitySettings();
                }

                return this.opacity;
            }
            set
            {
                this.opacity = value;
            }
        }

        /// <summary>
        /// Validates the license of the type
        /// </summary>
        static ModuleKeyboardSettings()
        {
            LicenseManager.Validate(typeof(ModuleKeyboardSettings));
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ModuleKeyboardSettings()
        {
            // By default the keyboard is off and hidden, but once enabled the user may show, hide,
            // dock or undock it.
            this.Enabled = false;
            this.Visible = false;

            this.Docked = true;
            this.CanShowHide = true;
            this.CanDockUndock = true;

            // A null layout is allowed here.
            this.Layout = null;
            // Resets the backing field; the next read of Opacity creates default settings.
            this.Opacity = null;
        }
    }
}

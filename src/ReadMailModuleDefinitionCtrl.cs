 												/*
 												 * Editor control for a read-mail module definition,
 												 * checked against the license once before the type
 												 * is first used. InitializeControl and
 												 * UpdateDefinition both return at once on null, and
 												 * otherwise leave the definition and the control
 												 * unchanged.
 												 */
 												using System.ComponentModel;
 												using System.Windows;
 												using LorroTra.Licensing;
 												
 												namespace LorroTra
 												{
 
 												    [LicenseProvider(typeof(Protection.LicenseProvider))]
 												    public partial class ReadMailModuleDefinitionCtrl
 												    {
 												        static ReadMailModuleDefinitionCtrl()
 												        {
 												            LicenseManager.Validate(typeof(ReadMailModuleDefinitionCtrl));
 												        }
 												
 												        public ReadMailModuleDefinitionCtrl()
 												        {
 												            InitializeComponent();
 												        }
 												
 												        /// <summary>
 												        /// Has the same method pair as
 												        /// VideoPlayerModuleDefinitionCtrl, so callers can
 												        /// load and save either control the same way.
 												        /// </summary>
 												        public void InitializeControl(ModuleDefinition moduleDefinition)
 												        {
 												            if (moduleDefinition == null) return;
 												
 												        }
 												        public void UpdateDefinition(ModuleDefinition moduleDefinition)
 												        {
 												            if (moduleDefinition == null) return;
 												        }
 												    }
 												}

 												/*
 												 * Editor control for the video-player settings of a
 												 * module definition, checked against the license
 												 * once before the type is first used.
 												 * InitializeControl copies the file path, title,
 												 * auto-hide and exit-on-end values into the inputs.
 												 * UpdateDefinition writes the edited values back.
 												 * Both pass the text dictionaries through
 												 * X.Json.Clone. The constructor fills in the labels,
 												 * so they are set before any definition is loaded.
 												 */
 												using System.ComponentModel;
 												using System.Windows;
 												using LorroTra.Licensing;
 												
 												namespace LorroTra
 												{
 												
 												    [LicenseProvider(typeof(Protection.LicenseProvider))]
 												    public partial class VideoPlayerModuleDefinitionCtrl
 												    {
 												        static VideoPlayerModuleDefinitionCtrl()
 												        {
 												            LicenseManager.Validate(typeof(VideoPlayerModuleDefinitionCtrl));
 												        }
 												
 												        public VideoPlayerModuleDefinitionCtrl()
 												        {
 												            InitializeComponent();
 												            // Called from the constructor, so the labels are in
 												            // place before InitializeControl runs.
 												            InitializeStrings();
 												
 												        }
 												
 												        public void InitializeControl(ModuleDefinition moduleDefinition)
 												        {
 												            if (moduleDefinition == null) return;
 												            this.btxtFilePath.TextDictionary = X.Json.Clone<TextDictionary>(moduleDefinition.VideoPlayer.FilePath);
 												            this.btxtVideoTitle.TextDictionary = X.Json.Clone<TextDictionary>(moduleDefinition.VideoPlayer.Title);
 												            this.chbAutoHidePanels.IsChecked = moduleDefinition.VideoPlayer.AutoHidePanels;
 												            this.numAutoHideInterval.Value = (int)moduleDefinition.VideoPlayer.AutoHideInterval;
 												            this.chbExitOnMediaEnded.IsChecked = moduleDefinition.VideoPlayer.ExitOnMediaEnded;
 												
 												            // For a plain VideoPlayer module the auto-hide
 												            // inputs are hidden but still loaded above, so
 												            // UpdateDefinition writes back the values loaded
 												            // here.
 												            if (moduleDefinition.Type == ModuleType.VideoPlayer)
 												            {
 												                this.chbAutoHidePanels.Visibility = Visibility.Collapsed;
 												                this.tbAutoHideInterval.Visibility = Visibility.Collapsed;
 												                this.numAutoHideInterval.Visibility = Visibility.Collapsed;
 												                this.tbAutoHideUnit.Visibility = Visibility.Collapsed;
 												            }
 												
 												        }
 												        /// <summary>
 												        /// Reverses InitializeControl: it does nothing on
 												        /// null and otherwise overwrites all five
 												        /// video-player fields that InitializeControl loaded.
 												        /// </summary>
 												        public void UpdateDefinition(ModuleDefinition moduleDefinition)
 												        {
 												
 												            if (moduleDefinition == null) return;
 												            moduleDefinition.VideoPlayer.FilePath = X.Json.Clone<TextDictionary>(this.btxtFilePath.TextDictionary);
 												            moduleDefinition.VideoPlayer.Title = X.Json.Clone<TextDictionary>(this.btxtVideoTitle.TextDictionary);
 												            // IsChecked.Value requires both checkboxes to hold
 												            // true or false; a null state would throw here.
 												            moduleDefinition.VideoPlayer.AutoHidePanels = this.chbAutoHidePanels.IsChecked.Value;
 												            // An empty numeric box keeps the stored interval:
 												            // with 10 stored and the box cleared, the definition
 												            // still holds 10 afterwards.
 												            moduleDefinition.VideoPlayer.AutoHideInterval = this.numAutoHideInterval.Value ?? moduleDefinition.VideoPlayer.AutoHideInterval;
 												            moduleDefinition.VideoPlayer.ExitOnMediaEnded = this.chbExitOnMediaEnded.IsChecked.Value;
 												
 												
 												        }
 												        public void InitializeStrings()
 												        {
 												            this.tbTitle.Text = App.ConfigText("video_player_title");
 												            this.tbVideoTitle.Text = App.ConfigText("video_player_title_name");
 												            this.tbFilePath.Text = App.ConfigText("video_player_file_path");
 												            this.chbAutoHidePanels.Content = App.ConfigText("video_player_autohide");
 												            this.tbAutoHideInterval.Text = App.ConfigText("video_player_autohide_interval");
 												            this.tbAutoHideUnit.Text = App.ConfigText("video_player_autohide_unit");
 												            this.chbExitOnMediaEnded.Content = App.ConfigText("video_player_exit_on_media_ended");
 												        }
 												
 												    }
 												}

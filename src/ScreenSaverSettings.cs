using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace LorroTra
{
    /// <summary>
    /// The kiosk's screen saver: what it shows (Type), after how many idle seconds (Interval), and
    /// the parameters of each kind. Play starts it; ScreenSaverClosed tells the app window when
    /// it has ended.
    /// </summary>
    public class ScreenSaverSettings
    {
        private RunScrFileParams runScrFile = null;
        private ImagesFromDirectoryParams imagesFromDirectory = null;

        public event EventHandler ScreenSaverClosed;

        public ScreenSaverSettings()
        {
            Type = ScreenSaverType.None;
            Interval = 60;
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public ScreenSaverType Type { get; set; }

        public double Interval { get; set; }

        public RunScrFileParams RunScrFile
        {
            get { if (runScrFile == null) runScrFile = new RunScrFileParams(); return runScrFile; }
            set { runScrFile = value; }
        }

        public ImagesFromDirectoryParams ImagesFromDirectory
        {
            get { if (imagesFromDirectory == null) imagesFromDirectory = new ImagesFromDirectoryParams(); return imagesFromDirectory; }
            set { imagesFromDirectory = value; }
        }

        /// <summary>
        /// Starts the screen saver of the chosen type; true when one was started.
        /// </summary>
        public bool Play()
        {
            try
            {
                switch (Type)
                {
                    case ScreenSaverType.Player:
                        return ShowWindow(new PlayerAppWindow(true));
                    case ScreenSaverType.ImagesFromDirectory:
                        return ShowWindow(new PhotoGalleryScreenSaverWindow(App.GetAbsoluteFilePath(ImagesFromDirectory.Dir.Value)));
                    case ScreenSaverType.RunScrFile:
                        string filePath = App.GetAbsoluteFilePath(RunScrFile.FilePath.Value);
                        if (!X.IO.FileExists(filePath)) return false;
                        Process proc = new Process();
                        proc.StartInfo = new ProcessStartInfo(filePath, "/s") { UseShellExecute = true };
                        proc.EnableRaisingEvents = true;
                        proc.Exited += (s, e) => Application.Current.Dispatcher.BeginInvoke(new Action(OnScreenSaverClosed));
                        App.Logger.Report(AppLoggerEventType.ScreenSaver, filePath, true);
                        return proc.Start();
                }
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
            return false;
        }

        private bool ShowWindow(Window wnd)
        {
            wnd.Closed += (s, e) => OnScreenSaverClosed();
            App.Logger.Report(AppLoggerEventType.ScreenSaver, Type.ToString(), true);
            wnd.Show();
            return true;
        }

        private void OnScreenSaverClosed()
        {
            var evh = ScreenSaverClosed;
            if (evh != null) evh(this, EventArgs.Empty);
        }

        /// <summary>
        /// The files of the user area the screen saver names.
        /// </summary>
        public List<string> GetUserFiles()
        {
            List<string> result = new List<string>();
            result.AddRange(RunScrFile.FilePath.GetUserFiles());
            result.AddRange(ImagesFromDirectory.Dir.GetUserFiles());
            return result;
        }
    }

    /// <summary>
    /// The screen saver file (.scr) a RunScrFile screen saver runs.
    /// </summary>
    public class RunScrFileParams
    {
        private TextDictionary filePath = null;

        public TextDictionary FilePath
        {
            get { if (filePath == null) filePath = new TextDictionary(); return filePath; }
            set { filePath = value; }
        }
    }

    /// <summary>
    /// The folder an ImagesFromDirectory screen saver shows, and the seconds each image stays.
    /// </summary>
    public class ImagesFromDirectoryParams
    {
        private TextDictionary dir = null;

        public ImagesFromDirectoryParams()
        {
            DisplayTime = 5;
        }

        public TextDictionary Dir
        {
            get { if (dir == null) dir = new TextDictionary(); return dir; }
            set { dir = value; }
        }

        public double DisplayTime { get; set; }
    }
}

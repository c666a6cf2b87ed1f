using LorroTra.X;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace LorroTra
{
  /// <summary>
  /// Describes an external program that web content can launch; at most one process per instance is
  /// tracked at a time.
  /// </summary>
  public class WebExplorerApplication : INotifyPropertyChanged
  {
    private Process Process = default;

    #region Enabled

    private bool EnabledValue = false;
    public bool Enabled
    {
      get
      {
        return EnabledValue;
      }
      set
      {
        EnabledValue = value;
        NotifyPropertyChanged("Enabled");
      }
    }

    #endregion

    #region TitleDictionary

    private TextDictionary TitleDictionaryValue = null;
    public TextDictionary TitleDictionary
    {
      get
      {
        if (TitleDictionaryValue is null)
          TitleDictionaryValue = new TextDictionary();
        return TitleDictionaryValue;
      }
      set
      {
        TitleDictionaryValue = value;
        NotifyPropertyChanged("TitleDictionary");
      }
    }

    #endregion

    #region Title

    /// <summary>
    /// Celý název spusteného programu.
    /// </summary>
    [JsonIgnore]
    public string Title
    {
      get
      {
        // With no value for the current language, the configured default title is shown instead.
        if (TitleDictionary.Value.IsEmpty())
          return App.ConfigText("WebExplorer_AppDefaultTitle");
        else
          return TitleDictionary.Value;
      }
    }
    #endregion

    #region ImageFileName

    private string ImageFileNameValue = default;
    public string ImageFileName
    {
      get
      {
        return ImageFileNameValue;
      }
      set
      {
        ImageFileNameValue = value;
        NotifyPropertyChanged("ImageFileName");
      }
    }


    #endregion

    #region FileName

    private TextDictionary FileNameValue = null;
    public TextDictionary FileName
    {
      get
      {
        if (FileNameValue is null)
          FileNameValue = new TextDictionary();
        return FileNameValue;
      }
      set
      {
        FileNameValue = value;
        NotifyPropertyChanged("FileName");
      }
    }

    #endregion

    #region FileNameTitle

    /// <summary>
    /// Cesta k programu nebo dokumentaci
    /// </summary>
    [JsonIgnore]
    public string FileNameTitle
    {
      get
      {
        if (FileName.Value.IsEmpty())
          return App.ConfigText("WebExplorer_AppDefaultTitle");
        else
          return FileName.Value;
      }
    }

    #endregion

    #region Arguments

    private TextDictionary ArgumentsValue = null;
    /// <summary>
    /// Argumenty aplikace
    /// </summary>
    public TextDictionary Arguments
    {
      get
      {
        if (ArgumentsValue is null)
          ArgumentsValue = new TextDictionary();
        return ArgumentsValue;
      }
      set
      {
        ArgumentsValue = value;
        NotifyPropertyChanged("Arguments");
      }
    }

    #endregion

    #region ArgumentsTitle

    [JsonIgnore]
    public string ArgumentsTitle
    {
      get
      {
        if (Arguments.Value.IsEmpty())
          return App.ConfigText("WebExplorer_AppDefaultTitle");
        else
          return Arguments.Value;
      }
    }

    #endregion

    #region WorkingDirectory

    private TextDictionary WorkingDirectoryValue = null;
    /// <summary>
    /// Pracovní složka
    /// </summary>
    public TextDictionary WorkingDirectory
    {
      get
      {
        if (WorkingDirectoryValue is null)
          WorkingDirectoryValue = new TextDictionary();
        return WorkingDirectoryValue;
      }
      set
      {
        WorkingDirectoryValue = value;
        NotifyPropertyChanged("WorkingDirectory");
      }
    }

    #endregion

    #region WorkingDirectoryTitle

    [JsonIgnore]
    public string WorkingDirectoryTitle
    {
      get
      {
        if (WorkingDirectory.Value.IsEmpty())
          return App.ConfigText("WebExplorer_AppDefaultTitle");
        else
          return WorkingDirectory.Value;
      }
    }

    #endregion

    #region WindowStyle

    private ProcessWindowStyle WindowStyleValue = ProcessWindowStyle.Normal;
    /// <summary>
    /// Způsob zobrazení aplikace.
    /// </summary>
    public ProcessWindowStyle WindowStyle
    {
      get
      {
        return WindowStyleValue;
      }
      set
      {
        WindowStyleValue = value;
        NotifyPropertyChanged("WindowStyle");
      }
    }

    #endregion

    #region UseShellExecute

    private bool UseShellExecuteValue = false;
    /// <summary>
    /// Nastavení True způsobí, že se aplikace spustí ve shellu.
    /// </summary>
    public bool UseShellExecute
    {
      get
      {
        return UseShellExecuteValue;
      }
      set
      {
        UseShellExecuteValue = value;
        NotifyPropertyChanged("UseShellExecute");
      }
    }

    #endregion

    #region CloseAfterAutoBack

    /// <summary>
    /// Not raised through PropertyChanged, unlike the other settable properties.
    /// </summary>
    private bool CloseAfterAutoBackValue = true;
    /// <summary>
    /// Nastavení True způsobí, že se aplikace zavře po automatickém návratu z tohoto automatického okna.
    /// </summary>
    public bool CloseAfterAutoBack
    {
      get
      {
        return CloseAfterAutoBackValue;
      }
      set
      {
        CloseAfterAutoBackValue = value;
      }
    }

    #endregion

    #region OpenApps

    /// <summary>
    /// Shared by all instances; KillApps closes the programs collected here.
    /// </summary>
    private static List<WebExplorerApplication> OpenAppsValue = default;
    /// <summary>
    /// Aplikace otevřené z webového obsahu načteného v této aplikaci.
    /// </summary>
    [JsonIgnore]
    public static List<WebExplorerApplication> OpenApps
    {
      get
      {
        if (OpenAppsValue is null)
          OpenAppsValue = new List<WebExplorerApplication>();
        return OpenAppsValue;
      }
      set
      {
        OpenAppsValue = value;
      }
    }

    #endregion

    #region PropertyChanged

    public event PropertyChangedEventHandler PropertyChanged;

    private void NotifyPropertyChanged(string propertyName = "")
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion

    #region Methods

    public List<string> GetUserFiles()
    {
      List<string> result = new List<string>();
      if (App.IsUserFilePath(ImageFileName))
        result.Add(App.GetAbsoluteFilePath(ImageFileName));
      return result;
    }

    public bool Execute(bool addToOpenApps)
    {
      // While the program is still running, it is brought to the front rather than started again;
      // false then means nothing new was launched.
      if (!(Process is null))
      {
        Win32Api.SetForegroundWindow(Process.MainWindowHandle);
        return false;
      }

      if (X.String.IsEmpty(FileName.Value))
        return false;

      try
      {
        Process = new Process();
        Process.EnableRaisingEvents = true;
        // Both the file name and the working directory pass through GetAbsoluteFilePath, so
        // relative configured paths resolve the same way.
        Process.StartInfo.FileName = App.GetAbsoluteFilePath(FileName.Value);
        Process.StartInfo.Arguments = Arguments.Value;
        Process.StartInfo.WindowStyle = WindowStyle;
        Process.StartInfo.WorkingDirectory = App.GetAbsoluteFilePath(WorkingDirectory.Value);
        Process.StartInfo.UseShellExecute = UseShellExecute;
        bool result = Process.Start();
        // An instance is added to OpenApps only after a successful start, so KillApps never sees a
        // process that failed to launch.
        if (result && addToOpenApps)
          OpenApps.Add(this);
        // Exited is raised only because EnableRaisingEvents was set above; the handler clears
        // Process so the next Execute starts a fresh one.
        if (result)
          Process.Exited += new EventHandler(Process_Exited);
        else
        {
          Process.Dispose();
          Process = null;
        }
        return result;
      }
      catch (Exception e)
      {
        App.ReportException(e);
        Process?.Dispose();
        Process = null;
        return false;
      }
    }

    public void Kill(bool removeFromOpenApps)
    {
      if (Process is null)
        return;
      try
      {
        // Unhooked before Kill so the Exited handler cannot clear Process while it is still being
        // disposed here.
        Process.Exited -= new EventHandler(Process_Exited);
        Process.Kill();
        if (removeFromOpenApps)
          OpenApps.Remove(this);
        Process.Dispose();
        Process = null;
      }
      catch (Exception e)
      {
        App.ReportException(e);
      }
    }

    public static void KillApps(bool alwaysKill)
    {
      int count = OpenApps.Count;
      // Iterates backwards because Kill(true) removes the item from OpenApps during the loop.
      for (int i = count - 1; i >= 0; i--)
        if (alwaysKill || OpenApps[i].CloseAfterAutoBack)
          OpenApps[i].Kill(true);
    }

    private void Process_Exited(object sender, EventArgs e)
    {
      // Runs on a thread-pool thread and only drops the reference; the process object is not
      // disposed here.
      Process = null;
    }

    #endregion
  }
}

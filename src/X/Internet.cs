/*
 * Static helpers for Internet Explorer settings and network access. They read the IE version from
 * the registry, write per-application IE feature values under the current user, check a host name,
 * build search URLs, clear IE browsing data through RunDll32 and download files over FTP.
 * SetBrowserSettings chooses the value it writes from GetIEMajorVersion, which parses
 * GetIEVersionAsString.
 */
using LorroTra;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace LorroTra.X
{
  [LicenseProvider(typeof(Protection.LicenseProvider))]
  public static class Internet
  {
    /// <summary>Ustawienia przeglądarki.</summary>
    /// <param name="appFileName">Na przykład: IeControl.exe</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetBrowserSettings(string appFileName)
    {
      // A major version of 7 or less, including the 0 returned when no version can be read, writes
      // nothing.
      int iemajorVersion = Internet.GetIEMajorVersion();
      if (iemajorVersion <= 7)
        return;
      // For example, version 8 gives 8888 and version 11 gives 11001. Any version above 11 keeps
      // 7000.
      int num = 7000;
      if (iemajorVersion == 8)
        num = 8888;
      else if (iemajorVersion == 9)
        num = 9999;
      else if (iemajorVersion == 10)
        num = 10001;
      else if (iemajorVersion == 11)
        num = 11001;
      RegistryKey registryKey = null;
      try
      {
        // CreateSubKey opens or creates the key under the current user, and each key is closed
        // before the variable is reused.
        registryKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION");
        registryKey.SetValue(appFileName, num, RegistryValueKind.DWord);
        registryKey.Close();
        registryKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_AJAX_CONNECTIONEVENTS");
        registryKey.SetValue(appFileName, 1, RegistryValueKind.DWord);
        registryKey.Close();
      }
      catch (Exception ex)
      {
        App.ReportException(ex);
      }
      finally
      {
        registryKey?.Close();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetIEVersionAsString()
    {
      string s = null;
      RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Internet Explorer");
      if (key != null)
      {
        // Returns null when the key is missing, or "" when it has no svcVersion value.
        s = (string) key.GetValue("svcVersion", "");
        key.Close();
      }
      return s;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int GetIEMajorVersion()
    {
      // Takes the text before the first dot, so "11.0.9600.1" yields 11. A missing version or a
      // non-numeric first part gives 0.
      string iEversionAsString = Internet.GetIEVersionAsString();
      if (String.IsEmpty(iEversionAsString))
        return 0;
      string[] strArray = iEversionAsString.Split(".".ToCharArray());
      if (strArray.Length == 0)
        return 0;
      int result = 0;
      return Int32.TryParse(strArray[0], out result) ? result : 0;
    }

    public static bool IsInternetConnection
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        Win32Api.InternetGetConnectedStateFlags stateFlags;
        return Win32Api.InternetGetConnectedState(out stateFlags, 0);
      }
    }

    /// <summary>Sprawdza czy ciąg znaków jest porawną nazwą hosta (adresem strony www).</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsValidHostName(string url)
    {
      if (String.IsEmpty(url))
        return false;
      try
      {
        // The pattern allows an optional http, https, ftp or ftps scheme. The host is either four
        // dot-separated groups of up to three digits or alphanumeric labels ending in a suffix of
        // 2 to 12 letters. An optional port and path can follow. A regex failure is reported and
        // counts as not valid.
        return Regex.IsMatch(url, "^((ht|f)tp(s?)\\:\\/\\/)?([a-z]{2,3}(\\-[a-z]{2,3})?\\.)*(\\d{1,3}\\.\\d{1,3}\\.\\d{1,3}\\.\\d{1,3}|([a-zA-Z0-9](-*[a-zA-Z0-9]+)*\\.)+[a-zA-Z]{2,12})(:[0-9]{1,5})?(\\/.*)?$");
      }
      catch (Exception ex)
      {
        App.ReportException(ex);
        return false;
      }
    }

    /// <summary>Pobiera adres do wyszukiwarki.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetSearchUrl(string phrase, WebSearchProvider searchEngine)
    {
      if (String.IsEmpty(phrase))
        return null;
      // The phrase is escaped before formatting; an unlisted provider gives null.
      switch (searchEngine)
      {
        case WebSearchProvider.Bing:
          return string.Format(C.SearchEngine.Bing, Uri.EscapeDataString(phrase));
        case WebSearchProvider.Google:
          return string.Format(C.SearchEngine.Google, Uri.EscapeDataString(phrase));
        case WebSearchProvider.Yahoo:
          return string.Format(C.SearchEngine.Yahoo, Uri.EscapeDataString(phrase));
        default:
          return null;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ClearIECache()
    {
      Process.Start("RunDll32.exe", "InetCpl.cpl,ClearMyTracksByProcess");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ClearIECache(BrowsingHistorySettings settings)
    {
      if (settings == null)
        return;
      // The caller waits on the task, so the method blocks until Process.Start returns. Exceptions
      // are caught inside the task.
      Task task = new Task((Action) (() =>
      {
        try
        {
          // For example, All gives 511, AllEx gives 4607 and Selected gives 256 plus Elements. Any
          // other option starts nothing.
          int num = 256;
          if (settings.Options == BrowsingHistoryOptions.All)
            num += 255;
          else if (settings.Options == BrowsingHistoryOptions.AllEx)
            num += 4351;
          else if (settings.Options == BrowsingHistoryOptions.Selected)
            num += (int) settings.Elements;
          else
            return;
          Process.Start("RunDll32.exe", string.Format("InetCpl.cpl,ClearMyTracksByProcess {0}", num));
        }
        catch (Exception ex)
        {
          string message = ex.Message;
        }
      }));
      task.Start();
      task.Wait();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool GetFileFromFTP(
      string host,
      string user,
      string password,
      string remoteFile,
      string localFile)
    {
      try
      {
        string lower = host.Trim().ToLower();
        if (string.IsNullOrWhiteSpace(lower))
          return false;
        if (!lower.StartsWith("ftp://") && !lower.StartsWith("sftp://"))
          lower = "ftp://" + lower;
        FtpWebRequest request = (FtpWebRequest) WebRequest.Create(lower + "/" + remoteFile.Trim());
        request.Method = "RETR";
        request.UsePassive = false;
        request.UseBinary = true;
        request.Credentials = new NetworkCredential(user, password);
        FtpWebResponse response = (FtpWebResponse) request.GetResponse();
        Stream responseStream = response.GetResponseStream();
        // FileMode.Create overwrites any existing file, and the loop copies 2048-byte blocks until
        // Read returns 0.
        FileStream fileStream = new FileStream(localFile, FileMode.Create);
        int num1 = 2048;
        byte[] buffer = new byte[num1];
        for (int count = responseStream.Read(buffer, 0, num1); count > 0; count = responseStream.Read(buffer, 0, num1))
          fileStream.Write(buffer, 0, count);
        fileStream.Close();
        response.Close();
        return true;
      }
      catch (Exception ex)
      {
        App.ReportException(ex);
        return false;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static Internet() => LicenseManager.Validate(typeof (Internet));
  }
}

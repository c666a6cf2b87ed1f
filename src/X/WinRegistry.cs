using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;
using System.Management;

namespace LorroTra.X
{
  [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
  public static class WinRegistry
  {
    #region Basic read and write functions
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool Write<T>(RegistryKey root, string regKeyName, string valueName, T value)
    {
      // Null root or empty key or value names are rejected before any registry access.
      if (root == null || string.IsNullOrEmpty(regKeyName) || string.IsNullOrEmpty(valueName))
        return false;

      RegistryKey key = null;
      try
      {
        // A 32-bit process on a 64-bit OS is redirected to the 32-bit registry view, so the root
        // is reopened in the 64-bit view. Reads and writes then hit the same keys a 64-bit
        // Explorer or Winlogon sees.
        if (Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess)
        {
          //原来得到了32位兼容的，但需要64位的  
          //得到RegistryKey的根  
          RegistryHive rHive = RegistryHive.CurrentUser;
          // RegistryKey offers no hive property here, so the hive is found by comparing against
          // the static roots. Any other root falls back to CurrentUser, which silently retargets
          // the write.
          if (root == Registry.LocalMachine)
            rHive = RegistryHive.LocalMachine;
          else if (root == Registry.CurrentUser)
            rHive = RegistryHive.CurrentUser;
          else if (root == Registry.ClassesRoot)
            rHive = RegistryHive.ClassesRoot;
          else if (root == Registry.CurrentConfig)
            rHive = RegistryHive.CurrentConfig;
          else if (root == Registry.PerformanceData)
            rHive = RegistryHive.PerformanceData;
          else if (root == Registry.Users)
            rHive = RegistryHive.Users;


          // The parent base key is never closed; only the subkey below it is closed in the finally
          // block.
          RegistryKey parent = RegistryKey.OpenBaseKey(rHive, RegistryView.Registry64);
          // CreateSubKey opens the key if it exists and creates any missing path segments, so a
          // write never fails just because the key is absent.
          key = parent.CreateSubKey(regKeyName);
        }
        else
        {
          key = root.CreateSubKey(regKeyName);
        }

        // SetValue picks the registry type from the runtime type of value: an int becomes a DWORD
        // and a string becomes REG_SZ.
        if (key != null)
          key.SetValue(valueName, value);
        // Returns true even when key is null and nothing was written; false only means the
        // arguments were rejected or an exception was thrown.
        return true;
      }
      catch (Exception ex)
      {
        // Errors are reported and swallowed; callers only see the false result.
        App.ReportException(ex);
        return false;
      }
      finally
      {
        if (key != null)
          key.Close();
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static T Read<T>(RegistryKey root, string regKeyName, string valueName, T defaultValue)
    {
      // Invalid arguments yield the default rather than an exception.
      if (root == null || string.IsNullOrEmpty(regKeyName) || string.IsNullOrEmpty(valueName))
        return defaultValue;

      RegistryKey key = null;
      try
      {
        // Same view redirection as in Write, so both methods address the same physical key.
        if (Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess)
        {
          //原来得到了32位兼容的，但需要64位的  
          //得到RegistryKey的根  
          RegistryHive rHive = RegistryHive.CurrentUser;
          if (root == Registry.LocalMachine)
            rHive = RegistryHive.LocalMachine;
          else if (root == Registry.CurrentUser)
            rHive = RegistryHive.CurrentUser;
          else if (root == Registry.ClassesRoot)
            rHive = RegistryHive.ClassesRoot;
          else if (root == Registry.CurrentConfig)
            rHive = RegistryHive.CurrentConfig;
          else if (root == Registry.PerformanceData)
            rHive = RegistryHive.PerformanceData;
          else if (root == Registry.Users)
            rHive = RegistryHive.Users;


          RegistryKey parent = RegistryKey.OpenBaseKey(rHive, RegistryView.Registry64);
          // Opened read-only, so a missing key returns null here instead of being created.
          key = parent.OpenSubKey(regKeyName);
        }
        else
        {
          key = root.OpenSubKey(regKeyName, false);
        }

        // A missing key is treated like a missing value and yields the default.
        if (key == null) return defaultValue;
        // The cast requires the stored type to match T. A DWORD read as string, or a string read
        // as int, throws InvalidCastException; that is caught below, reported, and the default is
        // returned.
        return (T)key.GetValue(valueName, defaultValue);
      }
      catch (Exception ex)
      {
        App.ReportException(ex);
        return defaultValue;
      }
      finally
      {
        if (key != null)
          key.Close();
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool WriteInt(RegistryKey root, string regKeyName, string valueName, int value)
    {
      return Write(root, regKeyName, valueName, value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool WriteBool(RegistryKey root, string regKeyName, string valueName, bool value)
    {
      // Writing 1 or 0 as an int keeps the value a DWORD, the form Windows policy values use and
      // the form ReadBool expects.
      return Write(root, regKeyName, valueName, value ? 1 : 0);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool WriteString(RegistryKey root, string regKeyName, string valueName, string value)
    {
      return Write(root, regKeyName, valueName, value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static int ReadInt(RegistryKey root, string regKeyName, string valueName, int defaultValue=0)
    {
      return Read(root, regKeyName, valueName, defaultValue);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool ReadBool(RegistryKey root, string regKeyName, string valueName, bool defaultValue=false)
    {
      // Booleans are stored as DWORD 0 or 1, and any non-zero value reads as true. The default is
      // passed as 0 or 1 so the cast to int succeeds when the value is absent.
      return Read(root, regKeyName, valueName, defaultValue ? 1 : 0) == 0 ? false : true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string ReadString(RegistryKey root, string regKeyName, string valueName, string defaultValue=null)
    {
      return Read(root, regKeyName, valueName, defaultValue);
    }

    #endregion

    #region HKCU read and write functions
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool HKCU_WriteInt(string regKeyName, string valueName, int value)
    {
      return WriteInt(Registry.CurrentUser, regKeyName, valueName, value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool HKCU_WriteBool(string regKeyName, string valueName, bool value)
    {
      return WriteBool(Registry.CurrentUser, regKeyName, valueName, value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool HKCU_WriteString(string regKeyName, string valueName, string value)
    {
      return WriteString(Registry.CurrentUser, regKeyName, valueName, value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static int HKCU_ReadInt(string regKeyName, string valueName, int defaultValue=0)
    {
      return ReadInt(Registry.CurrentUser, regKeyName, valueName, defaultValue);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool HKCU_ReadBool(string regKeyName, string valueName, bool defaultValue=false)
    {
      return ReadBool(Registry.CurrentUser, regKeyName, valueName, defaultValue);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string HKCU_ReadString(RegistryKey root, string regKeyName, string valueName, string defaultValue=null)
    {
      return ReadString(Registry.CurrentUser, regKeyName, valueName, defaultValue);
    }

    #endregion

    #region Windows group policy read/write functions

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool WindowsPolicy_WriteInt(RegistryKey root, string valueName, int value, WindowsPolicyFolder folder)
    {
      // The folder enum name becomes the last path segment. For example,
      // WindowsPolicyFolder.Explorer yields
      // Software\Microsoft\Windows\CurrentVersion\Policies\Explorer.
      return WriteInt(root, string.Format(@"Software\Microsoft\Windows\CurrentVersion\Policies\{0}", folder), valueName, value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool WindowsPolicy_WriteBool(RegistryKey root, string valueName, bool value, WindowsPolicyFolder folder)
    {
      return WriteBool(root, string.Format(@"Software\Microsoft\Windows\CurrentVersion\Policies\{0}", folder), valueName, value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static int WindowsPolicy_ReadInt(RegistryKey root, string valueName, WindowsPolicyFolder folder, int defaultValue = 0)
    {
      return ReadInt(root, string.Format(@"Software\Microsoft\Windows\CurrentVersion\Policies\{0}", folder), valueName, defaultValue);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool WindowsPolicy_ReadBool(RegistryKey root, string valueName, WindowsPolicyFolder folder, bool defaultValue = false)
    {
      return ReadBool(root, string.Format(@"Software\Microsoft\Windows\CurrentVersion\Policies\{0}", folder), valueName, defaultValue);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool HKCU_WindowsPolicy_WriteInt(string valueName, int value, WindowsPolicyFolder folder)
    {
      return WriteInt(Registry.CurrentUser, string.Format(@"Software\Microsoft\Windows\CurrentVersion\Policies\{0}", folder), valueName, value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool HKCU_WindowsPolicy_WriteBool(string valueName, bool value, WindowsPolicyFolder folder)
    {
      return WriteBool(Registry.CurrentUser, string.Format(@"Software\Microsoft\Windows\CurrentVersion\Policies\{0}", folder), valueName, value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static int HKCU_WindowsPolicy_ReadInt(string valueName, WindowsPolicyFolder folder, int defaultValue = 0)
    {
      return ReadInt(Registry.CurrentUser, string.Format(@"Software\Microsoft\Windows\CurrentVersion\Policies\{0}", folder), valueName, defaultValue);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool HKCU_WindowsPolicy_ReadBool(string valueName, WindowsPolicyFolder folder, bool defaultValue = false)
    {
      return ReadBool(Registry.CurrentUser, string.Format(@"Software\Microsoft\Windows\CurrentVersion\Policies\{0}", folder), valueName, defaultValue);
    }
    #endregion

    /// <summary>
    /// Makes sure the keys that later reads and writes touch exist, so policy reads see an existing
    /// key.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void InitSystemRegistry()
    {
      //LorroTra
      InitRegistry(Registry.CurrentUser, @"Software\LorroTra");
      //系统
      InitRegistry(Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer");
      //组策略
      InitRegistry(Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Policies\System");
      //BlockAccess个性化设置
      InitRegistry(Registry.CurrentUser, @"Software\Policies\Microsoft\Windows\System");
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void InitRegistry(RegistryKey root, string regKeyName)
    {
      if (root == null || string.IsNullOrEmpty(regKeyName))
        return;
      RegistryKey key = null;
      try
      {
        if (Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess)
        {
          //原来得到了32位兼容的，但需要64位的  
          //得到RegistryKey的根  
          RegistryHive rHive = RegistryHive.CurrentUser;
          if (root == Registry.LocalMachine)
            rHive = RegistryHive.LocalMachine;
          else if (root == Registry.CurrentUser)
            rHive = RegistryHive.CurrentUser;
          else if (root == Registry.ClassesRoot)
            rHive = RegistryHive.ClassesRoot;
          else if (root == Registry.CurrentConfig)
            rHive = RegistryHive.CurrentConfig;
          else if (root == Registry.PerformanceData)
            rHive = RegistryHive.PerformanceData;
          else if (root == Registry.Users)
            rHive = RegistryHive.Users;
          RegistryKey parent = RegistryKey.OpenBaseKey(rHive, RegistryView.Registry64);
          // Creating an existing key is harmless, so this can run at every start.
          key = parent.CreateSubKey(regKeyName);
        }
        else
        {
          key = root.CreateSubKey(regKeyName);
        }
      }
      catch (Exception ex)
      {
        App.ReportException(ex);
      }
      finally
      {
        if (key != null)
          key.Close();
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool IsAppAsShell(AppType appType)
    {
      if (appType == AppType.None)
        return false;

      // The per-user Winlogon Shell value is compared as an exact string against the full binary
      // path, so a path that differs only in case or form counts as not the shell.
      string shellApp = Read(Registry.CurrentUser, @"Software\Microsoft\Windows NT\CurrentVersion\Winlogon", "Shell", (string)null);
      string app = App.Folders.GetBinFilePath(App.GetAppExeFileName(appType));
      // object.Equals also returns false when the value is absent, because null never equals a
      // path.
      return object.Equals(shellApp, app);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool SetAppAsShell(AppType appType, bool isAsShell)
    {
      if (appType == AppType.None)
        return false;

      try
      {
        string app = null;
        if (isAsShell)
        {
          app = App.Folders.GetBinFilePath(App.GetAppExeFileName(appType));
        }
        else
        {
          // Turning the shell off writes explorer.exe as a plain name rather than removing the
          // value.
          app = @"explorer.exe";
        }
        // The result of Write is returned; exceptions inside Write are already caught there, so
        // the outer catch only covers path lookup.
        return Write(Registry.CurrentUser, @"Software\Microsoft\Windows NT\CurrentVersion\Winlogon", "Shell", app);
      }
      catch (Exception ex)
      {
        App.ReportException(ex);
        return false;
      }
    }

    #region WindowsExplorerPolicy
    /// <summary>
    /// 禁用Win组合键
    /// </summary>
    public static bool NoWinKeys
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return WinRegistry.HKCU_WindowsPolicy_ReadBool("NoWinKeys", WindowsPolicyFolder.Explorer);
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        WinRegistry.HKCU_WindowsPolicy_WriteBool("NoWinKeys", value, WindowsPolicyFolder.Explorer);
      }
    }

    /// <summary>
    /// 禁用ctrl+alt+del
    /// </summary>
    public static bool BlockCAD
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        // True only when every one of the six values reads as set; a single cleared value makes
        // the whole property false.
        return WinRegistry.HKCU_WindowsPolicy_ReadBool("DisableTaskMgr", WindowsPolicyFolder.Explorer)
          && WinRegistry.HKCU_WindowsPolicy_ReadBool("DisableRegistryTools", WindowsPolicyFolder.System)
          && WinRegistry.HKCU_WindowsPolicy_ReadBool("DisableChangePassword", WindowsPolicyFolder.System)
          && WinRegistry.HKCU_WindowsPolicy_ReadBool("DisableLockWorkstation", WindowsPolicyFolder.System)
          && WinRegistry.HKCU_WindowsPolicy_ReadBool("DisableTaskMgr", WindowsPolicyFolder.System)
          && WinRegistry.ReadBool(Registry.LocalMachine, @"Software\Policies\Microsoft\Windows\Personalization", "NoLockScreen");
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        // The values are written one after another, and a failing write only returns false without
        // stopping the rest, so the set can end up partly applied.
        try
        {
          WinRegistry.HKCU_WindowsPolicy_WriteBool("DisableTaskMgr", value, WindowsPolicyFolder.Explorer);
          WinRegistry.HKCU_WindowsPolicy_WriteBool("DisableRegistryTools", value, WindowsPolicyFolder.System);
          WinRegistry.HKCU_WindowsPolicy_WriteBool("DisableChangePassword", value, WindowsPolicyFolder.System);
          WinRegistry.HKCU_WindowsPolicy_WriteBool("DisableLockWorkstation", value, WindowsPolicyFolder.System);
          WinRegistry.HKCU_WindowsPolicy_WriteBool("DisableTaskMgr", value, WindowsPolicyFolder.System);
          WinRegistry.WriteBool(Registry.LocalMachine, @"Software\Policies\Microsoft\Windows\Personalization", "NoLockScreen", value);
        }
        catch (Exception ex)
        {
          App.ReportException(ex);
        }
      }
    }

    /// <summary>
    /// 禁用任务管理器
    /// </summary>
    public static bool DisableTaskManager
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return WinRegistry.HKCU_WindowsPolicy_ReadBool("DisableTaskMgr", WindowsPolicyFolder.System);
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        WinRegistry.HKCU_WindowsPolicy_WriteBool("DisableTaskMgr", value, WindowsPolicyFolder.System);
      }
    }

    /// <summary>
    /// 禁用CMD
    /// </summary>
    public static bool DisableCMD
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        // This value lives under Software\Policies rather than the CurrentVersion\Policies tree,
        // so it cannot use the policy helpers.
        return WinRegistry.ReadBool(Registry.CurrentUser, @"Software\Policies\Microsoft\Windows\System", "DisableCMD");
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        WinRegistry.WriteBool(Registry.CurrentUser, @"Software\Policies\Microsoft\Windows\System", "DisableCMD", value);
      }
    }

    /// <summary>
    /// 禁用注册表编辑器
    /// </summary>
    public static bool DisableRegistryTools
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return WinRegistry.HKCU_WindowsPolicy_ReadBool("DisableRegistryTools", WindowsPolicyFolder.System);
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        WinRegistry.HKCU_WindowsPolicy_WriteBool("DisableRegistryTools", value, WindowsPolicyFolder.System);
      }
    }

    /// <summary>
    /// 不允许使用桌面上的项目
    /// </summary>
    public static bool NoDesktop
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return WinRegistry.HKCU_WindowsPolicy_ReadBool("NoDesktop", WindowsPolicyFolder.Explorer);
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        WinRegistry.HKCU_WindowsPolicy_WriteBool("NoDesktop", value, WindowsPolicyFolder.Explorer);
      }
    }

    /// <summary>
    /// 阻止从'我的电脑'访问驱动器
    /// </summary>
    public static int NoViewOnDrive
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        // The value is an integer rather than a flag, so it is stored and read as a raw DWORD; 0
        // is returned when it is absent.
        return WinRegistry.HKCU_WindowsPolicy_ReadInt("NoViewOnDrive", WindowsPolicyFolder.Explorer);
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        WinRegistry.HKCU_WindowsPolicy_WriteInt("NoViewOnDrive", value, WindowsPolicyFolder.Explorer);
      }
    }

    /// <summary>
    /// The list reflects the string values stored under the DisallowRun key, in the order the
    /// registry returns their names.
    /// </summary>
    public static List<string> DisallowRun
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        List<string> keyList = new List<string>();
        RegistryKey regKey = null;
        try
        {
          // Opened directly on Registry.CurrentUser, so the 32-to-64-bit view handling of Read and
          // Write does not apply here.
          regKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer\DisallowRun");
          if (regKey != null)
          {
            string[] names = regKey.GetValueNames();
            foreach (string name in names)
            {
              string val = regKey.GetString(name);
              // Empty or whitespace-only entries are skipped.
              if (!string.IsNullOrWhiteSpace(val))
                keyList.Add(val);
            }
          }
        }
        catch (Exception ex)
        {
          App.ReportException(ex);
        }
        finally
        {
          if (regKey != null)
          {
            regKey.Close();
            regKey.Dispose();
          }
        }
        return keyList;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        RegistryKey regKey = null;
        try
        {
          // Every existing entry is deleted before the new list is written, so assigning a list
          // replaces the old one instead of merging with it.
          regKey = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer\DisallowRun");
          if (regKey != null)
          {
            string[] names = regKey.GetValueNames();
            foreach (string name in names)
            {
              regKey.DeleteValue(name);
            }

            // A null or empty list leaves the key with no entries.
            if(value==null || value.Count==0)
            {
              HKCU_WindowsPolicy_WriteInt(@"DisallowRun", 0, WindowsPolicyFolder.Explorer);
            }
            else
            {
              HKCU_WindowsPolicy_WriteInt(@"DisallowRun", 1, WindowsPolicyFolder.Explorer);
              // Entries are named "1", "2", "3" and so on in list order. For example, a three-item
              // list produces the values 1, 2 and 3.
              int count = 1;
              foreach (string val in value)
              {
                regKey.SetValue(string.Format("{0}", count++), val);
              }
            }
          }
        }
        catch (Exception ex)
        {
          App.ReportException(ex);
        }
        finally
        {
          if (regKey != null)
            regKey.Close();
        }
      }
    }
    #endregion

    /// <summary>
    /// The static constructor validates the license before the first use of any member. If
    /// validation throws, the type initializer fails and every later access to WinRegistry throws
    /// TypeInitializationException.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static WinRegistry()
    {
      System.ComponentModel.LicenseManager.Validate(typeof(WinRegistry));
    }
  }

}

/*
 * Describes a drive for display: a label, a root path and a visibility flag, each raising
 * PropertyChanged on every assignment so bound views update. The constructor copies label and path
 * from a DriveInfo, then decides visibility by testing the drive's own bit, derived lazily from
 * its letter by NoViewOnDriveFlag, against a mask the caller passes in.
 */
namespace LorroTra
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.IO;
  using System.Text;
  using System.Runtime.CompilerServices;
  using static Protection.StringTable;

  [LicenseProvider(typeof(Protection.LicenseProvider))]
  public class DriveInfoEx : INotifyPropertyChanged
  {
    static DriveInfoEx( ) => LicenseManager.Validate( typeof( DriveInfoEx ));
    private bool isVisible;
    private string name;
    private string path;
    private int noViewOnDriveFlag;

    public event PropertyChangedEventHandler PropertyChanged;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DriveInfoEx()
    {
      Protection.Runtime.Initialize();
      isVisible = true;
      name = null;
      path = null;
      noViewOnDriveFlag = 0;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public DriveInfoEx(DriveInfo driveInfo, int noViewOnDrive)
    {
      Protection.Runtime.Initialize();
      isVisible = true;
      name = null;
      path = null;
      noViewOnDriveFlag = 0;
      // Reading VolumeLabel throws on a drive that is not ready; CD-ROM drives then get a fixed
      // table string and other drives an empty name.
      try
      {
        Name = driveInfo.VolumeLabel;
      }
      catch
      {
        if (driveInfo.DriveType == DriveType.CDRom)
          Name = Protection.StringTable.Get(4354);
        else
          Name = "";
      }
      try
      {
        Path = driveInfo.Name;
      }
      catch
      {
        Path = driveInfo.Name;
      }
      // Must run after Path is set: with no Path the flag stays 0 and the drive counts as visible.
      IsVisible = IsDriveVisible(noViewOnDrive);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnPropertyChanged(string propertyName = "")
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool IsDriveVisible(int noViewOnDrive)
    {
      // Otherwise the drive is hidden when its bit is set in the mask, e.g. flag 4 with mask 6
      // gives 4 & 6 == 4, so hidden.
      if (NoViewOnDriveFlag == 0)
        return true;
      return !((noViewOnDrive & NoViewOnDriveFlag) == NoViewOnDriveFlag);
    }

    public bool IsVisible
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return isVisible; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        isVisible = value;
        OnPropertyChanged(Protection.StringTable.Get(4242));
      }
    }
    public string Name
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return name; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        name = value;
        OnPropertyChanged(Protection.StringTable.Get(1100));
      }
    }
    public string Path
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return path; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        path = value;
        OnPropertyChanged(Protection.StringTable.Get(4264));
      }
    }
    /// <summary>
    /// Needs a Path of at least two characters; the first two, such as "C:" from "C:\", are
    /// formatted together with Name.
    /// </summary>
    public string Description
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return string.Format(Protection.StringTable.Get(4276), Name, Path.Substring(0, 2)); }
    }

    public int NoViewOnDriveFlag
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // 0 also means not yet computed, so with a blank Path nothing is cached and the check
        // repeats on every read.
        if (noViewOnDriveFlag == 0)
        {
          if (!string.IsNullOrWhiteSpace(Path))
          {
            List<int> flags = new List<int>();
            // Each byte's offset from 65 ('A') picks a slot; offset 0 adds 1 and any other offset
            // appends twice the entry one slot lower, so a run such as "ABC" builds 1, 2, 4.
            byte[] asciiBytes = Encoding.ASCII.GetBytes(Protection.StringTable.Get(4298));
            foreach (byte asciiByte in asciiBytes)
            {
              int i = asciiByte - 65;
              if (i == 0)
                flags.Add(1);
              else
              {
                flags.Add(flags[i - 1] * 2);
              }
            }
            // The upper-cased drive letter indexes that list the same way: with the list above,
            // "C:\" gives 67 - 65 = 2 and so flag 4.
            noViewOnDriveFlag = flags[Encoding.ASCII.GetBytes(Path.Substring(0, 1).ToUpper())[0] - 65];
          }
        }

        return noViewOnDriveFlag;
      }
    }
  }
}

using System;
using System.Threading;

namespace LorroTra
{
  public class FtpStorageImageSender : WatchDogImageSender
  {
    #region FTPSettings

    private FTPSettings FTPSettingsValue = default;
    public FTPSettings FTPSettings
    {
      get
      {
        if (FTPSettingsValue is null)
          FTPSettingsValue = new FTPSettings();
        return FTPSettingsValue;
      }
      set
      {
        FTPSettingsValue = value;
      }
    }

    #endregion

    #region FileNameTemplate

    private string FileNameTemplateValue = "";
    public string FileNameTemplate
    {
      get
      {
        return FileNameTemplateValue;
      }
      set
      {
        FileNameTemplateValue = value;
      }
    }

    #endregion

    #region SendImageImpl

    /// <summary>
    /// Uploads in the background so the caller is not blocked by FTP transfer time.
    /// </summary>
    protected override void SendImageImpl(System.Drawing.Bitmap bitmap)
    {
      if (bitmap is null)
        return;
      DateTime now = DateTime.Now;
      // The name is derived from the template and the capture time, so two images in the same
      // resolution of the template overwrite each other.
      string fileName = UpdateText(FileNameTemplate, now);
      Thread thread = new Thread(new ThreadStart(() =>
      {
        // The bitmap is converted on the new thread, so the caller must not dispose it before the
        // upload starts; failures here are not caught.
        FTPSettings.Send(fileName, bitmap.ToByteArray(ImageFormatType));
      }));
      thread.Start();
    }

    #endregion
  }
}

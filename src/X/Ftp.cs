using System;

namespace LorroTra.X
{
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public static class Ftp
    {
        static Ftp()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(Ftp));
        }

        /// <summary>
        /// Returns false on null input, a failed unlock, connect, directory change or upload, or an
        /// exception. It never throws to the caller.
        /// </summary>
        public static bool SendToFtp(FTPSettings ftpSettings, string remoteFileName, byte[] bytes)
        {
            Chilkat.Ftp2 chilFtp = new Chilkat.Ftp2();

            if (ftpSettings == null) return false;
            if (bytes == null) return false;

            try
            {
                if (!chilFtp.UnlockComponent(C.ChilkatCode.FTP2)) return false;

                chilFtp.Hostname = ftpSettings.Host;
                chilFtp.Username = ftpSettings.UserName;
                chilFtp.Password = ftpSettings.Password;
                chilFtp.Passive = ftpSettings.Passive;
                chilFtp.Port = ftpSettings.Port;

                if (!chilFtp.Connect()) return false;

                // An empty Path uploads into the login directory.
                if (!string.IsNullOrEmpty(ftpSettings.Path))
                {
                    if (!chilFtp.ChangeRemoteDir(ftpSettings.Path)) return false;
                }

                return chilFtp.PutFileFromBinaryData(remoteFileName, bytes);
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return false;
            }
            finally
            {
                // Also runs after an early return, so a connection opened by Connect is closed on
                // every path.
                if ((chilFtp != null) && (chilFtp.IsConnected))
                    chilFtp.Disconnect();
            }
        }
    }
}

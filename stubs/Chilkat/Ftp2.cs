// Stand-in for Chilkat's Ftp2 class: FTP uploads and downloads handed on to the framework's
// FtpWebRequest. Only the members LorroTra calls (settings to and from web kiosks, X.Ftp).
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Chilkat
{
    public class Ftp2
    {
        private string remoteDir = "";
        private Task<bool> asyncTask;
        private readonly StringBuilder asyncLog = new StringBuilder();
        private long asyncBytesSent;
        private long asyncBytesReceived;
        private int uploadRate;
        private int downloadRate;

        public string Hostname { get; set; } = "";
        public string Username { get; set; } = "";
        public string Password { get; set; } = "";
        public int Port { get; set; } = 21;
        public bool Passive { get; set; } = true;

        /// <summary>When set, the next GetFile goes on from the end of a partly received local file.</summary>
        public bool RestartNext { get; set; }

        public bool IsConnected { get; private set; }
        public string LastErrorText { get; private set; } = "";

        public bool AsyncFinished { get { return asyncTask == null || asyncTask.IsCompleted; } }
        public bool AsyncSuccess { get { return asyncTask != null && asyncTask.IsCompleted && asyncTask.Result; } }
        public string AsyncLog { get { lock (asyncLog) return asyncLog.ToString(); } }
        public long AsyncBytesSent { get { return Interlocked.Read(ref asyncBytesSent); } }
        public long AsyncBytesReceived { get { return Interlocked.Read(ref asyncBytesReceived); } }

        /// <summary>Bytes per second of the last or current upload.</summary>
        public int UploadTransferRate { get { return uploadRate; } }

        /// <summary>Bytes per second of the last or current download.</summary>
        public int DownloadTransferRate { get { return downloadRate; } }

        public bool UnlockComponent(string unlockCode)
        {
            return true;
        }

        /// <summary>Logs in by asking the server for its working directory.</summary>
        public bool Connect()
        {
            try
            {
                using (FtpWebResponse response = (FtpWebResponse)CreateRequest("", WebRequestMethods.Ftp.PrintWorkingDirectory).GetResponse())
                {
                }
                IsConnected = true;
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                IsConnected = false;
                return false;
            }
        }

        public bool Disconnect()
        {
            IsConnected = false;
            return true;
        }

        /// <summary>Later file names are taken relative to this directory.</summary>
        public bool ChangeRemoteDir(string dir)
        {
            string newDir = dir.StartsWith("/") ? dir.Trim('/') : Combine(remoteDir, dir.Trim('/'));
            try
            {
                using (FtpWebResponse response = (FtpWebResponse)CreateRequest(newDir + "/", WebRequestMethods.Ftp.ListDirectory).GetResponse())
                {
                }
                remoteDir = newDir;
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        public bool PutFileFromBinaryData(string remoteFileName, byte[] data)
        {
            try
            {
                Upload(new MemoryStream(data), remoteFileName);
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        public bool GetFile(string remoteFileName, string localFilePath)
        {
            try
            {
                Download(remoteFileName, localFilePath);
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        /// <summary>Starts the upload in the background; AsyncFinished tells when it is over.</summary>
        public bool AsyncPutFileStart(string localFilePath, string remoteFileName)
        {
            if (!File.Exists(localFilePath))
            {
                LastErrorText = "Local file not found: " + localFilePath;
                return false;
            }
            StartAsync(() => Upload(File.OpenRead(localFilePath), remoteFileName));
            return true;
        }

        /// <summary>Starts the download in the background; AsyncFinished tells when it is over.</summary>
        public bool AsyncGetFileStart(string remoteFileName, string localFilePath)
        {
            StartAsync(() => Download(remoteFileName, localFilePath));
            return true;
        }

        public void SleepMs(int millisec)
        {
            Thread.Sleep(millisec);
        }

        private void StartAsync(Action transfer)
        {
            lock (asyncLog) asyncLog.Clear();
            Interlocked.Exchange(ref asyncBytesSent, 0);
            Interlocked.Exchange(ref asyncBytesReceived, 0);
            asyncTask = Task.Run(() =>
            {
                try
                {
                    transfer();
                    return true;
                }
                catch (Exception ex)
                {
                    lock (asyncLog) asyncLog.AppendLine(ex.Message);
                    return false;
                }
            });
        }

        private void Upload(Stream source, string remoteFileName)
        {
            FtpWebRequest request = CreateRequest(Combine(remoteDir, remoteFileName), WebRequestMethods.Ftp.UploadFile);
            Stopwatch watch = Stopwatch.StartNew();
            using (source)
            using (Stream target = request.GetRequestStream())
            {
                Copy(source, target, watch, ref asyncBytesSent, ref uploadRate);
            }
            using (request.GetResponse())
            {
            }
        }

        private void Download(string remoteFileName, string localFilePath)
        {
            FtpWebRequest request = CreateRequest(Combine(remoteDir, remoteFileName), WebRequestMethods.Ftp.DownloadFile);
            FileMode mode = FileMode.Create;
            if (RestartNext && File.Exists(localFilePath))
            {
                request.ContentOffset = new FileInfo(localFilePath).Length;
                mode = FileMode.Append;
            }
            RestartNext = false;
            Stopwatch watch = Stopwatch.StartNew();
            using (WebResponse response = request.GetResponse())
            using (Stream source = response.GetResponseStream())
            using (Stream target = new FileStream(localFilePath, mode, FileAccess.Write))
            {
                Copy(source, target, watch, ref asyncBytesReceived, ref downloadRate);
            }
        }

        private static void Copy(Stream source, Stream target, Stopwatch watch, ref long counter, ref int rate)
        {
            byte[] buffer = new byte[64 * 1024];
            long total = 0;
            int read;
            while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                target.Write(buffer, 0, read);
                total += read;
                Interlocked.Exchange(ref counter, total);
                double seconds = watch.Elapsed.TotalSeconds;
                if (seconds > 0) rate = (int)(total / seconds);
            }
        }

        private FtpWebRequest CreateRequest(string path, string method)
        {
            UriBuilder uri = new UriBuilder("ftp", Hostname, Port, path);
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uri.Uri);
            request.Method = method;
            request.Credentials = new NetworkCredential(Username, Password);
            request.UsePassive = Passive;
            request.UseBinary = true;
            request.KeepAlive = false;
            return request;
        }

        private static string Combine(string dir, string name)
        {
            if (string.IsNullOrEmpty(dir)) return name;
            return dir.TrimEnd('/') + "/" + name.TrimStart('/');
        }
    }
}

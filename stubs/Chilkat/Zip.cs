// Stand-in for Chilkat's Zip class (and its events): writes and reads zip archives by handing on
// to DotNetZip (Ionic.Zip). Only the members LorroTra calls (export and import of the settings).
using System;
using System.IO;
using System.Text.RegularExpressions;
using Ionic.Zip;

namespace Chilkat
{
    public class PercentDoneEventArgs : EventArgs
    {
        public PercentDoneEventArgs(int percentDone) { PercentDone = percentDone; }

        public int PercentDone { get; private set; }
    }

    public class FileUnzippedEventArgs : EventArgs
    {
        public FileUnzippedEventArgs(string fileName, long fileSize)
        {
            FileName = fileName;
            FileSize = fileSize;
        }

        public string FileName { get; private set; }

        public long FileSize { get; private set; }
    }

    public class Zip
    {
        public delegate void PercentDoneEventHandler(object source, PercentDoneEventArgs args);
        public delegate void WriteZipEndEventHandler(object source, EventArgs args);
        public delegate void FileUnzippedEventHandler(object source, FileUnzippedEventArgs args);
        public delegate void UnzipEndEventHandler(object source, EventArgs args);

        public event PercentDoneEventHandler OnPercentDone;
        public event WriteZipEndEventHandler OnWriteZipEnd;
        public event FileUnzippedEventHandler OnFileUnzipped;
        public event UnzipEndEventHandler OnUnzipEnd;

        ZipFile zip;
        string fileName;

        /// <summary>Events are raised only while this is true.</summary>
        public bool EnableEvents { get; set; }

        /// <summary>The folder that AppendFilesEx's patterns are relative to.</summary>
        public string AppendFromDir { get; set; }

        /// <summary>The library needs no unlocking here: any code is taken.</summary>
        public bool UnlockComponent(string unlockCode)
        {
            return true;
        }

        /// <summary>Starts a new, empty archive that WriteZipAndClose writes to <paramref name="zipPath"/>.</summary>
        public bool NewZip(string zipPath)
        {
            CloseZip();
            zip = new ZipFile();
            fileName = zipPath;
            return true;
        }

        /// <summary>
        /// Adds the files matching <paramref name="filePattern"/> (relative to AppendFromDir, e.g.
        /// "Settings/**/*"), each under its path relative to AppendFromDir.
        /// </summary>
        public bool AppendFilesEx(string filePattern, bool recurse, bool saveExtraPath, bool archiveOnly, bool includeHidden, bool includeSystem)
        {
            if (zip == null || string.IsNullOrEmpty(filePattern))
                return false;
            try
            {
                string root = string.IsNullOrEmpty(AppendFromDir) ? Directory.GetCurrentDirectory() : AppendFromDir;
                string[] parts = filePattern.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                string dir = root;
                int i = 0;
                for (; i < parts.Length - 1 && parts[i].IndexOfAny(new[] { '*', '?' }) < 0; i++)
                    dir = Path.Combine(dir, parts[i]);
                if (i >= parts.Length)
                    return false;
                string mask = parts[parts.Length - 1];
                if (recurse || Array.IndexOf(parts, "**") >= 0)
                    recurse = true;
                if (!Directory.Exists(dir))
                    return true;

                Regex match = new Regex("^" + Regex.Escape(mask).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase);
                string fullRoot = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                foreach (string file in Directory.GetFiles(dir, "*", recurse ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                {
                    if (!match.IsMatch(Path.GetFileName(file)))
                        continue;
                    FileAttributes attributes = File.GetAttributes(file);
                    if (archiveOnly && (attributes & FileAttributes.Archive) == 0)
                        continue;
                    if (!includeHidden && (attributes & FileAttributes.Hidden) != 0)
                        continue;
                    if (!includeSystem && (attributes & FileAttributes.System) != 0)
                        continue;

                    string full = Path.GetFullPath(file);
                    string relative = full.StartsWith(fullRoot, StringComparison.OrdinalIgnoreCase) ? full.Substring(fullRoot.Length) : Path.GetFileName(full);
                    string entryDir = Path.GetDirectoryName(relative);
                    zip.UpdateFile(full, string.IsNullOrEmpty(entryDir) ? "" : entryDir);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Writes the archive started by NewZip and closes it.</summary>
        public bool WriteZipAndClose()
        {
            if (zip == null)
                return false;
            bool success = true;
            try
            {
                int lastPercent = -1;
                zip.SaveProgress += (sender, e) =>
                {
                    if (e.EventType != ZipProgressEventType.Saving_AfterWriteEntry || e.EntriesTotal == 0)
                        return;
                    int percent = e.EntriesSaved * 100 / e.EntriesTotal;
                    if (percent != lastPercent)
                    {
                        lastPercent = percent;
                        if (EnableEvents && OnPercentDone != null)
                            OnPercentDone(this, new PercentDoneEventArgs(percent));
                    }
                };
                zip.Save(fileName);
            }
            catch (Exception)
            {
                success = false;
            }
            CloseZip();
            if (EnableEvents && OnWriteZipEnd != null)
                OnWriteZipEnd(this, EventArgs.Empty);
            return success;
        }

        /// <summary>Opens an existing archive to unzip.</summary>
        public bool OpenZip(string zipPath)
        {
            CloseZip();
            try
            {
                zip = ZipFile.Read(zipPath);
                fileName = zipPath;
                return true;
            }
            catch (Exception)
            {
                zip = null;
                return false;
            }
        }

        /// <summary>
        /// Unzips every entry of the open archive under <paramref name="dirPath"/>, overwriting;
        /// gives the number of files unzipped, or -1 on failure.
        /// </summary>
        public int Unzip(string dirPath)
        {
            if (zip == null)
                return -1;
            int count = 0;
            try
            {
                int total = zip.Count;
                int done = 0;
                foreach (ZipEntry entry in zip)
                {
                    entry.Extract(dirPath, ExtractExistingFileAction.OverwriteSilently);
                    done++;
                    if (!entry.IsDirectory)
                    {
                        count++;
                        if (EnableEvents && OnFileUnzipped != null)
                            OnFileUnzipped(this, new FileUnzippedEventArgs(entry.FileName, entry.UncompressedSize));
                    }
                    if (EnableEvents && OnPercentDone != null)
                        OnPercentDone(this, new PercentDoneEventArgs(done * 100 / total));
                }
            }
            catch (Exception)
            {
                return -1;
            }
            if (EnableEvents && OnUnzipEnd != null)
                OnUnzipEnd(this, EventArgs.Empty);
            return count;
        }

        /// <summary>Closes the archive without writing it.</summary>
        public void CloseZip()
        {
            if (zip != null)
                zip.Dispose();
            zip = null;
        }
    }
}

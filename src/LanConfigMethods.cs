/*
 * Builds and reads zip archives that carry a LanMessage or LanResult, optional AppSettings and
 * optional user files between the LAN configuration side and a kiosk. The three getters each read
 * one named entry from an archive path. SendFromLanConfigToKioskMessage writes an archive into the
 * kiosk's LanUpdatesIn folder. SendFromKioskToLanConfigResult writes an archive to the path that
 * App.Folders.GetLanUpdateOutFilePath gives for a message id. Both senders store each user file
 * under a folder path taken relative to App.Folders.Root, and both skip user files that no longer
 * exist.
 */
using System;
using System.Collections.Generic;
using Ionic.Zip;
using System.IO;

namespace LorroTra {
    public static class LanConfigMethods {
        /// <summary>
        /// Passes the archive path and the entry name C.Files.LANConfig.Message to
        /// X.Json.DeserializeFromZip and returns its result typed as LanMessage; the next two
        /// getters differ only in entry name and target type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static LanMessage GetMessageFromZip(string zipFilePath) {
            return X.Json.DeserializeFromZip<LanMessage>(zipFilePath, C.Files.LANConfig.Message);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static LanResult GetResultFromZip(string zipFilePath) {
            return X.Json.DeserializeFromZip<LanResult>(zipFilePath, C.Files.LANConfig.Result);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static AppSettings GetAppSettingsFromZip(string zipFilePath) {
            return X.Json.DeserializeFromZip<AppSettings>(zipFilePath, C.Files.LANConfig.Settings);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool SendFromLanConfigToKioskMessage(LanKiosk kiosk, LanMessage message, AppSettings settings, List<string> userFiles) {
            // A null kiosk or message returns false before any folder is created or any archive is
            // written.
            if (kiosk == null) return false;
            if (message == null) return false;

            var lanUpdateInPath = System.IO.Path.Combine(kiosk.Path, C.Folders.LanUpdatesIn);
            if (!Directory.Exists(lanUpdateInPath)) Directory.CreateDirectory(lanUpdateInPath);

            // The archive file is named exactly message.MessageId, with no extension added, inside
            // the kiosk's LanUpdatesIn folder.
            var zipFilePath = System.IO.Path.Combine(lanUpdateInPath, message.MessageId);

            try {
                using (ZipFile zip = new ZipFile()) {
                    if (userFiles != null) {
                        foreach (string userFile in userFiles) {
                            if (File.Exists(userFile)) {
                                // The path is lowercased and AppProps.BackSlash is swapped for
                                // AppProps.Slash so it can match the root, which is normalised the
                                // same way; the root plus a trailing Slash is then cut out, and
                                // Path.GetDirectoryName of what remains becomes the folder inside
                                // the archive. A file under Root therefore keeps its relative
                                // folder, while the file on disk is still read through its
                                // original, unaltered path.
                                var fp = userFile.ToLower().Replace(AppProps.BackSlash, AppProps.Slash);
                                zip.AddFile(userFile, System.IO.Path.GetDirectoryName(fp.Replace(App.Folders.Root.ToLower().Replace(AppProps.BackSlash, AppProps.Slash) + AppProps.Slash, "")));
                            }
                        }
                    }
                    // The message entry is always written, but the settings entry is written only
                    // when settings is not null.
                    zip.AddEntry(C.Files.LANConfig.Message, X.Json.SerializeToString(message));
                    if (settings != null) zip.AddEntry(C.Files.LANConfig.Settings, X.Json.SerializeToString(settings));
                    zip.Save(zipFilePath);
                }
            } catch (Exception ex) {
                // Any failure, including an unreadable user file or a failed Save, is passed to
                // App.ReportException and turns into false.
                App.ReportException(ex);
                return false;
            }
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool SendFromKioskToLanConfigResult(LanResult result, AppSettings settings, List<string> userFiles, string messageId) {
            var zipFilePath = App.Folders.GetLanUpdateOutFilePath(messageId);
            // Nothing here catches exceptions, so a failed Save reaches the caller; the method
            // returns true whenever Save completes, even if it wrote neither result nor settings
            // nor any files.
            using (ZipFile zip = new ZipFile()) {
                if (result != null) zip.AddEntry(C.Files.LANConfig.Result, X.Json.SerializeToString(result));
                if (settings != null) zip.AddEntry(C.Files.LANConfig.Settings, X.Json.SerializeToString(settings));
                if (userFiles != null) {
                    foreach (string userFile in userFiles) {
                        if (File.Exists(userFile)) {
                            var fp = userFile.ToLower().Replace(AppProps.BackSlash, AppProps.Slash);
                            zip.AddFile(userFile, System.IO.Path.GetDirectoryName(fp.Replace(App.Folders.Root.ToLower().Replace(AppProps.BackSlash, AppProps.Slash) + AppProps.Slash, "")));
                        }
                    }
                }
                zip.Save(zipFilePath);
            }
            return true;
        }
    }
}

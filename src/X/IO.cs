using System;
using System.IO;
using System.IO.Pipes;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using System.Windows;

namespace LorroTra.X
{
    /// <summary>
    /// Μέθοδοι που αφορούν το σύστημα αρχείων.
    /// </summary>
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public static class IO
#pragma warning restore
    {
        /// <summary>
        /// Επιστρέφει την τρέχουσα ημερομηνία και ώρα ως τμήμα ονόματος αρχείου.
        /// </summary>
        public static string DateTimeFileNamePart
        {
            get
            {
                DateTime dateTime = DateTime.Now;
                // Six values are passed in order: year, month, day, hour, minute, second. The
                // format string decides padding and separators.
                return string.Format(Protection.StringTable.Get(129054), new object[] { dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second });
            }
        }

        /// <summary>
        /// Ελέγχει αν υπάρχει το δεδομένο αρχείο.
        /// Αν το path του αρχείου είναι relative (στον τρέχοντα working directory), παίρνει αυτόματα το απόλυτο path.
        /// </summary>
        /// <param name="filePath">Το path του αρχείου.</param>
        /// <returns>true αν το αρχείο υπάρχει, false αν δεν υπάρχει.</returns>
        public static bool FileExists(string filePath)
        {
            if (String.IsEmpty(filePath)) return false;
            // Relative paths are resolved through App.GetAbsoluteFilePath before the check.
            return System.IO.File.Exists(App.GetAbsoluteFilePath(filePath));
        }

        /// <summary>
        /// Ελέγχει αν υπάρχει ο δεδομένος direcory στο filesystem.
        /// </summary>
        /// <param name="path">Το path του direcory.</param>
        /// <returns>true αν το directory υπάρχει, false αν δεν υπάρχει.</returns>
        public static bool DirectoryExists(string path)
        {
            if (String.IsEmpty(path)) return false;
            return System.IO.Directory.Exists(App.GetAbsoluteFilePath(path));
        }

        /// <summary>
        /// Κάνει έλεγχο αν το δεδομένο <paramref name="filePath"/> αρχείο έχει image extension.
        /// </summary>
        public static bool FileHasImageExtension(string filePath)
        {
            if (String.IsEmpty(filePath)) return false;
            string x = System.IO.Path.GetExtension(filePath);
            // object.Equals is case-sensitive, so an extension differing only in letter case from
            // the listed ones returns false.
            if (object.Equals(x, Protection.StringTable.Get(129150)) || object.Equals(x, Protection.StringTable.Get(129162)) || object.Equals(x, Protection.StringTable.Get(129176)) || object.Equals(x, Protection.StringTable.Get(129188)) || object.Equals(x, Protection.StringTable.Get(129200)))
                return true;
            return false;
        }

        /// <summary>
        /// Ενώνει δύο pathes (path1, path2) σε μια ολοκληρωμένη διαδρομή. Αν το <paramref name="path2"/> είνια full path τότε το παίρνει αυτούσια ως διαδρομή.
        /// </summary>
        public static string PathCombine(this string path1, string path2)
        {
            // If path2 is rooted, path1 is dropped. A null argument throws.
            return System.IO.Path.Combine(path1, path2);
        }

        /// <summary>
        /// <see cref="PathCombine(string, string)"/>
        /// </summary>
        public static string PathCombine(string path1, string path2, string path3)
        {
            return System.IO.Path.Combine(path1, path2, path3);
        }

        /// <summary>
        /// <see cref="PathCombine(string, string)"/>
        /// </summary>
        public static string PathCombine(string path1, string path2, string path3, string path4)
        {
            return System.IO.Path.Combine(path1, path2, path3, path4);
        }

        /// <summary>
        /// Δημιουργεί τον φάκελο για ένα αρχείο αν δεν υπάρχει και προαιρετικά διαγράφει το παλιό αρχείο.
        /// </summary>
        public static bool CreateDirectoryForFile(string dir, string fileName, bool deleteOldFile = false)
        {
            if (string.IsNullOrWhiteSpace(dir) || string.IsNullOrWhiteSpace(fileName)) return false;

            // Uses the raw dir for creation but DirectoryExists for the re-check, which resolves
            // relative paths through App.GetAbsoluteFilePath.
            if (!System.IO.Directory.Exists(dir))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(dir);
                }
                catch (Exception z)
                {
                    App.ReportException(z);
                    return false;
                }
            }
            // Returns false when the folder still cannot be seen after creation.
            if (!DirectoryExists(dir)) return false;

            string filePath = System.IO.Path.Combine(dir, fileName);
            if (deleteOldFile && FileExists(filePath))
            {
                try
                {
                    System.IO.File.Delete(filePath);
                }
                catch (Exception z)
                {
                    App.ReportException(z);
                    // A failed delete returns false even though the folder exists.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Ανοίγει σε dialog για να διαλέξει ο χρήστης ένα δικό του αρχείο και να το γυρίσει πίσω.
        /// </summary>
        /// <param name="filterID">Το ID του κειμένου που χρησιμοποιείται ως φίλτρο του dialog.</param>
        public static string BrowseFile(string filterID)
        {
            System.Windows.Forms.OpenFileDialog obj = new System.Windows.Forms.OpenFileDialog();
            if (!String.IsEmpty(filterID))
                obj.Filter = App.ConfigText(filterID);

            // Returns null when the user cancels or closes the dialog.
            if (obj.ShowDialog() == System.Windows.Forms.DialogResult.OK) return obj.FileName;

            return null;
        }

        /// <summary>
        /// Returns the extension of a file type.
        /// </summary>
        public static string GetExtension(string filePath)
        {
            try
            {
                // A path with no extension gives an empty string; illegal path characters throw,
                // which is reported and gives null.
                return System.IO.Path.GetExtension(filePath).Replace(Protection.StringTable.Get(10260), "");
            }
            catch (Exception z)
            {
                App.ReportException(z);
                return null;
            }
        }

        /// <summary>
        /// Επιστρέφει πληροφορίες για το μέγεθος του αρχείου.
        /// </summary>
        public static string GetFileSizeInfo(string file_path, out long sizeInBytes)
        {
            sizeInBytes = 0;
            if (!FileExists(file_path)) return Protection.StringTable.Get(26892);

            // sizeInBytes stays 0 when the file is missing.
            FileInfo fileInfo = new FileInfo(App.GetAbsoluteFilePath(file_path));
            sizeInBytes = fileInfo.Length;
            return GetFileSizeInfo(sizeInBytes);
        }

        /// <summary>
        /// Επιστρέφει πληροφορίες για το μέγεθος του αρχείου.
        /// </summary>
        public static string GetFileSizeInfo(long sizeInBytes)
        {
            double lDecimal = ((double)sizeInBytes);
            string lPrefix = Protection.StringTable.Get(49844);

            // Each step divides by 1024 only while the value is strictly above 1024. For example,
            // 1024 bytes stays at the first unit, while 3,145,728 bytes becomes 3072 after one
            // step and 3 after the second.
            if (lDecimal > 1024)
            {
                lDecimal = lDecimal / 1024;
                lPrefix = Protection.StringTable.Get(129212);
            }

            if (lDecimal > 1024)
            {
                lDecimal = lDecimal / 1024;
                lPrefix = Protection.StringTable.Get(129220);
            }

            if (lDecimal > 1024)
            {
                lDecimal = lDecimal / 1024;
                lPrefix = Protection.StringTable.Get(129228);
            }

            return string.Format(Protection.StringTable.Get(129236), lDecimal, lPrefix);
        }

        /// <summary>
        /// Διαγράφει όλα τα αρχεία που υπάρχουν σε ένα φάκελο και στους υποφακέλους του.
        /// </summary>
        public static void ClearFolder(DirectoryInfo folder)
        {
            // Only files are removed; the subfolders themselves remain, emptied. A file that fails
            // to delete is silently skipped.
            foreach (FileInfo file in folder.GetFiles())
            {
                try
                {
                    file.Delete();
                }
                catch { }
            }
            foreach (DirectoryInfo subfolder in folder.GetDirectories())
            {
                ClearFolder(subfolder);
            }
        }

        /// <summary>
        /// Δημιουργεί σε bit επίπεδο ένα πλήρες αντίγραφο του δεδομένου serializable obj.
        /// </summary>
        public static T BinaryDeepClone<T>(T obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(ms, obj);
                // Rewinds the stream so deserialization reads from the start. The whole object
                // graph must be marked serializable, or Serialize throws.
                ms.Position = 0;

                return (T)formatter.Deserialize(ms);
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        static IO()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(IO));
        }
    }
}

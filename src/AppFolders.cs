using System;
using System.Collections.Generic;
using System.IO;

namespace LorroTra {
    /// <summary>
    /// The application folders.
    /// </summary>
    public class AppFolders {
        #region Private

        /// <summary>
        /// The root.
        /// </summary>
        string v_Root;

        /// <summary>
        /// The binary.
        /// </summary>
        string v_Bin;

        #endregion

        #region List

        /// <summary>
        /// Gets or sets the Root path, path that holds the entry point of the program.
        /// </summary>
        public string Root {
            // When no root is set, Root is the parent of Bin, e.g. a Bin of "D:\Kiosk\bin" gives a
            // Root of "D:\Kiosk".
            get {
                // A value assigned before the first read is kept; the default is computed only
                // while the field is null, and assigning null brings the default back.
                if (v_Root == null)
                    v_Root = Path.GetDirectoryName(Bin);

                return v_Root;
            }
            set {
                v_Root = value;
            }
        }

        /// <summary>
        /// Gets the Binary folder path, folder that holds all the binaries.
        /// </summary>
        public string Bin {
            // The default Bin is the folder of the first command-line argument, which is the path
            // of the running program; it is worked out once and cached.
            get {
                if (v_Bin == null) 
                    v_Bin = Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]);

                return v_Bin;
            }
            set {
                v_Bin = value;
            }
        }

        /// <summary>
        /// Gets the Settings folder path, folder that holds files that saves the settings of a program.
        /// </summary>
        public string Settings {
            get {
                // Every folder below is combined with Root on each read, so changing Root moves
                // all of them at once.
                return Path.Combine(Root, C.Folders.Settings);
            }
        }

        /// <summary>
        /// Gets the Temp folder path, folder that holds files that are saved temporarily.
        /// </summary>
        public string Temp {
            get {
                return Path.Combine(Root, C.Folders.Temp);
            }
        }

        /// <summary>
        /// Gets the Mails folder path, folder that holds the mails content files.
        /// </summary>
        public string Mails
        {
            get {
                return Path.Combine(Root, C.Folders.Mails);
            }
        }

        /// <summary>
        /// Gets the Data folder path, folder/file path that holds all the data files, these data files are the files that are created or made by a code.
        /// </summary>
        public string Data {
            get {
                return Path.Combine(Root, C.Folders.Data);
            }
        }

        /// <summary>
        /// Gets the Update folder path, downloaded updates will be saved in this folder.
        /// </summary>
        public string Updates
        {
            get
            {
                return Path.Combine(Root, C.Folders.Updates);
            }
        }

        /// <summary>
        /// Gets the lan update in files folder path, loca network in updates will be saved in this folder.
        /// </summary>
        public string LanUpdatesIn
        {
            get
            {
                return Path.Combine(Root, C.Folders.LanUpdatesIn);
            }
        }

        /// <summary>
        /// Gets the Update folder path, local network out updates will be saved in this folder.
        /// </summary>
        public string LanUpdatesOut
        {
            get
            {
                return Path.Combine(Root, C.Folders.LanUpdatesOut);
            }
        }

        /// <summary>
        /// Gets the screen captures files folder path, ScreenCapture files are saved in this folder.
        /// </summary>
        public string ScreenCaptures
        {
            get
            {
                return Path.Combine(Root, C.Folders.ScreenCaptures);
            }
        }

        /// <summary>
        /// Gets the Videos folder path, Videos are saved in this folder.
        /// </summary>
        public string Videos
        {
            get
            {
                return Path.Combine(Root, C.Folders.Videos);
            }
        }

        /// <summary>
        /// Gets the pictures folder path, Pictures are saved in this folder.
        /// </summary>
        public string Images
        {
            get
            {
                return Path.Combine(Root, C.Folders.Images);
            }
        }

        /// <summary>
        /// Gets the document folder path, documents are saved in this folder.
        /// </summary>
        public string Docs
        {
            get
            {
                return Path.Combine(Root, C.Folders.Docs);
            }
        }
        

        /// <summary>
        /// Gets the user path, documents and others saved by the user in this folder.
        /// </summary>
        public string User
        {
            get
            {
                return Path.Combine(Root, C.Folders.User);
            }
        }

        /// <summary>
        /// Gets the temp printing path, document's temp printing will be saved in this folder.
        /// </summary>
        public string TempPrinting
        {
            get
            {
                return Path.Combine(Root, C.Folders.TempPrinting);
            }
        }


        #endregion
        
        #region Methods

        #region Core

        /// <summary>
        /// Creates all the necessary folders if the folders does not exists
        /// </summary>
        /// <returns></returns>
        public bool Init() {
            // Directory.CreateDirectory does nothing when the folder already exists, so calling
            // Init again is harmless for these folders.
            try {
                // create dirs
                Directory.CreateDirectory(Settings);
                // The folders are created one after another, so if one fails the folders already
                // made are kept and the rest are not created.
                Directory.CreateDirectory(User);
                Directory.CreateDirectory(Temp);
                Directory.CreateDirectory(Mails);
                Directory.CreateDirectory(Data);
                Directory.CreateDirectory(Updates);
                Directory.CreateDirectory(LanUpdatesIn);
                Directory.CreateDirectory(LanUpdatesOut);
                Directory.CreateDirectory(ScreenCaptures);
                Directory.CreateDirectory(Videos);
                Directory.CreateDirectory(Images);
                Directory.CreateDirectory(Docs);
                // TempPrinting is only removed here, together with everything in it, and is not
                // recreated; code that writes to it has to create it again.
                if (Directory.Exists(TempPrinting)) Directory.Delete(TempPrinting, true);
                return true;
            }
            catch (Exception e) {
                // Any failure, such as a missing permission, is reported and turned into a false
                // result instead of being thrown.
                App.ReportException(e);
                return false;
            }
        }

        #endregion

        #region Paths

        /// <summary>
        /// Gets the file path to the file in the bin directory
        /// if input is empty returns the bin directory path.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public string GetBinFilePath(string fileName) {
            // For an empty name the folder itself is returned, so callers can ask for the
            // directory with the same method.
            if (X.String.IsEmpty(fileName)) return Bin;
            else return Path.Combine(Bin, fileName.Trim());
        }

        /// <summary>
        /// Gets the file path to the file in the settings directory
        /// if input is empty returns the settings directory path.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public string GetSettingsFilePath(string fileName) {
            if (X.String.IsEmpty(fileName)) return Settings;
            return Path.Combine(Settings, fileName.Trim());
        }

        /// <summary>
        /// Gets the file path to the file in the temp directory
        /// if input is empty returns the temp directory path.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public string GetTempFilePath(string fileName) {
            if (X.String.IsEmpty(fileName)) return Temp;
            return Path.Combine(Temp, fileName.Trim());
        }

        /// <summary>
        /// Gets the file path to the file in the mails directory
        /// if input is empty returns the mails directory path.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public string GetMailsFilePath(string fileName)
        {
            if (X.String.IsEmpty(fileName)) return Mails;
            return Path.Combine(Mails, fileName.Trim());
        }

        /// <summary>
        /// Gets the file path to the file in the data directory
        /// if input is empty returns the data directory path.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public string GetDataFilePath(string fileName) {
            if (X.String.IsEmpty(fileName)) return Data;
            return Path.Combine(Data, fileName.Trim());
        }

        /// <summary>
        /// Gets the file path to the file in the updates directory
        /// if input is empty returns the updates directory path.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public string GetUpdateFilePath(string fileName)
        {
            if (X.String.IsEmpty(fileName)) return Updates;
            return Path.Combine(Updates, fileName.Trim());
        }

        /// <summary>
        /// Gets the file path to the file in the updatesIn directory
        /// if input is empty returns the updatesIn directory path.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public string GetLanUpdateInFilePath(string fileName)
        {
            if (X.String.IsEmpty(fileName)) return LanUpdatesIn;
            return Path.Combine(LanUpdatesIn, fileName.Trim());
        }

        /// <summary>
        /// Gets the file path to the file in the updatesOut directory
        /// if input is empty returns the updatesOut directory path.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public string GetLanUpdateOutFilePath(string fileName)
        {
            if (X.String.IsEmpty(fileName)) return LanUpdatesOut;
            return Path.Combine(LanUpdatesOut, fileName.Trim());
        }

        /// <summary>
        /// Gets the screen capture file path to the file in the screenCaptures directory
        /// if input is empty returns the screenCaptures directory path.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public string GetScreenCaptureFilePath(string fileName)
        {
            if (X.String.IsEmpty(fileName)) return ScreenCaptures;
            return Path.Combine(ScreenCaptures, fileName.Trim());
        }

        /// <summary>
        /// Gets the video file path to the file in the Videos directory
        /// if input is empty returns the Videos directory path.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public string GetVideoFilePath(string fileName)
        {
            if (X.String.IsEmpty(fileName)) return Videos;
            return Path.Combine(Videos, fileName.Trim());
        }

        /// <summary>
        /// Gets the image file path to the file in the Images directory
        /// if input is empty returns the Images directory path.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public string GetImageFilePath(string fileName)
        {
            if (X.String.IsEmpty(fileName)) return Images;
            return Path.Combine(Images, fileName.Trim());
        }

        /// <summary>
        /// Gets the doc file path to the file in the Docs directory
        /// if input is empty returns the Docs directory path.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public string GetDocFilePath(string fileName)
        {
            if (X.String.IsEmpty(fileName)) return Docs;
            return Path.Combine(Docs, fileName.Trim());
        }

        /// <summary>
        /// Gets the user file path to the file in the User directory
        /// if input is empty returns the User directory path.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public string GetUserFilePath(string fileName)
        {
            if (X.String.IsEmpty(fileName)) return User;
            return Path.Combine(User, fileName.Trim());
        }

        #endregion
        #endregion
    }
}

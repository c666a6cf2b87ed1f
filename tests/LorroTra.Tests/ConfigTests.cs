using System;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Xunit;

namespace LorroTra.Tests
{
    /// <summary>
    /// Export and import of the settings and user files (area H-config). ExportDialog and
    /// ImportDialog are windows and read their folders through App, which Mono cannot load, so
    /// their zip steps are taken here as they stand, over the program's own folder layout
    /// (AppFolders, C.Folders, AppProps) in temp folders standing for two kiosks.
    /// </summary>
    public class ConfigTests : IDisposable
    {
        readonly string temp = Path.Combine(Path.GetTempPath(), "lorrotra-config-" + Guid.NewGuid().ToString("N"));

        public ConfigTests() { Directory.CreateDirectory(temp); }

        public void Dispose() { Directory.Delete(temp, true); }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ExportThenImportGivesBackTheSettingsAndUserFiles(bool deleteUserFiles)
        {
            string settingsName = string.Format(AppProps.SettingsFilePath_258, "Basic");
            var source = new AppFolders { Root = Path.Combine(temp, "source") };
            Write(source.GetSettingsFilePath(settingsName), "{ \"Languages\": { \"Default\": \"pl\" } }");
            Write(Path.Combine(source.User, "logo.png"), "png");
            Write(Path.Combine(source.User, "videos", "intro.mp4"), "mp4");

            // ExportDialog.ExportByIconZip
            string zipPath = Path.Combine(temp, "settings.zip");
            using (ZipFile zip = new ZipFile())
            {
                zip.AddDirectory(source.User, C.Folders.User);
                zip.AddFile(source.GetSettingsFilePath(settingsName), C.Folders.Settings);
                zip.Save(zipPath);
            }

            var target = new AppFolders { Root = Path.Combine(temp, "target") };
            Write(target.GetSettingsFilePath(settingsName), "{ }");
            Write(Path.Combine(target.User, "old.txt"), "old");

            // ImportDialog.Import_Click, with "delete files" checked or not, then DotNetZipImport.
            if (deleteUserFiles)
                Directory.Delete(target.User, true);
            using (var zip1 = ZipFile.Read(zipPath))
                zip1.ExtractAll(target.Root, ExtractExistingFileAction.OverwriteSilently);

            Assert.Equal(File.ReadAllText(source.GetSettingsFilePath(settingsName)), File.ReadAllText(target.GetSettingsFilePath(settingsName)));
            Assert.Equal("png", File.ReadAllText(Path.Combine(target.User, "logo.png")));
            Assert.Equal("mp4", File.ReadAllText(Path.Combine(target.User, "videos", "intro.mp4")));
            Assert.Equal(!deleteUserFiles, File.Exists(Path.Combine(target.User, "old.txt")));
            Assert.Equal(new[] { settingsName }, Directory.GetFiles(target.Settings).Select(Path.GetFileName));
        }

        static void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }
    }
}

using System;
using System.IO;
using System.Text;
using Ionic.Zip;
using Xunit;

namespace LorroTra.Tests
{
    /// <summary>
    /// Remote configuration (area I-remote), through the program's own methods. What reads App
    /// under Mono (X.IO.FileExists goes through App.GetAbsoluteFilePath, so X.Json.Deserialize(path)
    /// and X.Json.DeserializeFromZip do; the kiosk's watcher and answer read App.Folders) is left
    /// out, not re-done here.
    /// </summary>
    public class RemoteTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "lorrotra-remote-" + Guid.NewGuid().ToString("N"));

        public RemoteTests() { Directory.CreateDirectory(root); }

        public void Dispose() { Directory.Delete(root, true); }

        [Fact]
        public void LanMessageIsPackedWhereTheKioskLooksForIt()
        {
            // The configuration side sends to the kiosk's folder; the kiosk (LanConfigWatcher)
            // looks in its own AppFolders.LanUpdatesIn for a package named by the message id.
            var kiosk = new LanKiosk { Path = root, Name = "hall" };
            var message = new LanMessage { MessageId = Guid.NewGuid().ToString(), Command = LanCommand.SendSettings, Date = new DateTime(2026, 5, 4, 3, 2, 1), IntParam = 7, BoolParam = true };
            Assert.True(LanConfigMethods.SendFromLanConfigToKioskMessage(kiosk, message, null, null));

            string package = new AppFolders { Root = root }.GetLanUpdateInFilePath(message.MessageId);
            Assert.True(File.Exists(package));
            using (ZipFile zip = ZipFile.Read(package))
            {
                Assert.Equal(new[] { C.Files.LANConfig.Message }, zip.EntryFileNames);
                var ms = new MemoryStream();
                zip[C.Files.LANConfig.Message].Extract(ms);
                // The entry is the program's own JSON of the message (Mono's Encoding.Default adds a BOM).
                Assert.Equal(X.Json.SerializeToString(message), Encoding.Default.GetString(ms.ToArray()).TrimStart('\uFEFF'));
            }
        }
    }
}

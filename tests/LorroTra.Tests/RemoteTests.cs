using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Ionic.Zip;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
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

        [Fact]
        public void LanKiosksSurviveTheirFileAndReportChangesAfterLoading()
        {
            var kiosks = new LanKioskCollection();
            kiosks.Add(new LanKiosk { ID = "1", Name = "hall", Path = @"\\hall\kiosk", Description = "entry", Enabled = false });
            kiosks.Add(new LanKiosk { ID = "2", Name = "shop", Path = @"\\shop\kiosk" });
            string file = new AppFolders { Root = root }.GetSettingsFilePath("kiosks.json");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // LanKiosksDialog saves with X.Json.Serialize and loads with X.Json.Deserialize(path),
            // whose file check reads App; its reader overload does the same reading.
            Assert.True(X.Json.Serialize(kiosks, file));
            LanKioskCollection loaded;
            using (var reader = new JsonTextReader(File.OpenText(file)))
                loaded = X.Json.Deserialize<LanKioskCollection>(reader);

            Assert.Equal(new[] { "1|hall|\\\\hall\\kiosk|entry|False", "2|shop|\\\\shop\\kiosk||True" },
                loaded.Select(k => string.Join("|", k.ID, k.Name, k.Path, k.Description, k.Enabled)));

            // Each kiosk loaded is watched: a change to it is reported, and no more once removed.
            LanKiosk changed = null;
            loaded.LanKioskCollectionChangedEvent += (sender, kiosk) => changed = kiosk;
            loaded[1].Enabled = false;
            Assert.Same(loaded[1], changed);
            LanKiosk removed = loaded[0];
            loaded.RemoveAt(0);
            changed = null;
            removed.Name = "gone";
            Assert.Null(changed);
        }

        [Fact]
        public void WebConfigurationLogsInAddsKioskGroupUserAndListsThemBack()
        {
            int port;
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebConfigService.exe");
            bool mono = Type.GetType("Mono.Runtime") != null;
            var service = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + port)
            { UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true });
            try
            {
                Task<string> ready = service.StandardOutput.ReadLineAsync();
                Assert.True(ready.Wait(15000) && ready.Result != null, "the service stand-in did not start (WebConfigService.exe must be in the test output)");

                // WebConfigLoginDialog: the client is pointed at the custom server of the settings.
                var settings = new WebConfigSettings { ServerType = WebConfigServer.Custom, CustomServer = "http://127.0.0.1:" + port + "/ws", CustomerID = "c1" };
                // The client is reached late-bound, so that the tests need no System.Web.Services reference.
                dynamic client = Activator.CreateInstance(typeof(WebConfigParam).Assembly.GetType("LorroTra.WebConfigWS.WebConfigClient"));
                client.Url = settings.ServerUrl;
                client.Timeout = 10000;
                WebConfigResult login = Call(p => client.Login(p), new WebConfigParam { CustomerID = settings.CustomerID, Login = "admin", Password = "secret" });
                Assert.True(login.Result);
                WebConfigUser user = login.WebConfigUser;
                Func<WebConfigParam> param = () => new WebConfigParam { CustomerID = settings.CustomerID, Login = user.Login, Password = user.Password, UserID = user.UserID, User_AllKiosks = user.AllKiosks };

                // WebConfigKiosksDialog.AddKiosk, then the kiosk list of WebConfigMethods.ReadKioskList.
                WebConfigParam kiosk = param();
                kiosk.KioskName = "hall";
                kiosk.KioskCity = "town";
                kiosk.KioskSerial = "S-1";
                WebConfigResult added = Call(p => client.AddKiosk(p), kiosk);
                Assert.True(added.Result);
                DataRow row = added.DataSet.Tables[0].Rows.Cast<DataRow>().Single();
                Assert.Equal("hall", row[WebConfigConst.COL_KIOSK_NAME]);
                Assert.Equal("S-1", row[WebConfigConst.COL_KIOSK_SERIAL]);
                WebConfigKiosk listed = Call(p => client.GetKioskListForUser(p), param()).WebConfigKioskCollection.Single();
                Assert.Equal("hall", listed.Name);
                Assert.Equal("town", listed.City);

                // WebConfigGroupDialog.AddGroup, then WebConfigGroupsDialog's list.
                WebConfigParam group = param();
                group.GroupName = "lobby";
                Assert.True(Call(p => client.AddGroup(p), group).Result);
                Assert.Equal("lobby", Call(p => client.GetGroupList(p), param()).DataSet.Tables[0].Rows[0]["group_name"]);

                // WebConfigUserDialog.AddUser, then WebConfigUsersDialog's list; the new user can log in.
                WebConfigParam newUser = param();
                newUser.User_Login = "ann";
                newUser.User_Password = "pw";
                newUser.User_UserTypeID = 1;
                Assert.True(Call(p => client.AddUser(p), newUser).Result);
                DataRow ann = Call(p => client.GetUserList(p), param()).DataSet.Tables[0].Rows.Cast<DataRow>().Single(r => (string)r["Login"] == "ann");
                Assert.NotEqual(-1, Convert.ToInt32(ann["4A4B48454B47715750474453424C7048424C"]));
                Assert.True(Call(p => client.Login(p), new WebConfigParam { CustomerID = settings.CustomerID, Login = "ann", Password = "pw" }).Result);

                // WebConfigMethods.SendMessage to the kiosk; its MessageServer polls GetKioskMessage.
                WebConfigParam send = param();
                send.Message = new WebConfigMessage { MessageID = "m-1", Command = WebConfigCommand.SendSettings };
                send.Message.KiosksID.Add(listed.KioskID);
                Assert.True(Call(p => client.SendMessageForKiosks(p), send).Result);
                WebConfigParam poll = param();
                poll.SerialNumber = "S-1";
                WebConfigMessage polled = Call(p => client.GetKioskMessage(p), poll).Messages.Single();
                Assert.Equal("m-1", polled.MessageID);
                Assert.Equal(WebConfigCommand.SendSettings, polled.Command);
            }
            finally
            {
                service.Kill();
                service.WaitForExit(5000);
            }
        }

        /// <summary>
        /// One service call as the program makes it: the answer is read with
        /// X.Json.SecureDeserializeFromString. The parameters are sent as
        /// X.Json.SecureSerializeToString does, but with WebConfigParam.System_OSVersion left out,
        /// as Mono cannot serialize OperatingSystem (X.Json's own call fails on it there).
        /// </summary>
        static WebConfigResult Call(Func<string, string> method, WebConfigParam param)
        {
            var settings = new JsonSerializerSettings { ContractResolver = new WithoutOSVersion() };
            string sent = X.String.Encrypt(JsonConvert.SerializeObject(param, Formatting.Indented, settings), WebConfigConst.WEB_PARAM_PASSWORD);
            return X.Json.SecureDeserializeFromString<WebConfigResult>(method(sent), WebConfigConst.WEB_RESULT_PASSWORD);
        }

        class WithoutOSVersion : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Ignored |= property.PropertyName == nameof(WebConfigParam.System_OSVersion);
                return property;
            }
        }
    }
}

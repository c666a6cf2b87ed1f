using System;
using System.Data;
using System.Data.SQLite;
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
    /// Remote configuration (area I-remote). Under Mono every method of X.Json fails to compile
    /// (its catch blocks call App.ReportException, and App holds WPF fields), so these tests take
    /// the one line X.Json would run (JsonConvert, JsonSerializer, X.String.Encrypt) in its place
    /// and keep everything else the program's own.
    /// </summary>
    public class RemoteTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "lorrotra-remote-" + Guid.NewGuid().ToString("N"));

        public RemoteTests() { Directory.CreateDirectory(root); }

        public void Dispose() { Directory.Delete(root, true); }

        [Fact]
        public void LanMessageReachesTheKioskWatcherAndItsResultComesBack()
        {
            // The configuration side (LanConfigMethods.SendFromLanConfigToKioskMessage) writes the
            // package into <kiosk path>\LanUpdatesIn, named by the message id.
            var kiosk = new LanKiosk { Path = root, Name = "hall" };
            var message = new LanMessage { MessageId = Guid.NewGuid().ToString(), Command = LanCommand.SendSettings, Date = new DateTime(2026, 5, 4, 3, 2, 1), IntParam = 7, BoolParam = true };
            string lanUpdateInPath = Path.Combine(kiosk.Path, C.Folders.LanUpdatesIn);
            Directory.CreateDirectory(lanUpdateInPath);
            using (var zip = new ZipFile())
            {
                zip.AddEntry(C.Files.LANConfig.Message, JsonConvert.SerializeObject(message, Formatting.Indented));
                zip.Save(Path.Combine(lanUpdateInPath, message.MessageId));
            }

            // The kiosk (LanConfigWatcher, App.UpdateSettingsFromLAN) looks in its own folders.
            var folders = new AppFolders { Root = root };
            string[] files = Directory.GetFiles(folders.LanUpdatesIn);
            string picked = files.FirstOrDefault(f => Path.GetExtension(f).ToLower() != KioskLocalized.Kiosk_LanUpdateFileExtension);
            Assert.Equal(folders.GetLanUpdateInFilePath(message.MessageId), picked);
            LanMessage received = ReadFromZip<LanMessage>(picked, C.Files.LANConfig.Message);
            Assert.Equal(message.MessageId, received.MessageId);
            Assert.Equal(LanCommand.SendSettings, received.Command);
            Assert.Equal(message.Date, received.Date);
            Assert.Equal(7, received.IntParam);
            Assert.True(received.BoolParam);

            // The kiosk answers (LanConfigMethods.SendFromKioskToLanConfigResult) into its
            // LanUpdatesOut; the configuration side waits for <kiosk path>\LanUpdatesOut\<id>.
            Directory.CreateDirectory(folders.LanUpdatesOut);
            using (var zip = new ZipFile())
            {
                zip.AddEntry(C.Files.LANConfig.Result, JsonConvert.SerializeObject(new LanResult { Result = true, IntResult = 3, StringResult = "{}" }, Formatting.Indented));
                zip.Save(folders.GetLanUpdateOutFilePath(received.MessageId));
            }
            string awaited = Path.Combine(Path.Combine(kiosk.Path, C.Folders.LanUpdatesOut), message.MessageId);
            LanResult result = ReadFromZip<LanResult>(awaited, C.Files.LANConfig.Result);
            Assert.True(result.Result);
            Assert.Equal(3, result.IntResult);
            Assert.Equal("{}", result.StringResult);
        }

        [Fact]
        public void LanKiosksSurviveTheirFileAndReportChangesAfterLoading()
        {
            var kiosks = new LanKioskCollection();
            kiosks.Add(new LanKiosk { ID = "1", Name = "hall", Path = @"\\hall\kiosk", Description = "entry", Enabled = false });
            kiosks.Add(new LanKiosk { ID = "2", Name = "shop", Path = @"\\shop\kiosk" });
            string file = new AppFolders { Root = root }.GetSettingsFilePath("kiosks.json");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // As X.Json.Serialize and X.Json.Deserialize (LanKiosksDialog saving and loading).
            using (StreamWriter output = File.CreateText(file))
                new JsonSerializer { Formatting = Formatting.Indented }.Serialize(output, kiosks);
            LanKioskCollection loaded;
            using (StreamReader reader = File.OpenText(file))
                loaded = (LanKioskCollection)new JsonSerializer().Deserialize(reader, typeof(LanKioskCollection));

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
        public void EachCommandOutcomeIsRecordedInTheMessagesTable()
        {
            // The tables App.InitDatabase makes, then the record LanConfigWatcher.AddToBase and
            // MessageServer.SendMessageConfirmation write after each command.
            string db = Path.Combine(root, "app.db");
            SQLiteConnection.CreateFile(db);
            using (var connection = new SQLiteConnection(string.Format("Data Source={0};", db)))
            {
                connection.Open();
                foreach (FieldInfo sql in typeof(AppDbProps).GetFields().Where(f => f.Name.StartsWith("Sql_CreateTable")))
                    Exec(connection, (string)sql.GetValue(null));

                var lan = new LanMessage { MessageId = "lan-1", Command = LanCommand.SendSettingsWithUserFiles, Date = new DateTime(2026, 1, 2, 3, 4, 5), StringParam = "it's" };
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    command.CommandText = string.Format(KioskLocalized.LanConfigClientSQLExecuteReaderText,
                        X.DateTimeUtils.DateTimeSQLite(lan.Date), lan.MessageId, (int)lan.Command, (int)lan.AfterExecutionAction,
                        lan.IntParam, lan.BoolParam ? 1 : 0, lan.StringParam.Replace("'", "''"), 1, "token");
                    command.Parameters.AddWithValue("@Date", X.DateTimeUtils.DateTimeSQLite(lan.Date));
                    command.Parameters.AddWithValue("@MessageID", lan.MessageId);
                    command.Parameters.AddWithValue("@StringParam", lan.StringParam);
                    command.Parameters.AddWithValue("@AppToken", "token");
                    command.ExecuteNonQuery();
                }

                var web = new WebConfigMessage { MessageID = "web-1", Command = WebConfigCommand.SendSettings, IntParam = 2, BoolParam = true };
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    command.CommandText = string.Format(
                        "INSERT INTO [messages] (Date, MessageID, Command, AfterExecutionAction, IntParam, BoolParam, StringParam, Result, AppToken) values('{0}', @MessageID, {1}, {2}, {3}, {4}, @StringParam, {5}, @AppToken)",
                        X.DateTimeUtils.DateTimeSQLite(web.Date), (int)web.Command, (int)web.AfterExecutionAction, web.IntParam, web.BoolParam ? 1 : 0, 0);
                    command.Parameters.AddWithValue("@MessageID", web.MessageID);
                    command.Parameters.AddWithValue("@StringParam", web.StringParam);
                    command.Parameters.AddWithValue("@AppToken", "token");
                    command.ExecuteNonQuery();
                }

                var rows = new DataTable();
                using (var adapter = new SQLiteDataAdapter("SELECT MessageID, Command, StringParam, Result, Date FROM messages ORDER BY MessageID", connection))
                    adapter.Fill(rows);
                Assert.Equal(new[] { "lan-1|2|it's|1|2026-01-02 03:04:05", "web-1|" + (int)WebConfigCommand.SendSettings + "||0|0001-01-01 00:00:00" },
                    rows.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray.Select(v => v is DateTime d ? X.DateTimeUtils.DateTimeSQLite(d) : Convert.ToString(v)))));
            }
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
        /// One service call as the program makes it (X.Json.SecureSerializeToString and
        /// SecureDeserializeFromString). Mono cannot serialize OperatingSystem, so
        /// WebConfigParam.System_OSVersion alone is left out here.
        /// </summary>
        static WebConfigResult Call(Func<string, string> method, WebConfigParam param)
        {
            var settings = new JsonSerializerSettings { ContractResolver = new WithoutOSVersion() };
            string sent = X.String.Encrypt(JsonConvert.SerializeObject(param, Formatting.Indented, settings), WebConfigConst.WEB_PARAM_PASSWORD);
            return JsonConvert.DeserializeObject<WebConfigResult>(X.String.Decrypt(method(sent), WebConfigConst.WEB_RESULT_PASSWORD));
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

        /// <summary>
        /// As X.Json.DeserializeFromZip (LanConfigMethods.GetMessageFromZip, GetResultFromZip). The
        /// entry is written and read in Encoding.Default, Windows' ANSI code page; Mono's default
        /// is UTF-8 and writes a byte order mark that GetString keeps, so it is dropped here.
        /// </summary>
        static T ReadFromZip<T>(string zipFilePath, string fileName)
        {
            using (ZipFile zip = ZipFile.Read(zipFilePath))
            {
                var ms = new MemoryStream();
                zip[fileName].Extract(ms);
                return JsonConvert.DeserializeObject<T>(Encoding.Default.GetString(ms.ToArray()).TrimStart('\uFEFF'));
            }
        }

        static void Exec(SQLiteConnection connection, string sql)
        {
            using (SQLiteCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }
    }
}

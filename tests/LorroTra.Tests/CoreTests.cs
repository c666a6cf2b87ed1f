using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Xunit;

namespace LorroTra.Tests
{
    /// <summary>The settings file's write and read, as the program does them.</summary>
    internal static class SettingsFile
    {
        /// <summary>Writes value with the settings file's writer and reads the file back as text.</summary>
        internal static string WriteSettingsFile<T>(T value, out string dir)
        {
            dir = Path.Combine(Path.GetTempPath(), "lorrotra-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "settings.json");
            Assert.True(X.Json.Serialize(value, file));
            return File.ReadAllText(file);
        }

        /// <summary>
        /// The settings file survives when what it reads back writes the same text again.
        /// App.ReadAppSettings reads with X.Json.Deserialize(path), which checks the path through
        /// App; the same serializer reads the file's text here.
        /// </summary>
        internal static void AssertSurvivesSettingsFile(object value)
        {
            MethodInfo write = typeof(SettingsFile).GetMethod("WriteSettingsFile", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(value.GetType());
            object[] args = { value, null };
            string text = (string)write.Invoke(null, args);
            try
            {
                MethodInfo read = typeof(X.Json).GetMethod("DeserializeFromString").MakeGenericMethod(value.GetType());
                object back = read.Invoke(null, new object[] { text });
                Assert.Equal(text, JsonConvert.SerializeObject(back, Formatting.Indented));
            }
            finally { Directory.Delete((string)args[1], true); }
        }

        /// <summary>Gives every plain writable property a value other than its default.</summary>
        internal static T Changed<T>(T value)
        {
            object boxed = value;
            foreach (PropertyInfo p in boxed.GetType().GetProperties())
            {
                if (!p.CanWrite || !p.CanRead || p.GetIndexParameters().Length > 0) continue;
                Type t = p.PropertyType;
                if (t == typeof(bool)) p.SetValue(boxed, !(bool)p.GetValue(boxed));
                else if (t == typeof(int)) p.SetValue(boxed, (int)p.GetValue(boxed) + 7);
                else if (t == typeof(double)) p.SetValue(boxed, (double)p.GetValue(boxed) + 0.25);
                else if (t == typeof(float)) p.SetValue(boxed, (float)p.GetValue(boxed) + 0.25f);
                else if (t == typeof(string)) p.SetValue(boxed, "v-" + p.Name);
                else if (t.IsEnum && Enum.GetValues(t).Length > 1) p.SetValue(boxed, Enum.GetValues(t).GetValue(Enum.GetValues(t).Length - 1));
            }
            return (T)boxed;
        }
    }

    public class CoreTests
    {
        /// <summary>The licensing values as BasicApp.BuildStartupParameters hands them to App.Run.</summary>
        static Dictionary<string, string> StartupParameters()
        {
            var p = new Dictionary<string, string>();
            var extra = SPdi42RTBEmVHLJ9Mym.ConfigValues.SK5PwGdqib();
            for (int i = 0; i < extra.Count; i++) p.Add(extra.GetKey(i).ToString(), extra.GetByIndex(i).ToString());
            p.Add(Protection.StringTable.Get(0), SPdi42RTBEmVHLJ9Mym.ConfigValues.kgbwxKTjNw().ToString());
            p.Add(Protection.StringTable.Get(28), SPdi42RTBEmVHLJ9Mym.ConfigValues.a9HwB71926().ToString());
            p.Add(Protection.StringTable.Get(86), SPdi42RTBEmVHLJ9Mym.ConfigValues.pRDPa4BJXD().ToString());
            p.Add(Protection.StringTable.Get(128), SPdi42RTBEmVHLJ9Mym.ConfigValues.w6mwAwjGJV().ToString());
            p.Add(Protection.StringTable.Get(170), SPdi42RTBEmVHLJ9Mym.ConfigValues.zhqwjMam3U().ToString());
            p.Add(Protection.StringTable.Get(228), SPdi42RTBEmVHLJ9Mym.ConfigValues.XTuwVN9Rbd().ToString());
            p.Add(Protection.StringTable.Get(294), SPdi42RTBEmVHLJ9Mym.ConfigValues.YCBPYyeUYM().ToString());
            p.Add(Protection.StringTable.Get(336), SPdi42RTBEmVHLJ9Mym.ConfigValues.cDmwbSZuvR().ToString());
            p.Add(Protection.StringTable.Get(400), SPdi42RTBEmVHLJ9Mym.ConfigValues.cTEw09aFs3().ToString());
            p.Add(Protection.StringTable.Get(440), SPdi42RTBEmVHLJ9Mym.ConfigValues.rcAwJBAVFI().ToString());
            p.Add(Protection.StringTable.Get(496), SPdi42RTBEmVHLJ9Mym.ConfigValues.IMtwSf53rh().ToString());
            p.Add(Protection.StringTable.Get(570), SPdi42RTBEmVHLJ9Mym.ConfigValues.MKpPUPLWfq().ToString());
            return p;
        }

        [Fact]
        public void TheStartsLicenceValuesReadAsACopyWithoutALicence()
        {
            var values = StartupParameters();
            var license = new AppLicense();
            license.Init(values);
            values[ReactorParams.Licensed] = "True";

            Assert.False(license.LIC_Licensed);
            Assert.False(license.IsValidLicenseFile);
            Assert.True(license.LIC_Evaluation_Lock_Enabled);
            Assert.False(license.IsDevelopMode);
            Assert.Equal(EvaluationType.Trial_Days, license.LIC_Evaluation_Type);
            // GetCanRun (through App.License) lets a Trial_Days copy run while used <= time.
            Assert.True(license.LIC_Evaluation_Time_Current > license.LIC_Evaluation_Time);
            Assert.Equal(DateTime.MinValue, license.LIC_Expiration_Date);
            Assert.Equal(-999, license.ShareIt_ProductId);
        }

        [Theory]
        [InlineData("False", "False", true)]
        [InlineData("False", "True", false)]
        [InlineData("True", "False", false)]
        public void OnlyAnUnlicensedCopyWithoutEvaluationLockIsADevelopmentBuild(string licensed, string evaluationLock, bool develop)
        {
            var license = new AppLicense();
            license.Values[ReactorParams.Licensed] = licensed;
            license.Values[ReactorParams.Evaluation_Lock_Enabled] = evaluationLock;
            Assert.Equal(develop, license.IsDevelopMode);
        }

        [Theory]
        [InlineData(ReactorParams.ShareIt_PurchaseDate, "5/3/2016", "2016-03-05")]
        [InlineData(ReactorParams.ShareIt_PurchaseDate, "2016-03-05", null)]
        [InlineData(ReactorParams.ShareIt_SubscriptionDate, "2016-3-5", "2016-03-05")]
        [InlineData(ReactorParams.ShareIt_StartDate, "2016/3/5", "2016-03-05")]
        [InlineData(ReactorParams.ShareIt_ExpiryDate, "2016-13-40", null)]
        public void ShareItDatesParseTheirOwnFormatAndElseGiveNoDate(string key, string stored, string expected)
        {
            var license = new AppLicense();
            license.Values[key] = stored;
            var dates = new Dictionary<string, Func<DateTime>>
            {
                { ReactorParams.ShareIt_PurchaseDate, () => license.ShareIt_PurchaseDate },
                { ReactorParams.ShareIt_SubscriptionDate, () => license.ShareIt_SubscriptionDate },
                { ReactorParams.ShareIt_StartDate, () => license.ShareIt_StartDate },
                { ReactorParams.ShareIt_ExpiryDate, () => license.ShareIt_ExpiryDate },
            };
            DateTime want = expected == null ? DateTime.MinValue : DateTime.ParseExact(expected, "yyyy-MM-dd", null);
            Assert.Equal(want, dates[key]());
        }

        [Fact]
        public void TheSettingsFilePartsSurviveTheirWriteAndRead()
        {
            // AppSettings as a whole holds WindowParams/InfoBarSettings/ModuleSettings (WPF
            // Thickness, brushes): those parts are followed in code.
            object[] parts =
            {
                new AppLanguages { Languages = { Lang.pl, Lang.en } }, new AppHotKeys(), new TimerDefinition(), new AppLogger(), new KeyboardSettings(),
                new WatchDogSettings(), new ClickCounterSettings(), new PlayerManagerSettings(), new BrowsingHistorySettings(),
                new AppCursor(), new AppMouse(), new ModuleDefinition(), new RunAppParams(),
            };
            foreach (object part in parts)
            {
                SettingsFile.AssertSurvivesSettingsFile(part);
                SettingsFile.AssertSurvivesSettingsFile(SettingsFile.Changed(part));
            }
            // A settings file without languages reads back with English alone.
            Assert.Equal(new List<Lang> { Lang.en }, X.Json.DeserializeFromString<AppLanguages>("{\"Languages\":[]}").Languages);
        }

        [Fact]
        public void UserSettingsWebConfigSurvivesItsEncryptedRegistryText()
        {
            var web = SettingsFile.Changed(new UserSettings().WebConfig);
            string stored = X.Json.SecureSerializeToString(web, C.A1.WebConfigSettings);
            Assert.DoesNotContain(web.CustomServer, stored);
            var back = X.Json.SecureDeserializeFromString<WebConfigSettings>(stored, C.A1.WebConfigSettings);
            Assert.Equal(JsonConvert.SerializeObject(web), JsonConvert.SerializeObject(back));
        }

        [Fact]
        public void CommandLineParseStoresSwitchesWithoutPrefixAndLowerCased()
        {
            var commandLine = new AppCommandLine();
            commandLine.Parse();
            string[] args = Environment.GetCommandLineArgs();
            Assert.NotEmpty(commandLine.Params);
            Assert.All(commandLine.Params.Keys, k => Assert.True(k == k.ToLower() && !k.StartsWith("-") && !k.StartsWith("/") && !k.StartsWith("\\")));
            Assert.All(args.Skip(1).Where(a => a.StartsWith("-")), a => Assert.True(commandLine.HasParam(" " + a.TrimStart('-').ToUpper() + " ")));
        }

        [Theory]
        [InlineData(" TRUE ", false, true)]
        [InlineData("False", true, false)]
        [InlineData("off", true, true)]
        [InlineData("  ", true, true)]
        public void ConvToBoolKnowsItsWordsAndElseGivesTheDefault(string text, bool defaultValue, bool expected)
        {
            Assert.Equal(expected, Conv.ToBool(text, defaultValue));
        }

        [Theory]
        [InlineData("12", 12)]
        [InlineData("1.5", -1)]
        [InlineData("", -1)]
        public void ConvToIntGivesTheDefaultForTextThatIsNoInt(string text, int expected)
        {
            Assert.Equal(expected, Conv.ToInt(text, -1));
        }

        /// <summary>
        /// The events report (AppEventsReport, and the LAN and web answers) shows AppLogger's events
        /// query; its grid bands the rows by (string)row["security_id"]. The database is made with
        /// the program's own create statements; the report opens App's, which needs WPF.
        /// </summary>
        [Fact]
        public void TheEventsQueryGivesEachEventsStampAsTextForTheReportsBands()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lorrotra-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string connection = string.Format("Data Source={0};", Path.Combine(dir, "app.db"));
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connection))
                {
                    conn.Open();
                    new SQLiteCommand(AppDbProps.Sql_CreateTableAppEvents, conn).ExecuteNonQuery();
                    new SQLiteCommand(AppDbProps.Sql_CreateTableAppEventsAddControls, conn).ExecuteNonQuery();
                    foreach (int second in new[] { 2, 3 })
                    {
                        SQLiteCommand insert = new SQLiteCommand("insert into appevents (Tstamp, EventType, Param) values (@Tstamp, 'Navigate', 'http://example.org/')", conn);
                        insert.Parameters.AddWithValue("@Tstamp", X.DateTimeUtils.DateTimeSQLite(new DateTime(2024, 3, 5, 9, 7, second)));
                        insert.ExecuteNonQuery();
                    }
                }
                DateTime day = new DateTime(2024, 3, 5);
                DataTable rows = AppLogger.GetAppEventsDataSet(connection, DateInterval.Days, day, day, new List<AppLoggerEventType> { AppLoggerEventType.Navigate }).Tables[0];
                Assert.Equal(new[] { "2024-03-05 09:07:03", "2024-03-05 09:07:02" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["security_id"]));
            }
            finally
            {
                SQLiteConnection.ClearAllPools();
                Directory.Delete(dir, true);
            }
        }
    }
}

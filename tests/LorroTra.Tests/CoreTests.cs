using System;
using System.Collections;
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
    /// <summary>The settings a section holds, walked as the settings file writes and reads them.</summary>
    internal static class SettingsFile
    {
        static bool Plain(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(DateTime);
        }

        /// <summary>The program's own objects a section holds, and its lists.</summary>
        static bool Nested(Type t)
        {
            return t.Assembly == typeof(AppSettings).Assembly || typeof(IList).IsAssignableFrom(t);
        }

        /// <summary>
        /// The public properties of value the program reads: plain settable ones and nested objects
        /// (WebUrl.IsInternetConnection is found at run time and left out of the file).
        /// </summary>
        static IEnumerable<PropertyInfo> Settings(object value)
        {
            return value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p =>
                p.GetIndexParameters().Length == 0 && p.GetGetMethod() != null && !(value is WebUrl && p.Name == nameof(WebUrl.IsInternetConnection)) &&
                (Plain(p.PropertyType) ? p.GetSetMethod() != null : Nested(p.PropertyType)));
        }

        /// <summary>Gives every plain setting of value, and of the objects and list items it holds, a value other than its default.</summary>
        internal static T Changed<T>(T value, int depth = 0)
        {
            if (value is IList list)
                foreach (object item in list) if (item != null && !Plain(item.GetType())) Changed(item, depth + 1);
            if (value is IList || depth > 5) return value;
            foreach (PropertyInfo p in Settings(value))
            {
                object v = p.GetValue(value);
                Type t = p.PropertyType;
                if (!Plain(t)) { if (v != null && Changed(v, depth + 1) is ValueType && p.GetSetMethod() != null) p.SetValue(value, v); }
                else if (t == typeof(bool)) p.SetValue(value, !(bool)v);
                else if (t == typeof(int)) p.SetValue(value, (int)v + 7);
                else if (t == typeof(double)) p.SetValue(value, (double)v + 0.25);
                else if (t == typeof(float)) p.SetValue(value, (float)v + 0.25f);
                else if (t == typeof(string)) p.SetValue(value, "v-" + p.Name);
                else if (t == typeof(DateTime)) p.SetValue(value, ((DateTime)v).AddDays(1));
                else if (t.IsEnum) p.SetValue(value, Enum.GetValues(t).Cast<object>().FirstOrDefault(e => !e.Equals(v)) ?? v);
            }
            return value;
        }

        /// <summary>Lists every setting of written, nested ones included, that did not come back in read.</summary>
        internal static void Compare(object written, object read, string path, List<string> lost, int depth = 0)
        {
            if (written == null || Plain(written.GetType()))
            {
                if (!Equals(written, read)) lost.Add(path + ": " + written + " written, " + read + " read");
            }
            else if (read == null) lost.Add(path + ": read as null");
            else if (written is IList list)
            {
                if (list.Count != ((IList)read).Count) lost.Add(path + ": " + list.Count + " items written, " + ((IList)read).Count + " read");
                else for (int i = 0; i < list.Count; i++) Compare(list[i], ((IList)read)[i], path + "[" + i + "]", lost, depth + 1);
            }
            else if (depth <= 5)
                foreach (PropertyInfo p in Settings(written))
                    Compare(p.GetValue(written), p.GetValue(read), path + "." + p.Name, lost, depth + 1);
        }
    }

    public class CoreTests
    {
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

        /// <summary>
        /// App.ReadAppSettings reads the settings file that X.Json.Serialize wrote, with the path
        /// overload of X.Json.Deserialize, which first asks App (WPF) for the file; the reader
        /// overload does the same reading. AppSettings as a whole holds WPF types (WindowParams,
        /// InfoBarSettings, ModuleSettings), so its other sections go through the file one by one,
        /// each setting off its default, with the kiosk list LanKiosksDialog keeps in its own file.
        /// </summary>
        [Fact]
        public void EverySettingTheProgramReadsComesBackFromTheSettingsFile()
        {
            var watchDog = new WatchDogSettings();
            watchDog.KeyBlockingManager.KeyCombinations.Add(new KeyCombination());
            watchDog.WinBlockingManager.Windows.Add(new WinBlockingItem());
            var web = new WebExplorerSettings();
            web.Filter.BlackList.Add(new WebFilterItem());
            web.Favorites.Items.Add(new WebFavoriteItem());
            web.Apps.Applications.Add(new WebExplorerApplication());
            object[] sections =
            {
                new AppLanguages { Languages = { Lang.pl, Lang.en } }, new AppHotKeys(), new TimerDefinition(), new AppLogger(), new KeyboardSettings(),
                watchDog, new ClickCounterSettings(), new PlayerManagerSettings(), new PlayerSchedule(), new BrowsingHistorySettings(), new AppCursor(), new AppMouse(),
                new ModuleDefinition(), new RunAppParams(), web, new SkinSettings(), new LanKioskCollection { new LanKiosk() },
            };
            var lost = new List<string>();
            string dir = Path.Combine(Path.GetTempPath(), "lorrotra-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                foreach (object section in sections)
                {
                    string file = Path.Combine(dir, section.GetType().Name + ".json");
                    Assert.True(X.Json.Serialize(SettingsFile.Changed(section), file));
                    object read;
                    using (var reader = new JsonTextReader(File.OpenText(file)))
                        read = typeof(X.Json).GetMethod("Deserialize", new[] { typeof(JsonTextReader) }).MakeGenericMethod(section.GetType()).Invoke(null, new object[] { reader });
                    SettingsFile.Compare(section, read, section.GetType().Name, lost);
                }
            }
            finally { Directory.Delete(dir, true); }
            Assert.True(lost.Count == 0, string.Join("\n", lost));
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
        /// UserSettings.Read restores the keyboard's place from the registry text "x,y" through
        /// Conv.ToPoint (text it cannot read is reported through App, which needs WPF).
        /// </summary>
        [Theory]
        [InlineData("100,200", 100, 200)]
        [InlineData("12.5,40", 12.5, 40)]
        public void ConvToPointReadsXAndY(string text, double x, double y)
        {
            Assert.Equal(new System.Windows.Point(x, y), Conv.ToPoint(text, new System.Windows.Point(5, 7)));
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

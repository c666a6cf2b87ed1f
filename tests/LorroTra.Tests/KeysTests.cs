using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace LorroTra.Tests
{
    /// <summary>
    /// Hot keys, blocked key combinations, blocked windows and the on-screen keyboard's panels:
    /// how they are matched and how they pass through the settings file (X.Json, as
    /// App.ReadAppSettings reads it; AppSettings as a whole holds WPF types, so its sections are
    /// written one by one here).
    /// </summary>
    public class KeysTests
    {
        static T ThroughFile<T>(T value, Action<string> checkText) where T : new()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lorrotra-keys-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "settings.json");
                Assert.True(X.Json.Serialize(value, file));
                checkText(File.ReadAllText(file));
                // App.ReadAppSettings reads the file with the path overload, which first asks App
                // (WPF) for the absolute path; the reader overload does the same reading.
                using (var reader = new Newtonsoft.Json.JsonTextReader(File.OpenText(file)))
                    return X.Json.Deserialize<T>(reader);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Theory]
        [InlineData(true, (int)VirtualKeys.Tab, true, false, false, true)]
        [InlineData(true, (int)VirtualKeys.Tab, true, true, false, false)]   // an extra Shift
        [InlineData(true, (int)VirtualKeys.Tab, false, false, false, false)] // Alt missing
        [InlineData(true, (int)VirtualKeys.Escape, true, false, false, false)]
        [InlineData(false, (int)VirtualKeys.Tab, true, false, false, false)] // disabled
        public void KeyCombinationMatchesOnlyItsExactKeysWhenEnabled(bool enabled, int key, bool alt, bool shift, bool ctrl, bool matches)
        {
            var altTab = new KeyCombination(enabled, VirtualKeys.Tab, true, false, false);
            Assert.Equal(matches, altTab.Match((VirtualKeys)key, alt, shift, ctrl));
        }

        [Fact]
        public void KeyBlockingFindsTheFirstEnabledMatchingCombination()
        {
            var wanted = new KeyCombination(true, VirtualKeys.Tab, true, false, false);
            var blocking = new KeyBlockingManager();
            blocking.KeyCombinations.Add(new KeyCombination(false, VirtualKeys.Tab, true, false, false));
            blocking.KeyCombinations.Add(null);
            blocking.KeyCombinations.Add(wanted);
            blocking.KeyCombinations.Add(new KeyCombination(true, VirtualKeys.Tab, true, false, false));

            Assert.Same(wanted, blocking.Find(VirtualKeys.Tab, true, false, false));
            Assert.Null(blocking.Find(VirtualKeys.F4, true, false, false));
        }

        [Fact]
        public void BlockedKeysAndWindowsSurviveTheSettingsFile()
        {
            var watchDog = new WatchDogSettings();
            watchDog.KeyBlockingManager.Enabled = true;
            watchDog.KeyBlockingManager.KeyCombinations.Add(new KeyCombination(true, VirtualKeys.Escape, false, false, true));
            watchDog.WinBlockingManager.Enabled = true;
            watchDog.WinBlockingManager.Windows.Add(new WinBlockingItem { Title = "Task Manager", Class = "#32770" });

            WatchDogSettings read = ThroughFile(watchDog, text => Assert.Contains("\"KeyCode\": \"Escape\"", text));

            Assert.True(read.KeyBlockingManager.Enabled);
            KeyCombination kc = Assert.Single(read.KeyBlockingManager.KeyCombinations);
            Assert.Same(kc, read.KeyBlockingManager.Find(VirtualKeys.Escape, false, false, true));
            Assert.True(read.WinBlockingManager.Enabled);
            WinBlockingItem window = Assert.Single(read.WinBlockingManager.Windows);
            Assert.True(window.Enabled);
            Assert.Equal("Task Manager", window.Title);
            Assert.Equal("#32770", window.Class);
        }

        [Fact]
        public void HotKeysSurviveTheSettingsFile()
        {
            var hotKeys = new AppHotKeys();
            hotKeys.CloseAppKey.KeyCode = VirtualKeys.F4;
            hotKeys.CloseAppKey.Shift = false;
            hotKeys.CloseAppKey.Control = true;
            hotKeys.GoBackKey.Enabled = false;

            AppHotKeys read = ThroughFile(hotKeys, text =>
            {
                Assert.Contains("\"KeyCode\": \"F4\"", text);
                Assert.Contains("\"HotKeyType\": \"CloseApp\"", text);
            });

            Assert.Equal(HotKeyType.CloseApp, read.CloseAppKey.HotKeyType);
            Assert.Equal(VirtualKeys.F4, read.CloseAppKey.KeyCode);
            Assert.True(read.CloseAppKey.Alt);
            Assert.False(read.CloseAppKey.Shift);
            Assert.True(read.CloseAppKey.Control);
            Assert.False(read.GoBackKey.Enabled);
            // An untouched key keeps its default.
            Assert.Equal(VirtualKeys.C, read.RunConfigKey.KeyCode);
            Assert.True(read.RunConfigKey.Enabled);
        }

        [Fact]
        public void AKeyWithNoEnabledHotKeyRunsNothing()
        {
            // App.ProcessKeyUpMessage runs the action TestKey names. A match also reads the live
            // Alt/Shift/Ctrl state (Windows only); these keys are turned down before that.
            var hotKeys = new AppHotKeys();
            Assert.Equal(HotKeyType.None, hotKeys.TestKey(VirtualKeys.F12));
            hotKeys.CloseAppKey.Enabled = false;
            Assert.Equal(HotKeyType.None, hotKeys.TestKey(VirtualKeys.X));
        }

        [Fact]
        public void EditListsReportChangesOfTheItemsTheyHold()
        {
            // The config panels (hot keys, blocked keys, blocked windows) enable Save on these.
            var hotKeys = new HotKeyCollection();
            var changedKeys = new List<HotKey>();
            hotKeys.HotKeyCollectionChangedEvent += (s, k) => changedKeys.Add(k);
            var key = new HotKey();
            var gone = new HotKey();
            hotKeys.Add(key);
            hotKeys.Add(gone);
            hotKeys.Remove(gone);
            key.Enabled = true;
            gone.Enabled = true;
            Assert.Equal(new[] { key }, changedKeys);

            var combinations = new KeyCombinationCollection();
            var changedCombinations = new List<KeyCombination>();
            combinations.KeyCombinationChangedEvent += (s, k) => changedCombinations.Add(k);
            var source = new KeyCombination(true, VirtualKeys.Tab, true, false, false);
            combinations.Read(new List<KeyCombination> { source });
            combinations[0].Ctrl = true;
            Assert.Equal(new[] { combinations[0] }, changedCombinations);
            Assert.False(source.Ctrl);
            Assert.True(combinations.ToList()[0].Match(VirtualKeys.Tab, true, false, true));

            var windows = new WinBlockingItemCollection();
            var changedWindows = new List<WinBlockingItem>();
            windows.WinBlockingItemChangedEvent += (s, w) => changedWindows.Add(w);
            var item = new WinBlockingItem { Title = "a" };
            windows.Read(new List<WinBlockingItem> { item });
            windows[0].Title = "b";
            Assert.Equal(new[] { windows[0] }, changedWindows);
            Assert.Equal("a", item.Title);
            Assert.Equal("b", windows.ToList()[0].Title);
        }

        [Theory]
        [InlineData((int)KeyboardPanels.Col2)]
        [InlineData((int)(KeyboardPanels.Row0 | KeyboardPanels.Col1 | KeyboardPanels.Col2))]
        [InlineData((int)KeyboardPanels.All)]
        public void KeyboardPanelsSurviveTheSettingsFile(int value)
        {
            var panels = (KeyboardPanels)value;
            var keyboard = new KeyboardSettings { Panels = panels };
            KeyboardSettings read = ThroughFile(keyboard, text => Assert.Contains("\"Panels\": \"" + panels + "\"", text));
            Assert.Equal(panels, read.Panels);
        }
    }
}

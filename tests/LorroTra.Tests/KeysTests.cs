using System.Collections.Generic;
using Xunit;

namespace LorroTra.Tests
{
    /// <summary>Hot keys and blocked key combinations: how they are matched.</summary>
    public class KeysTests
    {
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
    }
}

using System;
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
        public void ADisabledHotKeyRunsNothing()
        {
            // App.ProcessKeyUpMessage runs the action TestKey names. A hot key past its Enabled check
            // reads the live Alt/Shift/Ctrl state: under Mono that needs a display and throws, on
            // Windows it finds them up as this key wants them. Either way a disabled key is matched.
            var hotKeys = new AppHotKeys();
            hotKeys.CloseAppKey.Enabled = false;
            hotKeys.CloseAppKey.Alt = hotKeys.CloseAppKey.Shift = false;
            HotKeyType found = HotKeyType.None;
            Exception matched = Record.Exception(() => found = hotKeys.TestKey(hotKeys.CloseAppKey.KeyCode));
            Assert.True(matched == null && found == HotKeyType.None, "the disabled CloseApp key was matched");
        }
    }
}

using System.Collections.Generic;
using Xunit;

namespace LorroTra.Tests
{
    public class WebTests
    {
        static WebFilter Filter(WebFilterMethod method)
        {
            var filter = new WebFilter { Method = method, PlayBeep = true, ShowMessage = true, ShowMessageBox = false, Report = true };
            filter.BlackList.Add(new WebFilterItem { Text = "*casino*", PlayBeep = false, ShowMessage = false, ShowMessageBox = true, Report = true });
            filter.BlackList.Add(new WebFilterItem { Text = "^https?://bad\\.example/", IsRegExp = true, PlayBeep = true });
            filter.WhiteList.Add(new WebFilterItem { Text = "http://good.example/*" });
            return filter;
        }

        static bool Verify(WebFilter filter, string url, out bool[] flags)
        {
            bool beep = false, message = false, box = false, report = false;
            bool allowed = filter.Verify(url, new List<WebUrl>(), ref beep, ref message, ref box, ref report);
            flags = new[] { beep, message, box, report };
            return allowed;
        }

        [Theory]
        [InlineData("None", "http://casino.example/", true)]
        [InlineData("BlackList", "http://good.example/page", true)]
        [InlineData("BlackList", "http://www.casino.example/", false)]
        [InlineData("BlackList", "https://bad.example/x", false)]
        [InlineData("WhiteList", "http://good.example/page", true)]
        [InlineData("WhiteList", "http://www.casino.example/", false)]
        public void UrlIsAllowedOrBlockedByTheFilterMethodAndItsItems(string method, string url, bool allowed)
        {
            // The method is named as text: an enum of the program in InlineData makes xunit's
            // discovery load the program's WPF references, which Mono lacks.
            var filter = Filter((WebFilterMethod)System.Enum.Parse(typeof(WebFilterMethod), method));
            Assert.Equal(allowed, Verify(filter, url, out _));
        }

        [Fact]
        public void BlackListBlockTakesTheFlagsOfTheFirstMatchingItem()
        {
            var filter = Filter(WebFilterMethod.BlackList);
            filter.BlackList.Add(new WebFilterItem { Text = "casino", PlayBeep = true, ShowMessage = true });
            Assert.False(Verify(filter, "http://casino.example/", out bool[] flags));
            Assert.Equal(new[] { false, false, true, true }, flags);
        }

        [Fact]
        public void WhiteListBlockTakesTheFiltersOwnFlags()
        {
            Assert.False(Verify(Filter(WebFilterMethod.WhiteList), "http://other.example/", out bool[] flags));
            Assert.Equal(new[] { true, true, false, true }, flags);
        }

        [Fact]
        public void BlankItemOrBlankUrlNeverMatches()
        {
            Assert.False(new WebFilterItem { Text = "" }.MatchUrl("http://a.example/"));
            Assert.False(new WebFilterItem { Text = "*" }.MatchUrl(""));
            var filter = new WebFilter { Method = WebFilterMethod.BlackList };
            filter.BlackList.Add(new WebFilterItem());
            Assert.True(Verify(filter, "http://a.example/", out _));
        }

        [Fact]
        public void FilterListReportsChangesOfTheItemsItHolds()
        {
            // WebExplorerFilterConfigPanel enables Save on these changes.
            var collection = new WebFilterItemCollection();
            WebFilterItem kept = new WebFilterItem(), removed = new WebFilterItem();
            collection.Add(kept);
            collection.Add(removed);
            collection.Remove(removed);
            WebFilterItem changed = null;
            collection.WebFilterItemChangedEvent += (sender, item) => changed = item;

            removed.Text = "c";
            Assert.Null(changed);
            kept.Text = "b";
            Assert.Same(kept, changed);
        }

        [Fact]
        public void FavouritesAreActiveOnlyWhenEnabledWithAnEnabledItem()
        {
            var favourites = new WebFavorites();
            favourites.Items.Add(new WebFavoriteItem { Enabled = false });
            Assert.False(favourites.HasActiveItems);
            favourites.Enabled = true;
            Assert.False(favourites.HasActiveItems);
            favourites.Items.Add(new WebFavoriteItem { Enabled = true });
            Assert.True(favourites.HasActiveItems);
            favourites.Enabled = false;
            Assert.False(favourites.HasActiveItems);
        }
    }
}

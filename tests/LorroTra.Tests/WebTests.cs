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
        public void FilterItemCollectionCopiesItemsAndPassesOnTheirChanges()
        {
            var source = new List<WebFilterItem> { new WebFilterItem { Text = "a", Report = true } };
            var collection = new WebFilterItemCollection();
            collection.Read(source);
            WebFilterItem changed = null;
            collection.WebFilterItemChangedEvent += (sender, item) => changed = item;

            collection[0].Text = "b";
            Assert.Same(collection[0], changed);
            Assert.Equal("a", source[0].Text);

            List<WebFilterItem> list = collection.ToList();
            Assert.Equal("b", list[0].Text);
            Assert.True(list[0].Report);
            Assert.NotSame(collection[0], list[0]);

            WebFilterItem removed = collection[0];
            collection.RemoveAt(0);
            changed = null;
            removed.Text = "c";
            Assert.Null(changed);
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

        [Fact]
        public void ApplicationsCollectionCopiesItemsAndPassesOnTheirChanges()
        {
            var app = new WebExplorerApplication { Enabled = true, UseShellExecute = true, CloseAfterAutoBack = false };
            app.FileName.Add(Lang.common, "notepad.exe");
            var collection = new WebExplorerApplicationsCollection();
            collection.Read(new List<WebExplorerApplication> { app });
            WebExplorerApplication changed = null;
            collection.WebExplorerApplicationChangedEvent += (sender, item) => changed = item;

            Assert.NotSame(app, collection[0]);
            Assert.Equal("notepad.exe", collection[0].FileName.GetValue(Lang.pl, null));
            Assert.True(collection[0].UseShellExecute);
            Assert.False(collection[0].CloseAfterAutoBack);

            collection[0].Enabled = false;
            Assert.Same(collection[0], changed);
            Assert.True(app.Enabled);
            Assert.False(collection.ToList()[0].Enabled);
        }
    }
}

using System;
using System.IO;
using Xunit;

namespace LorroTra.Tests
{
    public class DictTests
    {
        static void Add(string id, string pl, string en, string common)
        {
            Dict.AddItem(id, pl, en, null, null, null, null, null, null, null, null, null, null, null, common);
        }

        [Fact]
        public void GivesTheTextInTheAskedLanguage()
        {
            Add("dict.lang", "tak", "yes", "ok");
            Assert.Equal("tak", Dict.GetText("dict.lang", "pl"));
            Assert.Equal("yes", Dict.GetText("dict.lang", "en"));
        }

        [Fact]
        public void FallsBackToTheSharedTextWhenTheLanguageIsMissingOrBlank()
        {
            Add("dict.fallback", "  ", null, "ok");
            Assert.Equal("ok", Dict.GetText("dict.fallback", "pl"));
            Assert.Equal("ok", Dict.GetText("dict.fallback", "en"));
            Assert.Equal("ok", Dict.GetText("dict.fallback", "xx"));
            Assert.Null(Dict.GetText("dict.fallback", "pl", useCommon: false));
        }

        [Fact]
        public void UnknownOrBlankIdGivesNothing()
        {
            Add(" ", "tak", "yes", "ok");
            Assert.Null(Dict.GetText("dict.unknown", "pl"));
            Assert.Null(Dict.GetText(" ", "pl"));
            Assert.Null(Dict.GetText(null, "pl"));
        }

        /// <summary>
        /// App.Run loads Texts.txt from beside the program; App.GetTitle formats each configurator
        /// mode's title from it: TitleLW with the edition and the mode's prefix, TitleTemplate_LW
        /// (Jobs) and TitleZALTATRO_LW with the prefix. A failed web export formats its details into
        /// a text whose id holds a line break.
        /// </summary>
        [Fact]
        public void TheShippedTextsGiveEachConfiguratorTitleTheArgumentsItTakes()
        {
            Assert.True(Dict.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppProps.TextsFileName)));
            string type = AppType.Basic.ToString();
            foreach (Lang lang in Enum.GetValues(typeof(Lang)))
            {
                foreach (string prefix in new[] { "", C.App.LANPrefix, C.App.WEBPrefix })
                {
                    string title = string.Format(Dict.GetText(T.App.TitleLW, lang.ToString()), type, prefix);
                    Assert.Contains(type, title);
                    Assert.Contains(prefix, title);
                    Assert.Contains(prefix, string.Format(Dict.GetText(T.App.TitleTemplate_LW, lang.ToString()), prefix));
                    Assert.Contains(prefix, string.Format(Dict.GetText(T.App.TitleZALTATRO_LW, lang.ToString()), prefix));
                }
            }
            string failed = string.Format(Dict.GetText("Eksport do internetowych kioskow zakonczony niepowodzeniem!\nSzczegoly: {0}", "pl"), "timeout");
            Assert.EndsWith("!\nSzczegoly: timeout", failed);
        }
    }
}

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
    }
}

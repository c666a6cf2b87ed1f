using System;
using System.Xml;
using Xunit;

namespace LorroTra.Tests
{
    public class ModulesTests
    {
        static TextDictionary Text(string common)
        {
            var td = new TextDictionary();
            td.Add(Lang.common, common);
            return td;
        }

        [Fact]
        public void TextDictionaryGivesTheLanguageThenTheCommonTextThenTheDefault()
        {
            var td = new TextDictionary();
            td.Add(Lang.pl, "tak");
            td.Add(Lang.en, "");
            td.Add(Lang.common, "ok");
            td.Add(Lang.pl, "tak2");

            Assert.Equal(3, td.Count);
            Assert.Equal("tak2", td.GetValue(Lang.pl, "d"));
            Assert.Equal("ok", td.GetValue(Lang.en, "d"));
            Assert.Equal("ok", td.GetValue(Lang.fr, "d"));
            Assert.Equal("d", new TextDictionary().GetValue(Lang.pl, "d"));
        }

        [Fact]
        public void TextDictionaryCopyIsIndependentOfItsSource()
        {
            var source = Text("ok");
            var copy = new TextDictionary(source);
            copy.Add(Lang.common, "changed");
            copy.Add(Lang.en, "yes");
            Assert.Equal("ok", source.GetValue(Lang.en, null));
            Assert.Single(source);
            Assert.Empty(new TextDictionary(null));
        }

        [Fact]
        public void TextDictionaryEmptinessAndClearKeepTheCommonText()
        {
            var td = new TextDictionary();
            td.Add(Lang.pl, "");
            Assert.True(td.IsEmpty);
            td.Add(Lang.en, "yes");
            td.Add(Lang.common, "ok");
            Assert.False(td.IsEmpty);
            td.ClearWithoutCommon();
            Assert.False(td.ContainsLanguage(Lang.en));
            Assert.True(td.ContainsLanguage(Lang.common));
        }

        const string Offers =
            "<Pages><Page><name>Kierowca_job</name><description>Prawo jazdy</description>" +
            "<Identyfikator>17</Identyfikator><StanowiskoOferowane>Kierowca</StanowiskoOferowane>" +
            "<Trade>Transport</Trade><RodzajZatrudnienia>umowa</RodzajZatrudnienia>" +
            "<ZawodWykonywany><KodZawodu>832201</KodZawodu><OpisZawodu>kierowca</OpisZawodu></ZawodWykonywany>" +
            "<Wynagrodzenie><KwotaWynagrodzeniaOd>4000</KwotaWynagrodzeniaOd><SystemWynagrodzenia>czasowy</SystemWynagrodzenia></Wynagrodzenie>" +
            "<Pracodawca><NazwaPracodawcy>Firma</NazwaPracodawcy><NIP>123</NIP></Pracodawca>" +
            "<Wymagania><WymaganeWyksztalcenie><PoziomWyksztalcenia>srednie</PoziomWyksztalcenia></WymaganeWyksztalcenie>" +
            "<WymaganeWyksztalcenie><PoziomWyksztalcenia>zawodowe</PoziomWyksztalcenia></WymaganeWyksztalcenie></Wymagania>" +
            "<KontaktPracodawca><Nazwisko>Nowak</Nazwisko><Telefon>555</Telefon></KontaktPracodawca>" +
            "</Page><Page><name>Bez opisu</name></Page></Pages>";

        [Fact]
        public void JobOfferIsReadFromItsXmlAsTheModuleReadsTheFeed()
        {
            var doc = new XmlDocument();
            doc.LoadXml(Offers);
            XmlNode page = doc.DocumentElement.SelectNodes("Page")[0];

            JobOfferXmlDefinition offer = JobOfferXmlDefinition.CreateObject(page, null);
            Assert.NotNull(offer);
            Assert.Equal("Kierowca", offer.Name);
            Assert.Equal("Prawo jazdy", offer.Description);
            Assert.Equal(page.OuterXml, offer.Xml);

            JobOfferDefinition jo = offer.JobOffer;
            Assert.Equal("17", jo.Identyfikator);
            Assert.Equal("Kierowca", jo.StanowiskoOferowane);
            Assert.True(jo.IsTradeDefined);
            Assert.Equal("Transport", jo.Trade);
            Assert.Equal("umowa", jo.RodzajZatrudnienia);
            Assert.Equal("832201", jo.ZawodWykonywany.KodZawodu);
            Assert.Equal("kierowca", jo.ZawodWykonywany.OpisZawodu);
            Assert.Equal("4000", jo.Wynagrodzenie.KwotaWynagrodzeniaOd);
            Assert.Equal("czasowy", jo.Wynagrodzenie.SystemWynagrodzenia);
            Assert.Equal("Firma", jo.Pracodawca.NazwaPracodawcy);
            Assert.Equal("123", jo.Pracodawca.NIP);
            Assert.Equal(new[] { "srednie", "zawodowe" }, jo.Wymagania.WymaganeWyksztalcenieList.ConvertAll(w => w.PoziomWyksztalcenia));
            Assert.Equal("Nowak", jo.KontaktPracodawca.Nazwisko);
            Assert.Equal("555", jo.KontaktPracodawca.Telefon);
        }

        [Fact]
        public void JobOfferWithoutTradeOrNodeKeepsItsDefaults()
        {
            var doc = new XmlDocument();
            doc.LoadXml(Offers);
            var jo = new JobOfferDefinition();
            jo.ReadFromXml(doc.DocumentElement, "Page[2]");
            Assert.False(jo.IsTradeDefined);
            Assert.Null(jo.Trade);

            var missing = new JobOfferDefinition();
            missing.ReadFromXml(doc.DocumentElement, "Nothing");
            Assert.Equal("", missing.Identyfikator);
            Assert.Empty(missing.Wymagania.WymaganeWyksztalcenieList);
        }
    }
}

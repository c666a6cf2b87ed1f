using System;
using System.Collections.Generic;
using System.Xml;

namespace LorroTra
{
    // The element names the parts in JobOfferDefinition.cs read; like the rest of the job-offer
    // XML, each element is named after its property.
    public partial class JobOfferDefinition_ZawodWykonywany
    {
        const string xKodZawodu = "KodZawodu";
        const string xOpisZawodu = "OpisZawodu";
    }

    public partial class JobOfferDefinition_Wynagrodzenie
    {
        const string xKwotaWynagrodzeniaOd = "KwotaWynagrodzeniaOd";
        const string xKwotaWynagrodzeniaDo = "KwotaWynagrodzeniaDo";
        const string xSystemWynagrodzenia = "SystemWynagrodzenia";
    }

    public partial class JobOfferDefinition_Pracodawca
    {
        const string xNazwaPracodawcy = "NazwaPracodawcy";
        const string xNIP = "NIP";
        const string xAdresPracodawcy = "AdresPracodawcy";
    }

    public partial class JobOfferDefinition_Wymagania_WymaganyZawod
    {
        const string xKodZawodu = "KodZawodu";
        const string xOpisZawodu = "OpisZawodu";
        const string xStaz = "Staz";
        const string xWagaWymagania = "WagaWymagania";
    }

    /// <summary>
    /// One education level an offer asks for.
    /// </summary>
    public class JobOfferDefinition_Wymagania_WymaganeWyksztalcenie
    {
        public string PoziomWyksztalcenia { get; set; }

        public JobOfferDefinition_Wymagania_WymaganeWyksztalcenie()
        {
            PoziomWyksztalcenia = "";
        }

        public void ReadFromXml(XmlNode xmlNode, string xPath)
        {
            XmlNode node = Conv.ToNode(xmlNode, xPath);
            if (node == null)
                return;
            try
            {
                PoziomWyksztalcenia = node.GetString("PoziomWyksztalcenia");
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }
    }

    /// <summary>
    /// The requirements of an offer: the education levels it asks for, one
    /// WymaganeWyksztalcenie element each.
    /// </summary>
    public class JobOfferDefinition_Wymagania
    {
        public List<JobOfferDefinition_Wymagania_WymaganeWyksztalcenie> WymaganeWyksztalcenieList { get; set; }

        public JobOfferDefinition_Wymagania()
        {
            WymaganeWyksztalcenieList = new List<JobOfferDefinition_Wymagania_WymaganeWyksztalcenie>();
        }

        public void ReadFromXml(XmlNode xmlNode, string xPath)
        {
            XmlNode node = Conv.ToNode(xmlNode, xPath);
            if (node == null)
                return;
            try
            {
                foreach (XmlNode child in node.SelectNodes("WymaganeWyksztalcenie"))
                {
                    JobOfferDefinition_Wymagania_WymaganeWyksztalcenie item = new JobOfferDefinition_Wymagania_WymaganeWyksztalcenie();
                    item.ReadFromXml(child, null);
                    WymaganeWyksztalcenieList.Add(item);
                }
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }
    }

    /// <summary>
    /// How to apply for an offer; read with the offer, shown from the offer's own XML.
    /// </summary>
    public class JobOfferDefinition_Aplikowanie
    {
        public void ReadFromXml(XmlNode xmlNode, string xPath)
        {
        }
    }

    /// <summary>
    /// The labour office contact of an offer; read with the offer, shown from the offer's own XML.
    /// </summary>
    public class JobOfferDefinition_KontaktPUP
    {
        public void ReadFromXml(XmlNode xmlNode, string xPath)
        {
        }
    }
}

/*
 * Maps an XML job-offer element onto plain objects whose fields are strings or nested sub-objects.
 * JobOfferDefinition.ReadFromXml resolves its node with Conv.ToNode and reads each scalar child as
 * text with GetString. For each nested object, it passes its own node and an element name to that
 * object's ReadFromXml, which resolves its sub-node the same way. Constructors first put empty
 * strings and fresh sub-objects in place, so any field not reassigned by a read keeps that
 * default. An exception during a read goes to App.ReportException instead of propagating.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Xml;

namespace LorroTra {
public class JobOfferDefinition_KontaktPracodawca
{
   public string Nazwisko { get; set; }
   public string Imie { get; set; }
   public string Telefon { get; set; }
   public string Stanowisko { get; set; }
   public string Termin { get; set; }
   public string Godziny { get; set; }
   public string MiejsceAplikowania { get; set; }

   public void ReadFromXml(XmlNode xmlNode, string xPath)
   {
     // When the path finds no node, the method returns and every field keeps its constructor
     // value. For example, an offer without a KontaktPracodawca element leaves all seven strings
     // empty.
     XmlNode node = Conv.ToNode(xmlNode, xPath);
     if (node == null)
       return;
     try
     {
       Nazwisko = node.GetString("Nazwisko");
       Imie = node.GetString("Imie");
       Telefon = node.GetString("Telefon");
       Stanowisko = node.GetString("Stanowisko");
       Termin = node.GetString("Termin");
       Godziny = node.GetString("Godziny");
       MiejsceAplikowania = node.GetString("MiejsceAplikowania");
     }
     catch (Exception ex)
     {
       // The exception is reported, not rethrown. Fields assigned before the failing call keep
       // their new values and the rest keep their old ones.
       App.ReportException(ex);
     }
   }

   public JobOfferDefinition_KontaktPracodawca()
   {
     Nazwisko = "";
     Imie = "";
     Telefon = "";
     Stanowisko = "";
     Termin = "";
     Godziny = "";
     MiejsceAplikowania = "";
   }
}


public class JobOfferDefinition
{
   /// <summary>
   /// Backing field for the Wymagania property, which creates the instance lazily. It is null until
   /// the getter first runs.
   /// </summary>
   private JobOfferDefinition_Wymagania wymagania;

   public string Identyfikator { get; set; }
   public string StanowiskoOferowane { get; set; }
   public string NrStanowiska { get; set; }
   public string NrOferty { get; set; }
   public string DataWplyniecia { get; set; }
   public string DataWygasniecia { get; set; }
   public string ZakresObowiazkow { get; set; }
   public string DataRozpoczecia { get; set; }

   public JobOfferDefinition_ZawodWykonywany ZawodWykonywany { get; set; }

   public string LiczbaWolnychMiejsc { get; set; }
   public string Przeznaczenie { get; set; }
   public string RodzajZatrudnienia { get; set; }
   public string Zmianowosc { get; set; }

   public JobOfferDefinition_Wynagrodzenie Wynagrodzenie { get; set; }

   public string TypOferty { get; set; }
   public string CzyPfron { get; set; }
   public string CzySubsydiowana { get; set; }
   public string KategoriaOferty { get; set; }

   public JobOfferDefinition_Pracodawca Pracodawca { get; set; }

   public string MiejsceWykonywaniaPracy { get; set; }

   public JobOfferDefinition_Wymagania Wymagania
   {
     get
     {
       // The getter never returns null. A null backing field, including one set to null through
       // the setter, is replaced by a new empty instance on the next read.
       if (wymagania == null)
         wymagania = new JobOfferDefinition_Wymagania();
       return wymagania;
     }
     set { wymagania = value; }
   }

   public JobOfferDefinition_Aplikowanie Aplikowanie { get; set; }

   public JobOfferDefinition_KontaktPUP KontaktPUP { get; set; }

   public JobOfferDefinition_KontaktPracodawca KontaktPracodawca { get; set; }

   public string GodzRozpPracy { get; set; }
   public string WymiarZatrudn { get; set; }
   public string LiczbaGodzinDzien { get; set; }
   public string LiczbaGodzinTydzien { get; set; }

   public bool IsTradeDefined { get; set; }
   public string Trade { get; set; }

   public void ReadFromXml(XmlNode xmlNode, string xPath)
   {
     XmlNode node = Conv.ToNode(xmlNode, xPath);
     if (node == null)
       return;
     try
     {
       // Records whether a Trade child element exists, separately from the text read on the next
       // line. This lets callers tell an absent element apart from whatever GetString yields for
       // it.
       IsTradeDefined = node.SelectSingleNode("Trade") != null;
       Trade = node.GetString("Trade");
       Identyfikator = node.GetString("Identyfikator");
       StanowiskoOferowane = node.GetString("StanowiskoOferowane");
       NrStanowiska = node.GetString("NrStanowiska");
       NrOferty = node.GetString("NrOferty");
       DataWplyniecia = node.GetString("DataWplyniecia");
       DataWygasniecia = node.GetString("DataWygasniecia");
       ZakresObowiazkow = node.GetString("ZakresObowiazkow");
       DataRozpoczecia = node.GetString("DataRozpoczecia");
       // Each nested object reads from the child element named here, relative to this offer's
       // node. Reads run in sequence, so an exception at any step leaves every later field unread.
       ZawodWykonywany.ReadFromXml(node, "ZawodWykonywany");
       LiczbaWolnychMiejsc = node.GetString("LiczbaWolnychMiejsc");
       Przeznaczenie = node.GetString("Przeznaczenie");
       RodzajZatrudnienia = node.GetString("RodzajZatrudnienia");
       Zmianowosc = node.GetString("Zmianowosc");
       Wynagrodzenie.ReadFromXml(node, "Wynagrodzenie");
       TypOferty = node.GetString("TypOferty");
       CzyPfron = node.GetString("CzyPfron");
       CzySubsydiowana = node.GetString("CzySubsydiowana");
       KategoriaOferty = node.GetString("KategoriaOferty");
       Pracodawca.ReadFromXml(node, "Pracodawca");
       MiejsceWykonywaniaPracy = node.GetString("MiejsceWykonywaniaPracy");
       // Goes through the lazy getter, so a Wymagania instance is created at this point if none
       // exists yet.
       Wymagania.ReadFromXml(node, "Wymagania");
       Aplikowanie.ReadFromXml(node, "Aplikowanie");
       KontaktPUP.ReadFromXml(node, "KontaktPUP");
       KontaktPracodawca.ReadFromXml(node, "KontaktPracodawca");
       GodzRozpPracy = node.GetString("GodzRozpPracy");
       WymiarZatrudn = node.GetString("WymiarZatrudn");
       LiczbaGodzinDzien = node.GetString("LiczbaGodzinDzien");
       LiczbaGodzinTydzien = node.GetString("LiczbaGodzinTydzien");
     }
     catch (Exception ex)
     {
       // Reported rather than thrown, so a caller gets back a partly filled offer with no error
       // signal of its own.
       App.ReportException(ex);
     }
   }

   public JobOfferDefinition()
   {
     Identyfikator = "";
     StanowiskoOferowane = "";
     NrStanowiska = "";
     NrOferty = "";
     DataWplyniecia = "";
     DataWygasniecia = "";
     ZakresObowiazkow = "";
     DataRozpoczecia = "";
     ZawodWykonywany = new JobOfferDefinition_ZawodWykonywany();
     LiczbaWolnychMiejsc = "";
     Przeznaczenie = "";
     RodzajZatrudnienia = "";
     Zmianowosc = "";
     Wynagrodzenie = new JobOfferDefinition_Wynagrodzenie();
     TypOferty = "";
     CzyPfron = "";
     CzySubsydiowana = "";
     KategoriaOferty = "";
     Pracodawca = new JobOfferDefinition_Pracodawca();
     MiejsceWykonywaniaPracy = "";
     // Goes through the setter, leaving the backing field null so the first getter access creates
     // the object.
     Wymagania = null;
     Aplikowanie = new JobOfferDefinition_Aplikowanie();
     KontaktPUP = new JobOfferDefinition_KontaktPUP();
     KontaktPracodawca = new JobOfferDefinition_KontaktPracodawca();
     GodzRozpPracy = "";
     WymiarZatrudn = "";
     LiczbaGodzinDzien = "";
     LiczbaGodzinTydzien = "";
     IsTradeDefined = false;
     // Trade starts as null rather than an empty string, unlike the other string fields, and
     // matches IsTradeDefined being false before any read.
     Trade = null;
   }
}
}

/*
 * Four partial classes each hold a small group of string properties and fill them from an XML
 * subtree. Each class follows the same pattern. Its properties start as empty strings, and its
 * static constructor checks the license before the type can be used. Its ReadFromXml first
 * resolves a target node from a parent node and an XPath through Conv.ToNode, then copies each
 * value off that node with GetString. Read failures go to App.ReportException rather than to the
 * caller. Instances can therefore be built and then filled repeatedly, and a missing node or a
 * failed read leaves earlier values in place.
 */
using System;
using System.Text;
using System.Xml;
using System.Windows;
using System.Windows.Markup;
using System.ComponentModel;
using System.Printing;

using Ionic.Zip;
using System.Security.Cryptography;
using System.Windows.Controls;
using System.Windows.Threading;


namespace LorroTra
{
            [LicenseProvider(typeof(Protection.LicenseProvider))]
            public partial class JobOfferDefinition_ZawodWykonywany
                {
                public string KodZawodu
                    {
                    get;
                    set;
                    }

                public string OpisZawodu
                    {
                    get;
                    set;
                    }

                /// <summary>
                /// Starting every property at an empty string lets callers read the properties
                /// before any XML is loaded. If the node is later missing, the values stay empty
                /// rather than being null.
                /// </summary>
                public JobOfferDefinition_ZawodWykonywany()
                    {
                    KodZawodu = "";
                    OpisZawodu = "";
                    }

                /// <summary>
                /// LicenseManager.Validate throws when no valid license is granted. Because it runs
                /// during type initialization, that failure surfaces as a
                /// TypeInitializationException on first use of the class.
                /// </summary>
                static JobOfferDefinition_ZawodWykonywany()
                    {
                    LicenseManager.Validate(typeof(JobOfferDefinition_ZawodWykonywany));
                    }

                /// <summary>
                /// Resolves the node first and then copies each field from it in order. Calling it
                /// again with another node overwrites only the fields that are read before any
                /// exception.
                /// </summary>
                public void ReadFromXml(XmlNode xmlNode, string xPath)
                    {

                    XmlNode XmlNode = Conv.ToNode(xmlNode, xPath);
                    // When Conv.ToNode finds nothing, the method returns before the try block. The
                    // current property values are left untouched and nothing is reported.
                    if (XmlNode == null) return;
                    try
                        {

                        // The assignments run in sequence inside one try block. If the second read
                        // throws, the first property already holds its new value while the later
                        // ones keep their old values.
                        this.KodZawodu = XmlNode.GetString(xKodZawodu, null);


                        this.OpisZawodu = XmlNode.GetString(xOpisZawodu, null);
                        }
                    catch (Exception EE)
                        { App.ReportException(EE); }

                    }

                }

            [LicenseProvider(typeof(Protection.LicenseProvider))]
            public partial class JobOfferDefinition_Wynagrodzenie
                {
                public string KwotaWynagrodzeniaOd
                    {
                    get;
                    set;
                    }

                public string KwotaWynagrodzeniaDo
                    {
                    get;
                    set;
                    }

                public string SystemWynagrodzenia
                    {
                    get;
                    set;
                    }

                /// <summary>
                /// Initializing all three strings to empty keeps an unread instance consistent with
                /// the empty-string convention shared by these classes.
                /// </summary>
                public JobOfferDefinition_Wynagrodzenie()
                    {
                    KwotaWynagrodzeniaOd = "";
                    KwotaWynagrodzeniaDo = "";
                    SystemWynagrodzenia = "";
                    }

                static JobOfferDefinition_Wynagrodzenie()
                    {
                    LicenseManager.Validate(typeof(JobOfferDefinition_Wynagrodzenie));
                    }

                /// <summary>
                /// Follows the same resolve, then read, then report sequence as the other readers.
                /// The amount properties are stored as strings exactly as read, with no numeric
                /// parsing, so no range between them is checked here.
                /// </summary>
                public void ReadFromXml(XmlNode xmlNode, string xPath)
                    {

                    XmlNode XmlNode = Conv.ToNode(xmlNode, xPath);
                    if (XmlNode == null) return;
                    try
                        {

                        this.KwotaWynagrodzeniaOd = XmlNode.GetString(xKwotaWynagrodzeniaOd, null);


                        this.KwotaWynagrodzeniaDo = XmlNode.GetString(xKwotaWynagrodzeniaDo, null);


                        this.SystemWynagrodzenia = XmlNode.GetString(xSystemWynagrodzenia, null);
                        }
                    catch (Exception EE)
                        { App.ReportException(EE); }

                    }

                }

            [LicenseProvider(typeof(Protection.LicenseProvider))]
            public partial class JobOfferDefinition_Pracodawca
                {
                public string NazwaPracodawcy
                    {
                    get;
                    set;
                    }

                public string NIP
                    {
                    get;
                    set;
                    }

                public string AdresPracodawcy
                    {
                    get;
                    set;
                    }

                /// <summary>
                /// Sets all three properties to empty so an employer block that is never read still
                /// exposes non-null text.
                /// </summary>
                public JobOfferDefinition_Pracodawca()
                    {
                    NazwaPracodawcy = "";
                    NIP = "";
                    AdresPracodawcy = "";
                    }

                static JobOfferDefinition_Pracodawca()
                    {
                    LicenseManager.Validate(typeof(JobOfferDefinition_Pracodawca));
                    }

                /// <summary>
                /// A missing node returns early without reporting. Any exception raised by the
                /// reads is caught and sent to App.ReportException instead of being passed to the
                /// caller.
                /// </summary>
                public void ReadFromXml(XmlNode xmlNode, string xPath)
                    {

                    XmlNode XmlNode = Conv.ToNode(xmlNode, xPath);
                    if (XmlNode == null) return;
                    try
                        {

                        this.NazwaPracodawcy = XmlNode.GetString(xNazwaPracodawcy, null);


                        this.NIP = XmlNode.GetString(xNIP, null);


                        this.AdresPracodawcy = XmlNode.GetString(xAdresPracodawcy, null);
                        }
                    catch (Exception EE)
                        { App.ReportException(EE); }
                    }
                }

            [LicenseProvider(typeof(Protection.LicenseProvider))]
            public partial class JobOfferDefinition_Wymagania_WymaganyZawod
                {
                public string KodZawodu
                    {
                    get;
                    set;
                    }

                public string OpisZawodu
                    {
                    get;
                    set;
                    }

                public string Staz
                    {
                    get;
                    set;
                    }

                public string WagaWymagania
                    {
                    get;
                    set;
                    }

                /// <summary>
                /// This class shares KodZawodu and OpisZawodu with
                /// JobOfferDefinition_ZawodWykonywany and adds Staz and WagaWymagania. All four
                /// start empty.
                /// </summary>
                public JobOfferDefinition_Wymagania_WymaganyZawod()
                    {
                    KodZawodu = "";
                    OpisZawodu = "";
                    Staz = "";
                    WagaWymagania = "";
                    }

                static JobOfferDefinition_Wymagania_WymaganyZawod()
                    {
                    LicenseManager.Validate(typeof(JobOfferDefinition_Wymagania_WymaganyZawod));
                    }

                /// <summary>
                /// Reads four values in order from the resolved node. An exception part way through
                /// leaves the earlier properties updated and the later ones unchanged.
                /// </summary>
                public void ReadFromXml(XmlNode xmlNode, string xPath)
                    {

                    XmlNode XmlNode = Conv.ToNode(xmlNode, xPath);
                    if (XmlNode == null) return;
                    try
                        {

                        this.KodZawodu = XmlNode.GetString(xKodZawodu, null);


                        this.OpisZawodu = XmlNode.GetString(xOpisZawodu, null);


                        this.Staz = XmlNode.GetString(xStaz, null);


                        // This is the last read, so WagaWymagania is updated only when every
                        // earlier GetString call in this method has succeeded.
                        this.WagaWymagania = XmlNode.GetString(xWagaWymagania, null);
                        }
                    catch (Exception EE)
                        { App.ReportException(EE); }

                    }

                }
}

using System;
using System.IO;
using System.Xml;
using System.Windows;
using System.Net;

namespace LorroTra
{
    /// <summary>
    /// Managed XML dokument použitý uvntř IT
    /// </summary>
    public class XmlDoc
    {
        /// <summary>
        /// Null only after a failed load in a constructor, which then throws anyway. Root returns
        /// null when this field is null.
        /// </summary>
        private XmlDocument document;

        /// <summary>
        /// Výchozí element dokumentu
        /// </summary>
        public XmlNode Root
        {
            get
            {
                if (document == null)
                    return null;
                else
                    return document.DocumentElement;
            }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public XmlDoc()
        {
            document = null;

            // create new Xml document object
            document = new XmlDocument();
            // A null XmlResolver keeps external entities and DTDs from being resolved while
            // loading.
            document.XmlResolver = null;
        }

        /// <summary>
        /// Konstruktor načítající xml ze souboru
        /// </summary>
        /// <param name="filePath">Cesta k souboru xml</param>
        /// <exception cref="System.Exception">V případě chyby (chybějící soubor, chyba při načítání)</exception>
        public XmlDoc(string filePath)
        {
            document = null;

            // A missing file is reported separately from a parse failure.
            if (!File.Exists(filePath))
                throw new Exception("Unable to find XML configuration file");

            try
            {
                // load XML file
                document = new XmlDocument();
                document.XmlResolver = null;
                document.Load(filePath);
            }
            catch (Exception ex)
            {
                // The original exception is reported, then replaced with a generic one, so callers
                // only see the message text.
                document = null;
                App.ReportException(ex);
                throw new Exception("Error during loading XML configuration file");
            }
        }

        /// <summary>
        /// Konstruktor načítající xml z proudu
        /// </summary>
        /// <param name="stream">Proud s obsahem xml</param>
        /// <exception cref="System.Exception">V případě chyby (chybějící proud, chyba při načítání)</exception>
        public XmlDoc(Stream stream)
        {
            document = null;

            // A null stream throws before any document is created.
            if (stream == null)
                throw new Exception("Nebyla předána cesta k souboru");

            try
            {
                // load XML
                document = new XmlDocument();
                document.XmlResolver = null;
                document.Load(stream);
            }
            catch (Exception ex)
            {
                document = null;
                App.ReportException(ex);
                throw new Exception("Chyba při načítání XML souboru");
            }
        }

        /// <summary>
        /// Vrací získanou hodnotu pro zadanou cestu
        /// </summary>
        /// <param name="xPath">Cesta k hodnotě</param>
        /// <param name="defaultValue">Výchozí hodnota, která je vrácena, když nebyla hodnota nalezena</param>
        public string GetString(string xPath, string defaultValue = "")
        {
            // All getters pass Root, which may be null, to Conv together with a default value for
            // a missing node.
            return Conv.ToString(Root, xPath, defaultValue);
        }

        public int GetInt(string xPath, int defaultValue = 0)
        {
            return Conv.ToInt(Root, xPath, defaultValue);
        }

        public bool GetBool(string xPath, bool defaultValue = false)
        {
            return Conv.ToBool(Root, xPath, defaultValue);
        }

        /// <summary>
        /// GetFloat, GetDouble and GetSize take no default. They fall back to 0 or Size.Empty.
        /// </summary>
        public float GetFloat(string xPath)
        {
            return Conv.ToFloat(Root, xPath, 0f);
        }

        public double GetDouble(string xPath)
        {
            return Conv.ToDouble(Root, xPath, 0d);
        }

        public Size GetSize(string xPath)
        {
            return Conv.ToSize(Root, xPath, Size.Empty);
        }

        public T GetEnum<T>(string xPath, T defaultValue)
        {
            return Conv.ToEnum<T>(Root, xPath, defaultValue);
        }

        /// <summary>
        /// Načtení XML z textu
        /// </summary>
        public void LoadXml(string xml)
        {
            // Reuses the existing document, so a successful load replaces its previous content.
            if (document == null)
            {
                document = new XmlDocument();
                document.XmlResolver = null;
            }

            try
            {
                // Parse errors are reported and swallowed. After a failure the document may keep
                // its earlier content, so callers cannot tell whether the load worked.
                document.LoadXml(xml);
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }

        /// <summary>
        /// Načtení XML z URL adresy
        /// </summary>
        /// <param name="url">Adresa XML dokumentu</param>
        public void LoadFromUrl(string url)
        {
            try
            {
                byte[] raw;
                // The data is downloaded in full before parsing. Network and parse errors are both
                // only reported, not thrown.
                using (WebClient web = new WebClient())
                {
                    raw = web.DownloadData(url);
                }
                if (document == null)
                {
                    document = new XmlDocument();
                    document.XmlResolver = null;
                }
                // The stream is never disposed. A MemoryStream holds no unmanaged resources.
                MemoryStream stream = new MemoryStream(raw);
                stream.Position = 0;
                document.Load(stream);
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }

        /// <summary>
        /// Vytvoří a vrátí LorroTra.XmlDoc objekt
        /// </summary>
        public static XmlDoc CreateObject(string filePath)
        {
            // A factory that never throws. It returns null on a missing file or a load error,
            // after reporting the error.
            try
            {
                return new XmlDoc(filePath);
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return null;
            }
        }

        public static XmlDoc CreateObject(Stream stream)
        {
            try
            {
                return new XmlDoc(stream);
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return null;
            }
        }
    }
}

/*
 * Keeps a most-recently-used list of file paths, capped at MaxItems, and stores it in an XML file
 * named from Name plus "_mru.xml". The public constructor checks its arguments and loads the
 * stored list straight away. Add puts a path at the front and trims the list. Save must be called
 * to write the list back. Paths are trimmed and lowercased both when loaded and when added, so
 * duplicates are matched regardless of case. CreateObject wraps the constructor and returns null
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;

namespace LorroTra {
    public class MRUFiles {
        /// <summary>
        /// The getter creates an empty list on first access, so setting Files to null, as Read
        /// does, only resets the list to empty.
        /// </summary>
        List<string> files = null;
        public List<string> Files {
            get {
                if (files == null) files = new List<string>();
                return files;
            }
            set {
                files = value;
            }
        }

        string name = null;
        public string Name {
            get { return name; }
            set { name = value; }
        }

        int maxItems = 0;
        public int MaxItems {
            get { return maxItems; }
            set { maxItems = value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private MRUFiles() {
            files = null;
            name = null;
            maxItems = 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MRUFiles(string name, int maxItems) {
            files = null;
            this.name = null;
            this.maxItems = 0;

            // A blank name or a non-positive maxItems throws here; CreateObject turns this into a
            // null result.
            if (string.IsNullOrWhiteSpace(name) || maxItems <= 0)
                throw new Exception("bad MRUFiles parameters!");

            this.name = name;
            this.maxItems = maxItems;
            Read();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void Read() {
            Files = null;
            // If XmlDoc.CreateObject yields null, Read returns and the list stays empty.
            var doc = XmlDoc.CreateObject(string.Format("{0}_mru.xml", Name.Trim()));
            if (doc == null) return;

            foreach (XmlNode node in doc.Root.ChildNodes) {
                // Each child node's "path" attribute is trimmed and lowercased; entries whose file
                // no longer exists are dropped, so the loaded list may be shorter than the stored
                // one.
                var filePath = node.GetString("path", null).Trim().ToLower();
                if (File.Exists(filePath))
                    Files.Add(filePath);

                // Reading stops once MaxItems paths have been kept, even if more nodes follow.
                if (Files.Count >= MaxItems)
                    break;
            }
            return;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Save() {
            // Writes a "doc" root with one "item" element per path, each holding it in a "path"
            // attribute, as indented UTF-8.
            System.Xml.XmlTextWriter textWriter = new System.Xml.XmlTextWriter(string.Format("{0}_mru.xml", Name.Trim()), System.Text.Encoding.UTF8);
            textWriter.Formatting = System.Xml.Formatting.Indented;
            textWriter.WriteStartDocument();
            textWriter.WriteStartElement("doc");
            foreach (string filePath in Files) {
                textWriter.WriteStartElement("item");
                textWriter.WriteAttributeString("path", filePath.Trim());
                textWriter.WriteEndElement();
            }
            textWriter.WriteEndElement();
            textWriter.WriteEndDocument();
            textWriter.Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Add(string filePath) {
            if (string.IsNullOrWhiteSpace(filePath)) return;
            if (!File.Exists(filePath)) return;

            var newfilePath = filePath.Trim().ToLower();
            var i = Files.IndexOf(newfilePath);
            // An existing entry is removed first so that it moves to the front. For example, with
            // MaxItems 3 and [a,b,c], Add(b) gives [b,a,c], while Add(d) drops c and gives
            // [d,a,b].
            if (i > -1) Files.RemoveAt(i);
 
            if (Files.Count >= MaxItems) Files.RemoveAt(MaxItems - 1);

            Files.Insert(0, newfilePath);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MRUFiles CreateObject(string name, int maxItems) {
            try {
                return new MRUFiles(name, maxItems);
            } catch {
                return null;
            }
        }
    }
}

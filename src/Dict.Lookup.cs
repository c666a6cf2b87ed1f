/*
 * Stores translations per id in the shared Items map and reads them back with a fallback. AddItem
 * files each text under a fixed language code or "common"; GetText returns the requested
 * language's text, else the common one, else null.
 */
using System.Collections.Generic;

namespace LorroTra {
    public static partial class Dict {
        /// <summary>
        /// A blank or whitespace id is ignored silently.
        /// </summary>
        public static void AddItem(string id, string pl, string en, string ge, string fr, string es, string it, string ru, string sk, string cs, string ua, string by, string hu, string ro, string common) {
            if (string.IsNullOrWhiteSpace(id)) {
                return;
            }

            Dictionary<string, string> item = new Dictionary<string, string>();
            item["pl"] = pl;
            item["en"] = en;
            item["ge"] = ge;
            item["fr"] = fr;
            item["es"] = es;
            item["it"] = it;
            item["ru"] = ru;
            item["sk"] = sk;
            item["cs"] = cs;
            item["ua"] = ua;
            item["by"] = by;
            item["hu"] = hu;
            item["ro"] = ro;
            item["common"] = common;

            // The indexer replaces any earlier entry, so adding an id twice keeps only the last
            // values.
            Items[id] = item;
        }

        public static string GetText(string id, string language, bool useCommon = true) {
            if (string.IsNullOrWhiteSpace(id)) {
                return null;
            }

            if (!Items.ContainsKey(id)) {
                return null;
            }

            var pos = Items[id];
            if (pos == null) {
                return null;
            }

            // Missing or blank text falls through: en "" with common "OK" gives "OK".
            if (pos.ContainsKey(language) && !string.IsNullOrWhiteSpace(pos[language])) {
                return pos[language];
            }

            if (useCommon && pos.ContainsKey("common")) {
                // Returned even when itself null or blank.
                return pos["common"];
            }

            return null;
        }
    }
}

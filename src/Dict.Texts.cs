using System.IO;
using System.Text;

namespace LorroTra {
    public static partial class Dict {
        /// <summary>
        /// Loads the program's texts file into the table: one text a line, its id and then its
        /// variants separated by tabs in the order AddItem takes them (pl, en, ge, fr, es, it, ru,
        /// sk, cs, ua, by, hu, ro, common). The two characters \n stand for a line break. Blank
        /// lines are skipped (an id may start with '#');
        /// a missing file leaves the table as it is. False when the file cannot be read.
        /// </summary>
        public static bool Load(string filePath) {
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath)) {
                return true;
            }

            try {
                foreach (string line in File.ReadAllLines(filePath, Encoding.UTF8)) {
                    if (string.IsNullOrWhiteSpace(line)) {
                        continue;
                    }

                    string[] c = line.Split('\t');
                    string[] v = new string[15];
                    for (int i = 0; i < v.Length && i < c.Length; i++) {
                        v[i] = c[i].Replace("\\n", "\n");
                    }
                    AddItem(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8], v[9], v[10], v[11], v[12], v[13], v[14]);
                }
                return true;
            }
            catch (System.Exception) {
                return false;
            }
        }
    }
}

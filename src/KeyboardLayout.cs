/*
 * Builds a list of the keyboard layouts installed on the machine by reading the registry key for
 * keyboard layouts under HKEY_LOCAL_MACHINE. Each subkey name becomes a layout ID, and that
 * subkey's "Layout Text" value becomes the display name. The resulting objects only hold those two
 * strings.
 */
namespace LorroTra
{
    using System.Collections.Generic;

    public class KeyboardLayout
    {
        private string layoutId;
        private string name;

        public KeyboardLayout()
        {
            this.layoutId = null;
            this.name = null;
        }

        public KeyboardLayout(string layout_id, string name)
        {
            this.layoutId = null;
            this.name = null;
            this.LayoutID = layout_id;
            this.Name = name;
        }

        /// <summary>
        /// Returns an empty list when the Keyboard Layouts key can't be opened. Otherwise it
        /// returns one entry per subkey, in the order GetSubKeyNames returns them.
        /// </summary>
        public static List<KeyboardLayout> GetKeyboardLayoutList()
        {
            List<KeyboardLayout> list = new List<KeyboardLayout>();
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Keyboard Layouts", false);
            if (key != null)
            {
                string[] subKeyNames = key.GetSubKeyNames();
                int index = 0;
                while (true)
                {
                    // The loop ends after the last subkey name, and the parent key is closed
                    // before the list is returned.
                    if (index >= subKeyNames.Length)
                    {
                        key.Close();
                        break;
                    }
                    string layout_id = subKeyNames[index];
                    Microsoft.Win32.RegistryKey key2 = key.OpenSubKey(layout_id, false);
                    // A missing "Layout Text" value gives a null name, while a value stored as a
                    // non-string type makes this cast throw InvalidCastException.
                    string name = (string) key2.GetValue("Layout Text");
                    list.Add(new KeyboardLayout(layout_id, name));
                    key2.Close();
                    index++;
                }
            }
            return list;
        }

        public string LayoutID
        {
            get => 
                this.layoutId;
            set => 
                this.layoutId = value;
        }

        public string Name
        {
            get => 
                this.name;
            set => 
                this.name = value;
        }
    }
}

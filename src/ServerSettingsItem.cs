/*
 * Pairs an on/off flag with a text value so that a setting overrides a default only while it is
 * enabled.
 */
namespace LorroTra
{
    public class ServerSettingsItem
    {
        private bool _enabled = false;
        private string _text = null;
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// When disabled it returns defaultValue; when enabled it returns Text as is, so an enabled
        /// item with no text yields null, not the default.
        /// </summary>
        public string GetValue(string defaultValue)
        {
            if (!Enabled) return defaultValue;
            return Text;
        }
    }
}

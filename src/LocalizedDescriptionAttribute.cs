using System.ComponentModel;

namespace LorroTra
{
    /// <summary>
    /// Looks up the description through App.ConfigText each time it is read, so the grid shows
    /// text in the current language.
    /// </summary>
    internal class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly string key;

        public LocalizedDescriptionAttribute(string key)
        {
            this.key = key;
        }

        public override string Description
        {
            get { return App.ConfigText(key); }
        }
    }
}

/*
 * Supplies a DisplayName that is read through App.ConfigText with the stored key on each access.
 */
using System.ComponentModel;

namespace LorroTra
{
    internal class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string key;

        public LocalizedDisplayNameAttribute(string key)
        {
            this.key = key;
        }

        public override string DisplayName
        {
            get { return App.ConfigText(key); }
        }
    }
}

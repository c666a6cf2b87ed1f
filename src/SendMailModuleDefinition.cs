/*
 * Holds address and subject texts as TextDictionary objects, plus a flag named
 * DisabledEditMailAddress that the class only stores. Both dictionaries are created lazily, so
 * their getters never return null. As in the other module definitions, the static constructor runs
 * LicenseManager.Validate before the type can be used.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class SendMailModuleDefinition
    {
        TextDictionary address;
        TextDictionary subject;
        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        bool disabledEditMailAddress;

        #region Accessors
        public TextDictionary Address
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reading Address yields an empty TextDictionary rather than null; assigning null
                // is replaced by a new empty dictionary on the next read.
                if (address == null) address = new TextDictionary();
                return address;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                address = value;
            }
        }
        public TextDictionary Subject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Same lazy rule as Address: the first read, or a read after null was assigned,
                // creates an empty TextDictionary.
                if (subject == null) subject = new TextDictionary();
                return subject;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                subject = value;
            }
        }
        public bool DisabledEditMailAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return disabledEditMailAddress;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                disabledEditMailAddress = value;
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        static SendMailModuleDefinition()
        {
            LicenseManager.Validate(typeof(SendMailModuleDefinition));
        }
    }
}

/*
 * Holds the postcards option, an Enabled flag and a PostcardsItem list whose getter creates an
 * empty list on first read. The static constructor validates the license before first use.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class PostcardsSettings
    {
        static PostcardsSettings()
        {
            LicenseManager.Validate(typeof(PostcardsSettings));
        }

        #region Properties

        public bool Enabled { get; set; }

        public List<PostcardsItem> Postcards
        {
            get
            {
                if (_items == null)
                    _items = new List<PostcardsItem>();

                return _items;
            }
            set
            {
                // Null is accepted here, and the next read replaces it with a new empty list.
                _items = value;
            }
        }

        #endregion

        #region Members
        private List<PostcardsItem> _items = null;
        #endregion
    }
}

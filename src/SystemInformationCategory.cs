/*
 * Holds a named group of SystemInformationItem entries, and creates the item list lazily the first
 * time Items is read.
 */
using System.Collections.Generic;
using System.Windows;

namespace LorroTra
{
    public class SystemInformationCategory
    {
        private List<SystemInformationItem> _Items = null;
        private string _Name = null;

        #region Colecção Items
        public List<SystemInformationItem> Items
        {
            get
            {
                // Items never returns null: setting it to null only makes the next read create a
                // new empty list.
                if (_Items == null)
                    _Items = new List<SystemInformationItem>();
                return _Items;
            }
            set
            {
                _Items = value;
            }
        }
        #endregion

        #region string Name
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        #endregion
    }
}

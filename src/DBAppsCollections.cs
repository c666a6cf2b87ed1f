/*
 * Observable list of DBApps items that notifies listeners when items are added or removed.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace LorroTra
{
    public class DBAppsCollections : ObservableCollection<DBApps>
    {
    }

}

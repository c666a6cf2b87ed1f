using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace LorroTra
{
  /// <summary>
  /// Observable favourites that raise one collection-level event whenever any contained item
  /// changes a property.
  /// </summary>
  public class WebFavoriteItemCollection : ObservableCollection<WebFavoriteItem>
  {
    #region WebFavoriteItemChangedEvent

    public event WebFavoriteItemChangedDelegate WebFavoriteItemChangedEvent;

    #endregion

    #region Read

    /// <summary>
    /// Adds copies rather than the given instances, so later edits do not reach the source list;
    /// null is ignored and existing items stay.
    /// </summary>
    public void Read(List<WebFavoriteItem> list)
    {
      if (list != null)
        foreach (WebFavoriteItem item in list)
          Add(new WebFavoriteItem(item));
    }

    #endregion

    #region ToList

    public List<WebFavoriteItem> ToList()
    {
      List<WebFavoriteItem> result = new List<WebFavoriteItem>();
      foreach (WebFavoriteItem item in this)
        result.Add(new WebFavoriteItem(item));
      return result;
    }

    #endregion

    #region InsertItem

    protected override void InsertItem(int index, WebFavoriteItem item)
    {
      base.InsertItem(index, item);
      // The handler is attached on insert and detached on remove so removed items stop raising the
      // event; a replace done through SetItem or Clear does not pass through here.
      item.PropertyChanged += Item_PropertyChanged;
    }

    #endregion

    #region RemoveItem

    protected override void RemoveItem(int index)
    {
      this[index].PropertyChanged -= Item_PropertyChanged;
      base.RemoveItem(index);
    }

    #endregion

    #region Item_PropertyChanged

    private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (WebFavoriteItemChangedEvent != null)
        WebFavoriteItemChangedEvent(this, sender as WebFavoriteItem);
    }

    #endregion
  }
}

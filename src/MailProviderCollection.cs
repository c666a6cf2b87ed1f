/*
 * Observable list of MailProvider items that subscribes to each item's PropertyChanged on insert
 * and unsubscribes in RemoveItem, forwarding any item change as one MailProviderChangedEvent
 * carrying the changed provider. Read and ToList move items to and from a plain List, passing each
 * through the MailProvider constructor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Controls;

namespace LorroTra
{
  [LicenseProvider(typeof(Protection.LicenseProvider))]
  public class MailProviderCollection : ObservableCollection<MailProvider>
  {

    public event MailProviderChangedDelegate MailProviderChangedEvent;

    static MailProviderCollection()
    {
      LicenseManager.Validate(typeof(MailProviderCollection));
    }

    public MailProviderCollection() : base()
    {
      MailProviderChangedEvent = null;
    }

    public void Read(List<MailProvider> list)
    {
      // A null list adds nothing; items are appended after any existing ones.
      if (list != null)
        foreach (var item in list)
          this.Add(new MailProvider(item));
    }

    public List<MailProvider> ToList()
    {
      List<MailProvider> list = new List<MailProvider>();
      foreach (var item in this)
        list.Add(new MailProvider(item));
      return list;
    }

    protected override void InsertItem(int index, MailProvider item)
    {
      base.InsertItem(index, item);
      item.PropertyChanged += propertyChangedHandler;
    }

    protected override void RemoveItem(int index)
    {
      // Unsubscribe before removal, since base.RemoveItem drops the item from this[index].
      this[index].PropertyChanged -= propertyChangedHandler;
      base.RemoveItem(index);
    }

    private void propertyChangedHandler(object sender, PropertyChangedEventArgs e)
    {
      if (MailProviderChangedEvent != null)
        MailProviderChangedEvent(this, sender as MailProvider);
    }
  }
}

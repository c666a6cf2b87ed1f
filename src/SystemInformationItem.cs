using System.Collections.Generic;

namespace LorroTra
{
  /// <summary>
  /// Pozycja informacji systemowej
  /// </summary>
  public class SystemInformationItem
  {
    private string caption;
    private Dictionary<string, string> items;

    /// <summary>
    /// Tytuł informacji systemowej
    /// </summary>
    public string Caption { get { return caption; } set { caption = value; } }

    /// <summary>
    /// Pozycje informacji systemowej
    /// </summary>
    public Dictionary<string, string> Items 
    { 
      get 
      {
        // Created lazily, so a caller can add entries without a null check; setting null only
        // resets it to a new empty dictionary on the next read.
        if (items == null) items = new Dictionary<string, string>();
        return items; 
      } 
      set 
      {
        items = value; 
      } 
    }
  }

}

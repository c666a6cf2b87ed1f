/*
 * Routed event arguments that carry a ConfigPanelType. The constructor sets the type, and the None
 * default is replaced when the object is created.
 */
using System;
using System.Windows;

namespace LorroTra
{
  public class ShowPanelEventArgs : RoutedEventArgs
  {
    private ConfigPanelType pc_type = ConfigPanelType.None;

    public ConfigPanelType Type { get { return pc_type; } set { pc_type = value; } } 

    /// <summary>
    /// konstruuje obiekt ShowPanelEventArgs
    /// </summary>
    public ShowPanelEventArgs(ConfigPanelType type)
    {
      pc_type = type;
    }
    
  }
}

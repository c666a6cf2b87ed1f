/*
 * Holds an info bar's display settings: font, colors, border, spacing, timing and its item list.
 * Color and item properties may be set to null, but each getter then builds an empty value on
 * first read, so reads never return null. A static check of the license runs before the type is
 * first used.
 */
using System.ComponentModel;
using System.Windows;
using System.Collections.Generic;
using LorroTra.Drawing;

namespace LorroTra{
  [LicenseProvider(typeof(Protection.LicenseProvider))]
public class InfoBarSettings
{
  private Color fontColor;
  private Color backgroundColor;
  private List<InfoBarItem> items;
  private Color borderColor;

  public bool Enabled { get; set; }
  public InfoBarLocation Location { get; set; }
  public int Height { get; set; }
  public string FontName { get; set; }
  public int FontSize { get; set; }
  public Color FontColor
  {
    get
    {
      // A null set, as the constructor does, becomes a new Color on the next read.
      if (fontColor == null) fontColor = new Color();
      return fontColor;
    }
    set { fontColor = value; }
  }
  public bool UseSkinModuleBackgroundColor { get; set; }
  public Color BackgroundColor
  {
    get
    {
      if (backgroundColor == null) backgroundColor = new Color();
      return backgroundColor;
    }
    set { backgroundColor = value; }
  }
  public int Interval { get; set; }
  public int Spacing { get; set; }
  public int LoopSpacing { get; set; }
  public List<InfoBarItem> Items
  {
    get
    {
      // Assigning null drops the old list, and the next read starts a fresh empty one.
      if (items == null) items = new List<InfoBarItem>();
      return items;
    }
    set { items = value; }
  }
  public bool FontBold { get; set; }
  public bool FontItalic { get; set; }
  public bool FontUnderline { get; set; }
  public Thickness Margins { get; set; }
  public Color BorderColor
  {
    get
    {
      if (borderColor == null) borderColor = new Color();
      return borderColor;
    }
    set { borderColor = value; }
  }
  public Thickness BorderThickness { get; set; }

  public InfoBarSettings()
  {
    Enabled = false;
    Location = InfoBarLocation.Bottom;
    Height = 0;
    FontName = "Tahoma";
    FontSize = 12;
    // These nulls leave creation to the getters.
    FontColor = null;
    UseSkinModuleBackgroundColor = false;
    BackgroundColor = null;
    Interval = 10;
    Spacing = 10;
    LoopSpacing = 10;
    Items = null;
    FontBold = false;
    FontItalic = false;
    FontUnderline = false;
    BorderColor = null;
    BorderThickness = new Thickness();
  }

  /// <summary>
  /// LicenseManager.Validate throws when no valid license is granted, so each later use of the type
  /// fails.
  /// </summary>
  static InfoBarSettings() => LicenseManager.Validate(typeof(InfoBarSettings));
}
}

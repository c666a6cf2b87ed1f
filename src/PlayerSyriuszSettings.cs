/*
 * Holds the look and item-grid layout settings for one player layout, with attributes that tell an
 * Xceed WPF property grid how to label, group, order and edit each value. Nested settings objects
 * (backgrounds, stroke brushes, drop shadows and text blocks) are built lazily: each getter
 * creates a default instance on first read and returns that same instance afterwards, so callers
 * and the grid edit it in place. Columns and Rows are clamped to at least one on assignment.
 * Stroke widths, header height, margins and corner radii are stored exactly as given. No call
 * order is required, and any property can be read or set at any time.
 */
using System;
using System.Windows;
using System.ComponentModel;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace LorroTra
{
  /// <summary>
  /// The attributes on this class and its properties drive how the property grid shows it:
  /// localized names, categories and PropertyOrder for ordering.
  /// </summary>
  [LocalizedDisplayName("Attribute.PlayerSyriuszLayout.DisplayName")]
  [CategoryOrder]
  public class PlayerSyriuszSettings
  {
    /// <summary>
    /// Reference-typed settings stay null until first read; their getters create defaults so the
    /// grid and the layout never see null.
    /// </summary>
    private ControlBackground _panelBackground;
    private ControlBackground _panelStrokeBrush;
    /// <summary>
    /// There is no constructor, so value-type defaults live in these initializers. Stroke widths
    /// start at 1, header height at 20, and columns and rows at 1. That also meets the lower bound
    /// their setters enforce, so _columns and _rows never hold less than one.
    /// </summary>
    private Double _panelStrokeWidth = 1d;
    private DropShadowSettings _panelDropShadow;
    private Int32 _columns = 1;
    private Int32 _rows = 1;
    private ControlBackground _itemBackground;
    private ControlBackground _itemStrokeBrush;
    private Double _itemStrokeWidth = 1d;
    private DropShadowSettings _itemDropShadow;
    private Double _itemHeaderHeight = 20d;
    private TextBlockSettings _titleTextBlock;
    private TextBlockSettings _subTitleTextBlock;
    private TextBlockSettings _itemCaptionTextBlock;
    private TextBlockSettings _itemBodyTextBlock;

    #region Propertii

    /// <summary>
    /// Hidden from the property grid but still a public settable property.
    /// </summary>
    [Browsable(false)]
    public string Url { get; set; }
    #region PanelGroup

    /// <summary>
    /// An auto-property of struct type with no initializer, so it starts as the default
    /// CornerRadius with all four radii zero.
    /// </summary>
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.PanelGroup")]
    [Editor(typeof(CornerRadiusEditor), typeof(CornerRadiusEditor))]
    [LocalizedDisplayName("Attribute.BorderSettings.CornerRadiusDisplayName")]
    [PropertyOrder(1)]
    public CornerRadius PanelCornerRadius { get; set; }


    [Editor(typeof(ControlBackgroundEditor), typeof(ControlBackgroundEditor))]
    [LocalizedDisplayName("Attribute.Common.BackgroundDisplayName")]
    [PropertyOrder(2)]
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.PanelGroup")]
    public ControlBackground PanelBackground
    {
      // Returns the same object on every read until the setter replaces it, so changes that the
      // grid or a caller makes on the returned object are kept in this settings object.
      get
      {
        // Assigning null is allowed; the next read replaces it with a fresh default object.
        if (_panelBackground == null) _panelBackground = new ControlBackground();
        return _panelBackground;
      }
      // Stores the reference as given. Assigning one ControlBackground to two properties, or to
      // two settings objects, makes them share it, and editing it then changes both.
      set { _panelBackground = value; }
    }

    [Editor(typeof(ControlBackgroundEditor), typeof(ControlBackgroundEditor))]
    [LocalizedDisplayName("Attribute.BorderSettings.StrokeBrushDisplayName")]
    [PropertyOrder(3)]
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.PanelGroup")]
    public ControlBackground PanelStrokeBrush
    {
      get
      {
        // Created apart from PanelBackground, so by default editing the stroke brush leaves the
        // background unchanged.
        if (_panelStrokeBrush == null) _panelStrokeBrush = new ControlBackground();
        return _panelStrokeBrush;
      }
      set { _panelStrokeBrush = value; }
    }

    [Editor(typeof(DoubleEditor), typeof(DoubleEditor))]
    [LocalizedDisplayName("Attribute.BorderSettings.StrokeWidthDisplayName")]
    [PropertyOrder(4)]
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.PanelGroup")]
    public Double PanelStrokeWidth
    {
      // Not range-checked; negative or zero widths are stored as given.
      get { return _panelStrokeWidth; }
      set { _panelStrokeWidth = value; }
    }
    
    /// <summary>
    /// ExpandableObject makes the grid show the shadow's own properties nested under this entry,
    /// and no Editor attribute is given here.
    /// </summary>
    [LocalizedDisplayName("Attribute.Common.DropShadowDisplayName")]
    [PropertyOrder(5)]
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.PanelGroup")]
    [ExpandableObject]
    public DropShadowSettings PanelDropShadow
    {
      get
      {
        if (_panelDropShadow == null) _panelDropShadow = new DropShadowSettings();
        return _panelDropShadow;
      }
      set { _panelDropShadow = value; }
    }


    /// <summary>
    /// Starts as the default Thickness, zero on all four sides.
    /// </summary>
    [PropertyOrder(6)]
    [LocalizedDisplayName("Attribute.BorderSettings.MarginesDisplayName")]
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.PanelGroup")]
    [Editor(typeof(ThicknessEditor), typeof(ThicknessEditor))]
    public Thickness PanelMargins { get; set; }
    #endregion
    #region ItemColumnsRowsGroup

    /// <summary>
    /// Columns and Rows together set the grid of items; with the defaults it is 1 by 1, one item
    /// per page, and 3 by 2 gives six.
    /// </summary>
    [PropertyOrder(7)]
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.RowsColumnsGroup")]
    [LocalizedDisplayName("Attribute.PlayerSyriuszLayout.Columns")]
    public Int32 Columns
    {
      get { return _columns; }
      set
      {
        // The value is stored first and corrected after. For example, Columns = -3 reads back as
        // 1, while Columns = 3 with Rows = 2 reads back unchanged, so a caller comparing against
        // what it assigned may see a different number.
        _columns = value;
        // Values below one, including zero and negatives, are raised to one, so a grid always has
        // at least one cell and dividing by the count is safe.
        if (_columns < 1) _columns = 1;
      }
    }
    [PropertyOrder(8)]
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.RowsColumnsGroup")]
    [LocalizedDisplayName("Attribute.PlayerSyriuszLayout.Rows")]
    public Int32 Rows
    {
      get { return _rows;}
      set
      {
        _rows = value;
        // Same lower bound as Columns: zero or negative becomes one.
        if (_rows < 1) _rows = 1;
      }
    }

    #endregion
    #region ItemLookAndLayoutGroup

    /// <summary>
    /// Separate from PanelCornerRadius and likewise zero on all corners until set.
    /// </summary>
    [PropertyOrder(9)]
    [Editor(typeof(CornerRadiusEditor), typeof(CornerRadiusEditor))]
    [LocalizedDisplayName("Attribute.BorderSettings.CornerRadiusDisplayName")]
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.ItemLookAndLayoutGroup")]
    public CornerRadius ItemCornerRadius { get; set; }

    [LocalizedDisplayName("Attribute.Common.BackgroundDisplayName")]
    [PropertyOrder(10)]
    [Editor(typeof(ControlBackgroundEditor), typeof(ControlBackgroundEditor))]
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.ItemLookAndLayoutGroup")]
    public ControlBackground ItemBackground
    {
      get
      {
        // The item objects are distinct from the panel ones, so item and panel fills and strokes
        // can be styled independently.
        if (_itemBackground == null) _itemBackground = new ControlBackground();
        return _itemBackground;
      }
      set { _itemBackground = value; }
    }


    [LocalizedDisplayName("Attribute.BorderSettings.StrokeBrushDisplayName")]
    [PropertyOrder(11)]
    [Editor(typeof(ControlBackgroundEditor), typeof(ControlBackgroundEditor))]
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.ItemLookAndLayoutGroup")]
    public ControlBackground ItemStrokeBrush
    {
      get
      {
        if (_itemStrokeBrush == null) _itemStrokeBrush = new ControlBackground();
        return _itemStrokeBrush;
      }
      set { _itemStrokeBrush = value; }
    }

    [LocalizedDisplayName("Attribute.BorderSettings.StrokeWidthDisplayName")]
    [Editor(typeof(DoubleEditor), typeof(DoubleEditor))]
    [PropertyOrder(12)]
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.ItemLookAndLayoutGroup")]
    public Double ItemStrokeWidth
    {
      // Defaults to 1 like PanelStrokeWidth but is kept in its own field, and values are stored
      // without any range check.
      get { return _itemStrokeWidth; }
      set { _itemStrokeWidth = value; }
    }
    
    [LocalizedDisplayName("Attribute.Common.DropShadowDisplayName")]
    [PropertyOrder(13)]
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.ItemLookAndLayoutGroup")]
    [ExpandableObject]
    public DropShadowSettings ItemDropShadow
    {
      get
      {
        // Also lazily created and distinct from PanelDropShadow, so each shadow is edited on its
        // own.
        if (_itemDropShadow == null) _itemDropShadow = new DropShadowSettings();
        return _itemDropShadow;
      }
      set { _itemDropShadow = value; }
    }

    /// <summary>
    /// Zero on all sides until set, like PanelMargins.
    /// </summary>
    [PropertyOrder(14)]
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.ItemLookAndLayoutGroup")]
    [LocalizedDisplayName("Attribute.BorderSettings.MarginesDisplayName")]
    [Editor(typeof(ThicknessEditor), typeof(ThicknessEditor))]
    public Thickness ItemMargins { get; set; }

    /// <summary>
    /// Defaults to twenty; not range-checked.
    /// </summary>
    [PropertyOrder(15)]
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.ItemLookAndLayoutGroup")]
    [LocalizedDisplayName("Attribute.PlayerSyriuszLayout.HeaderHeight")]
    public Double ItemHeaderHeight
    {
      get { return _itemHeaderHeight; }
      set { _itemHeaderHeight = value; }
    }

    #endregion
    #region ItemTextBlocksGroup
    [PropertyOrder(16)]
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.LabelsGroup")]
    [LocalizedDisplayName("Attribute.PlayerSyriuszLayout.Stanowisko")]
    [ExpandableObject]
    public TextBlockSettings TitleTextBlock
    {
      get
      {
        // Each of the four text block settings gets its own instance on first read, so changing
        // the title style does not alter the subtitle, caption or body styles.
        if (_titleTextBlock == null) _titleTextBlock = new TextBlockSettings();
        return _titleTextBlock;
      }
      set { _titleTextBlock = value; }
    }

    [PropertyOrder(17)]
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.LabelsGroup")]
    [LocalizedDisplayName("Attribute.PlayerSyriuszLayout.StanowiskoID")]
    [ExpandableObject]
    public TextBlockSettings SubTitleTextBlock
    {
      get
      {
        if (_subTitleTextBlock == null) _subTitleTextBlock = new TextBlockSettings();
        return _subTitleTextBlock;
      }
      set { _subTitleTextBlock = value; }
    }

    [PropertyOrder(18)]
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.LabelsGroup")]
    [LocalizedDisplayName("Attribute.PlayerSyriuszLayout.ItemCaption")]
    [ExpandableObject]
    public TextBlockSettings ItemCaptionTextBlock
    {
      get
      {
        if (_itemCaptionTextBlock == null) _itemCaptionTextBlock = new TextBlockSettings();
        return _itemCaptionTextBlock;
      }
      set { _itemCaptionTextBlock = value; }
    }

    [PropertyOrder(19)]
    [LocalizedCategory("Attribute.PlayerSyriuszLayout.LabelsGroup")]
    [LocalizedDisplayName("Attribute.PlayerSyriuszLayout.Item")]
    [ExpandableObject]
    public TextBlockSettings ItemBodyTextBlock
    {
      get
      {
        if (_itemBodyTextBlock == null) _itemBodyTextBlock = new TextBlockSettings();
        return _itemBodyTextBlock;
      }
      // As with the other lazily built properties, assigning null is accepted. The next read of
      // ItemBodyTextBlock then returns a new default TextBlockSettings, and any earlier text
      // settings are lost.
      set { _itemBodyTextBlock = value; }
    }
    #endregion


    #endregion
  }
}

/*
 * Gives code that reads XML configuration extension methods on XmlNode, so a setting is read as
 * node.GetInt(path, fallback) instead of a direct call into Conv. Each typed reader passes its
 * three arguments through unchanged and returns Conv's result without further checks. Only
 * GetStringsFromNodes has logic of its own: it resolves a node through Conv.ToNode and then
 * gathers the InnerText of that node's children. A license check in the static constructor must
 * pass before any member here can run.
 */
namespace LorroTra
{
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Runtime.CompilerServices;
  using System.Windows;
  using System.Windows.Media;
  using System.Xml;

  /// <summary>
  /// Typed readers over XML configuration nodes. Each one hands the node, the XPath and the
  /// caller's fallback to Conv, so parsing rules and fallback handling live there alone.
  /// </summary>
  [LicenseProvider(typeof(Protection.LicenseProvider))]
  public static class XmlNodeExtensions
  {
    /// <summary>
    /// LicenseManager.Validate throws when no valid license is granted. A throw inside a static
    /// constructor appears as a TypeInitializationException on this call and on every later call to
    /// any method of the class.
    /// </summary>
    static XmlNodeExtensions( ) => LicenseManager.Validate( typeof( XmlNodeExtensions ));

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static XmlNode GetNode(this XmlNode node, string xPath)
    {
      // No fallback is taken here, so Conv.ToNode alone decides what a non-matching XPath returns.
      // GetStringsFromNodes treats a null result as "not configured".
      return Conv.ToNode(node, xPath);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetString(this XmlNode node, string xPath, string defaultValue = null)
    {
      // If the caller leaves out the fallback, null is passed. Callers should be ready for a null
      // string whenever Conv uses the fallback.
      return Conv.ToString(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int GetInt(this XmlNode node, string xPath, int defaultValue = 0)
    {
      // The numeric and boolean readers default to 0 or false. Unlike GetLength, they cannot tell
      // a missing value from a real zero unless the caller passes a distinct fallback.
      return Conv.ToInt(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool GetBool(this XmlNode node, string xPath, bool defaultValue = false)
    {
      return Conv.ToBool(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static float GetFloat(this XmlNode node, string xPath, float defaultValue = 0)
    {
      return Conv.ToFloat(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static double GetDouble(this XmlNode node, string xPath, double defaultValue = 0)
    {
      return Conv.ToDouble(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static T GetEnum<T>(this XmlNode node, string xPath, T defaultValue)
    {
      // T has no constraint and the fallback has no default, so the caller must always supply a
      // value of the enum type. Conv.ToEnum decides how a text value is matched to T.
      return Conv.ToEnum<T>(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static System.Windows.Media.Color GetColor(this XmlNode node, string xPath, System.Windows.Media.Color defaultValue)
    {
      // This reader returns the WPF media Color, while GetGDIPColor returns System.Drawing.Color.
      // Pick the one that matches the UI stack the value is used in.
      return Conv.ToColor(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Size GetSize(this XmlNode node, string xPath, Size defaultValue)
    {
      return Conv.ToSize(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Point GetPoint(this XmlNode node, string xPath, Point defaultValue)
    {
      return Conv.ToPoint(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Rect GetRect(this XmlNode node, string xPath, Rect defaultValue)
    {
      return Conv.ToRect(node, xPath, defaultValue);
    }

    /// <summary>
    /// NaN is the default here rather than 0, so callers can tell "no length given" apart from a
    /// real zero length.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static double GetLength(this XmlNode node, string xPath, double defaultValue = double.NaN)
    {
      return Conv.ToLength(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Thickness GetThickness(this XmlNode node, string xPath, Thickness defaultValue)
    {
      // Thickness is the WPF margin type. GetPadding gives the Windows Forms equivalent for the
      // same kind of setting.
      return Conv.ToThickness(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static FontFamily GetFontFamily(this XmlNode node, string xPath, FontFamily defaultValue)
    {
      return Conv.ToFontFamily(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static FontWeight GetFontWeight(this XmlNode node, string xPath, FontWeight defaultValue)
    {
      return Conv.ToFontWeight(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static FontStyle GetFontStyle(this XmlNode node, string xPath, FontStyle defaultValue)
    {
      return Conv.ToFontStyle(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static FontStretch GetFontStretch(this XmlNode node, string xPath, FontStretch defaultValue)
    {
      return Conv.ToFontStretch(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static CornerRadius GetCornerRadius(this XmlNode node, string xPath, CornerRadius defaultValue)
    {
      return Conv.ToCornerRadius(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<string> GetStringsFromNodes(this XmlNode xmlNode, string xPath)
    {
      // A missing node yields null, while a node without children yields an empty list, so callers
      // can tell "not configured" from "configured empty".
      XmlNode node = Conv.ToNode(xmlNode, xPath);
      // Null is passed through here instead of an empty list, so "absent" is kept apart from
      // "present with no children".
      if (node == null)
        return null;

      // A new list is built on each call, so callers can change it without touching the XML
      // document.
      List<string> list = new List<string>();
      // ChildNodes covers every child node, not only elements, so text or comment children also
      // add their InnerText to the list.
      foreach (XmlNode child in node.ChildNodes)
        list.Add(child.InnerText);
      // Entries follow the document order of ChildNodes. For example, three child elements give
      // three strings in source order.
      return list;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static System.TimeSpan GetTimeSpan(this XmlNode node, string xPath, System.TimeSpan defaultValue)
    {
      return Conv.ToTimeSpan(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static System.DateTime GetDateTime(this XmlNode node, string xPath, System.DateTime defaultValue)
    {
      return Conv.ToDateTime(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static System.Drawing.Color GetGDIPColor(this XmlNode node, string xPath, System.Drawing.Color defaultValue)
    {
      return Conv.ToGDIPColor(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static System.Drawing.Font GetGDIPFont(this XmlNode node, string xPath, System.Drawing.Font defaultValue)
    {
      return Conv.ToGDIPFont(node, xPath, defaultValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static System.Windows.Forms.Padding GetPadding(this System.Xml.XmlNode node, string xPath, System.Windows.Forms.Padding defaultValue)
    {
      return Conv.ToPadding(node, xPath, defaultValue);
    }
  }
}

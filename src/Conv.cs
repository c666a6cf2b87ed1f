/*
 * Converts text from plain strings, XML nodes picked by XPath, and registry values into typed
 * values, and turns several of those types back into text. The types are numbers, booleans, enums,
 * WPF layout, font, colour and geometry values, time values, and GDI+ and WinForms types. Each
 * target type has one string parser that does the real work. Its XML and registry overloads first
 * turn the source into a string through the matching ToString overload, then hand that string to
 * the parser, so a missing source reaches the parser as null and falls back to the caller's
 * default. Parse failures mostly go to App.ReportException and yield defaultValue. The static
 * constructor checks the license before any member of the class can be used.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Media;


using System.Runtime.CompilerServices;

namespace LorroTra
{
    /// <summary>
    ///  用来做各类数据转换用的类。
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]

    public static class Conv
    {
    #region XML 相关

        /// <summary>
        /// 从给定XML节点使用XPath取子节点
        /// </summary>
        /// <param name="xmlNode">父节点</param>
        /// <param name="xPath">获取子节点</param>
        /// <returns>获取到的子节点或者给定XPath无效时返回null</returns>
		
		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Xml.XmlNode ToNode(XmlNode xmlNode, string xPath)
        {
            // A null parent gives null, so every XML wrapper in this class returns its default
            // when the document or parent node is missing.
            if (xmlNode == null) return null;
            // A blank XPath returns the parent itself, so a caller can parse the parent's own text
            // by passing null or "" as the path, e.g. ToInt(node, null) parses node.InnerText.
            if (string.IsNullOrWhiteSpace(xPath)) return xmlNode;
            
			try 
            {
                // SelectSingleNode returns the first match in document order, or null when nothing
                // matches; an XPath that isn't valid syntax throws, and the catch below turns that
                // into null.
                return xmlNode.SelectSingleNode( xPath);
            }
            catch(Exception ex)
            {
                // The exception is handed to App.ReportException and null is returned, so callers
                // treat a bad expression the same as a node that wasn't found.
                App.ReportException(ex);
                return null;
            }
        }

    #endregion
    
    #region String 相关

        /// <summary>
        /// value.Trim()，value为null时返回空字符串
        /// </summary>
        /// <param name="value">执行Trim的值</param>
        /// <returns>执行Trim后的值</returns>
		
		[MethodImpl(MethodImplOptions.NoInlining)]public static string ToString(string value)
        {
            // Null becomes "" rather than null, so the result can be used without a null check; a
            // whitespace-only string also ends up as "".
            return (null == value) ? "" : value.Trim();
        }
    
        
        /// <summary>
        /// 从给定XML节点使用XPath取文本值
        /// </summary>
        /// <param name="xmlNode">父节点</param>
        /// <param name="xPath">获取子节点</param>
        /// <param name="defaultValue">子节点无效或者解析失败时将会返回defaultValue</param>
		
		[MethodImpl(MethodImplOptions.NoInlining)]public static string ToString(XmlNode xmlNode, string xPath, string defaultValue = null)
        {
            // Going through ToNode means a null parent, a bad XPath and no match all end in
            // defaultValue here; a blank xPath reads the parent's own text.
            XmlNode node = ToNode(xmlNode, xPath);
            if (null == node) return defaultValue;
            
			try
            {
                // InnerText joins the text of the node and all its descendants and isn't trimmed,
                // so <a><b>1</b><c>2</c></a> gives "12"; for an attribute node it is the
                // attribute's value.
                return node.InnerText;
            }
            catch(Exception ex)
            {
                App.ReportException(ex);
                return defaultValue;
            }

        }

        /// <summary>
        /// 返回由指定的注册表项和值关联的字符串
        /// </summary>
        /// <param name="regKey">注册项</param>
        /// <param name="valueName">注册项中需要取得的键</param>
        /// <param name="defaultValue">指定的键不存在时将会返回defaultValue</param>
		
		[MethodImpl(MethodImplOptions.NoInlining)]public static string ToString(RegistryKey regKey, string valueName, string defaultValue = null)
        {
            // A null key, or a null or empty value name, returns defaultValue without reading the
            // registry, so an empty name never reaches the key's unnamed value.
            if (null == regKey || string.IsNullOrEmpty(valueName)) return defaultValue;
            try
            {
                // String values (REG_SZ) are returned as stored and a DWORD or QWORD as its number's
                // text. A binary value throws on the cast, is logged, and gives the default.
                object value = regKey.GetValue(valueName, defaultValue);
                return (value is int || value is long) ? value.ToString() : (string)value;
            }
            catch (Exception ex)
            {
                // Errors from the registry read (for example a closed or deleted key, or denied
                // access) are handed to App.ReportException, and defaultValue is returned.
                App.ReportException(ex);
                return defaultValue;
            }
        }




    #endregion

    #region Int 相关

        /// <summary>
        /// 从字符串转换到整型,解析失败时返回defaultValue
        /// </summary>
        /// <param name="strValue">需要转换的值</param>
        /// <param name="defaultValue">给定值无效时将会返回defaultValue</param>
        /// <returns>转换后的值</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static int ToInt(string strValue,  int defaultValue = 0)
        {
            // Null, "" and whitespace-only text skip the parse and return defaultValue directly.
            if (string.IsNullOrWhiteSpace(strValue)) return defaultValue;

            	// int.TryParse sets value to 0 on failure, so the initial assignment does not
            	// survive a failed parse, and the explicit return below supplies defaultValue
            	// instead.
            	int value = defaultValue;
				// TryParse uses the current culture and the plain integer style: a leading sign
				// and surrounding whitespace are allowed, but a decimal point or group separator
				// is not, so " 42 " gives 42 while "1.0", "1,000" and the overflowing "2147483648"
				// all return defaultValue.
				if (int.TryParse(strValue, out value)) return value;
				return defaultValue;
        }
        
        /// <summary>
        /// 从XML节点使用XPath取整型值
        /// </summary>
        /// <param name="xmlNode">父节点</param>
        /// <param name="xPath">获取子节点</param>
        /// <param name="defaultValue">子节点无效或者解析失败时将会返回defaultValue</param>
        /// <returns>指定的节点存在时将会返回转换后的值，否则返回defaultValue</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static int ToInt(XmlNode xmlNode, string xPath, int defaultValue = 0)
        {
            // ToString is called with no default, so a missing node passes null down and the
            // blank-text check above returns defaultValue; the caller's default is applied only at
            // the final parse step.
            return ToInt(ToString(xmlNode, xPath), defaultValue);
        }
        
        /// <summary>
        /// 返回由指定的注册表项和值关联的整数
        /// </summary>
        /// <param name="regKey">注册项</param>
        /// <param name="valueName">注册项中需要取得的键</param>
        /// <param name="defaultValue">指定的键不存在时将会返回defaultValue</param>

		[MethodImpl(MethodImplOptions.NoInlining)]public static int ToInt(RegistryKey regKey, string valueName, int defaultValue = 0)
        {
            // A DWORD of 42 arrives as "42" and gives 42; a REG_SZ of " 7 " gives 7; a missing
            // value becomes null and then defaultValue.
            return ToInt(ToString(regKey, valueName), defaultValue);
        }

    #endregion


    #region Bool 相关

        /// <summary>
        /// 从字符串转换到Bool型,值为true/yes/1/on时返回true，值为false/no/0时返回false,否则返回defaultValue
        /// </summary>
        /// <param name="strValue">需要转换的值</param>
        /// <param name="defaultValue">给定值无效时将会返回defaultValue</param>
        /// <returns>转换后的值</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static bool ToBool(string strValue, bool defaultValue = false)
        {
            // Blank text returns defaultValue, so a missing XML node or registry value never reads
            // as false by itself.
            if (string.IsNullOrWhiteSpace(strValue)) return defaultValue;
            // Trimming and lowercasing make the comparison case-insensitive: " YES " becomes "yes"
            // and returns true.
            strValue = strValue.Trim().ToLower();

            // Four spellings mean true and the next line lists three that mean false; any other
            // text, such as "off", "2" or "y", returns defaultValue.
            if (strValue == "true" || strValue == "yes" || strValue == "1" || strValue == "on") return true;
            if (strValue == "false" || strValue == "no" || strValue == "0") return false;

            return defaultValue;
        }

        /// <summary>
        /// 从XML节点使用XPath取Bool型,值为true/yes/1/on时返回true，值为false/no/0时返回false,否则返回defaultValue
        /// </summary>
        /// <param name="xmlNode">父节点</param>
        /// <param name="xPath">获取子节点</param>
        /// <param name="defaultValue">给定值无效时将会返回defaultValue</param>
        /// <returns>指定的节点存在时将会返回转换后的值，否则返回defaultValue</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static bool ToBool(XmlNode xmlNode, string xPath, bool defaultValue = false)
        {
            // The node text is untrimmed, but ToBool trims it, so <flag> On </flag> reads as true.
            return ToBool(ToString(xmlNode, xPath), defaultValue);
        }


        /// <summary>
        /// 返回由指定的注册表项和值关联的布尔值 true\false
        /// </summary>
        /// <param name="regKey">注册项</param>
        /// <param name="valueName">注册项中需要取得的键</param>
        /// <param name="defaultValue">指定的键不存在时将会返回defaultValue</param>

		[MethodImpl(MethodImplOptions.NoInlining)]public static bool ToBool(RegistryKey regKey, string valueName, bool defaultValue = false)
        {
            // A DWORD of 1 arrives as "1" and gives true, 0 gives false, and any other number such
            // as 2 gives defaultValue.
            return ToBool(ToString(regKey, valueName), defaultValue);
        }

        /// <summary>
        /// 返回由指定的布尔值关联的字符串
        /// </summary>
        /// <param name="bValue">需要转换的值</param>

		[MethodImpl(MethodImplOptions.NoInlining)]public static string ToString(bool bValue)
        {
            // bool.ToString writes "True" or "False", and ToBool reads both back because it
            // lowercases before comparing.
            return bValue.ToString();
        }

    #endregion

    #region Float 相关

        /// <summary>
        /// 从字符串转换到float型,解析失败时返回defaultValue
        /// </summary>
        /// <param name="strValue">需要转换的值</param>
        /// <param name="defaultValue">给定值无效时将会返回defaultValue</param>
        /// <returns>转换后的值</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static float ToFloat(string strValue, float defaultValue = 0.0f)
        {
            // Blank text returns defaultValue before any parse is attempted.
            if (string.IsNullOrWhiteSpace(strValue)) return defaultValue;

            try
            {
                // With only a format provider, float.Parse allows the Float and AllowThousands
                // styles using invariant symbols, so '.' is the decimal mark and ',' is read as a
                // group separator: "1.5" gives 1.5, "1,5" gives 15, and "1e3" gives 1000.
                return float.Parse(strValue,System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            }
            catch(Exception ex)
            {
                // Text that isn't a number throws here; the exception is handed to
                // App.ReportException and defaultValue is returned.
                App.ReportException(ex);
                return defaultValue;
            }
        }
        
        /// <summary>
        /// 从XML节点使用XPath取float型数值
        /// </summary>
        /// <param name="xmlNode">父节点</param>
        /// <param name="xPath">获取子节点</param>
        /// <param name="defaultValue">子节点无效或者解析失败时将会返回defaultValue</param>
        /// <returns>指定的节点存在时将会返回转换后的值，否则返回defaultValue</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static float ToFloat(XmlNode xmlNode, string xPath, float defaultValue = 0.0f)
        {
            // The node text reaches the float parser untrimmed; the Float style it uses allows
            // leading and trailing whitespace.
            return ToFloat(ToString(xmlNode, xPath), defaultValue);
        }
        
        /// <summary>
        /// 返回由指定的注册表项和值关联的浮点数据
        /// </summary>
        /// <param name="regKey">注册项</param>
        /// <param name="valueName">注册项中需要取得的键</param>
        /// <param name="defaultValue">指定的键不存在时将会返回defaultValue</param>

		[MethodImpl(MethodImplOptions.NoInlining)]public static float ToFloat(RegistryKey regKey, string valueName, float defaultValue = 0.0f)
        {
            // A DWORD of 3 arrives as "3" and gives 3.0; a REG_SZ of "0.25" is parsed with '.' as
            // the decimal mark whatever the machine's culture.
            return ToFloat(ToString(regKey, valueName), defaultValue);
        }
        
    #endregion
        
    #region Double 相关
    
        /// <summary>
        /// 从字符串转换到Double型,解析失败时返回defaultValue
        /// </summary>
        /// <param name="strValue">需要转换的值</param>
        /// <param name="defaultValue">给定值无效时将会返回defaultValue</param>
        /// <returns>转换后的值</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static double ToDouble(string strValue, double defaultValue = 0.0d)
        {
            // Blank text returns defaultValue without a parse.
            if (string.IsNullOrWhiteSpace(strValue)) return defaultValue;

            try
            {
                // The same invariant rules as ToFloat apply at double precision: "2.5" gives 2.5,
                // "1,234.5" gives 1234.5, and "2,5" gives 25.
                return double.Parse(strValue, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            }
            catch(Exception ex)
            {
                // Non-numeric text is handed to App.ReportException and the caller gets
                // defaultValue.
                App.ReportException(ex);
                return defaultValue;
            }
        }
        
        /// <summary>
        /// 从XML节点使用XPath取Double型数值
        /// </summary>
        /// <param name="xmlNode">父节点</param>
        /// <param name="xPath">获取子节点</param>
        /// <param name="defaultValue">子节点无效或者解析失败时将会返回defaultValue</param>
        /// <returns>指定的节点存在时将会返回转换后的值，否则返回defaultValue</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static double ToDouble(XmlNode xmlNode, string xPath, double defaultValue = 0.0d)
        {
            // A missing node or no match reaches the parser as null and returns defaultValue.
            return ToDouble(ToString(xmlNode, xPath), defaultValue);
        }
        
        /// <summary>
        /// 返回由指定的注册表项和值关联的Double数
        /// </summary>
        /// <param name="regKey">注册项</param>
        /// <param name="valueName">注册项中需要取得的键</param>
        /// <param name="defaultValue">指定的键不存在时将会返回defaultValue</param>

		[MethodImpl(MethodImplOptions.NoInlining)]public static double ToDouble(RegistryKey regKey, string valueName, double defaultValue = 0.0d)
        {
            // Registry integers arrive as their decimal text, so a DWORD of 10 gives 10.0.
            return ToDouble(ToString(regKey, valueName), defaultValue);
        }
        
    #endregion

    #region System.Windows 相关
    #region 控件尺寸类

		/// <summary>
        /// 从字符串值转换到长度值,解析失败时返回defaultValue
        /// </summary>
        /// <param name="strValue">需要转换的值</param>
        /// <param name="defaultValue">给定值无效时将会返回defaultValue</param>
        /// <returns>转换后的值</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static double ToLength(string strValue, double defaultValue = double.NaN)
        {
            // The default is NaN, which WPF reads as an automatic size when assigned to Width or
            // Height, so an absent length leaves the element auto-sized.
            if (string.IsNullOrWhiteSpace(strValue)) return defaultValue;

            try
            {
                // A new converter is created per call, so no converter state is shared between
                // calls.
                var cvtLength = new System.Windows.LengthConverter();
                // LengthConverter reads a number in device-independent pixels or a number with a
                // px, in, cm or pt suffix, converted at 96 units per inch, e.g. "1in" gives 96 and
                // "12pt" gives 16; "Auto" gives NaN. ConvertFromString without a culture uses the
                // current culture for the number.
                return (double)cvtLength.ConvertFromString(strValue);
            }
            catch(Exception ex)
            {
                // Unparseable text or an unknown unit is handed to App.ReportException and
                // defaultValue is returned.
                App.ReportException(ex);
                return defaultValue;
            }
        }
        
        /// <summary>
        /// 从XML指定节点使用XPath取长度值
        /// </summary>
        /// <param name="xmlNode">父节点</param>
        /// <param name="xPath">获取子节点</param>
        /// <param name="defaultValue">给定值无效时将会返回defaultValue</param>
        /// <returns>指定的节点存在时将会返回转换后的值，否则返回defaultValue</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static double ToLength(XmlNode xmlNode, string xPath, double defaultValue = double.NaN)
        {
            // The node text goes to the parser untrimmed; a missing node gives defaultValue, which
            // is NaN unless the caller passes another value.
            return ToLength(ToString(xmlNode, xPath), defaultValue);
        }
        
        /// <summary>
        /// 返回由指定的注册表项和值关联的长度
        /// </summary>
        /// <param name="regKey">注册项</param>
        /// <param name="valueName">注册项中需要取得的键</param>
        /// <param name="defaultValue">指定的键不存在时将会返回defaultValue</param>

		[MethodImpl(MethodImplOptions.NoInlining)]public static double ToLength(RegistryKey regKey, string valueName, double defaultValue = double.NaN)
        {
            // A DWORD of 100 arrives as "100" and gives a length of 100.0.
            return ToLength(ToString(regKey, valueName), defaultValue);
        }

        /// <summary>
        /// 从字符串转换到Thickness类,解析失败时返回defaultValue
        /// </summary>
        /// <param name="strValue">需要转换的值</param>
        /// <param name="defaultValue">给定值无效时将会返回defaultValue</param>
        /// <returns>转换后的值</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.Thickness ToThickness(string strValue, System.Windows.Thickness defaultValue)
        {
            // Thickness is a struct, so the caller always supplies an actual default value; blank
            // text returns it.
            if (string.IsNullOrWhiteSpace(strValue)) return defaultValue;
            
            try
            {
                var cvtThickness = new System.Windows.ThicknessConverter();
                // The invariant culture is used: "5" gives 5 on every side, "5,10" gives 5 left
                // and right and 10 top and bottom, and "1,2,3,4" gives Left 1, Top 2, Right 3,
                // Bottom 4; other counts of values throw.
                return (System.Windows.Thickness)cvtThickness.ConvertFromInvariantString(strValue);
            }
            catch(Exception ex)
            {
                // A wrong number of values or non-numeric text is handed to App.ReportException
                // and the default comes back.
                App.ReportException(ex);
                return defaultValue;
            }
        }
        
        /// <summary>
        /// 从XML指定节点使用XPath取Thickness类
        /// </summary>
        /// <param name="xmlNode">父节点</param>
        /// <param name="xPath">获取子节点</param>
        /// <param name="defaultValue">给定值无效时将会返回defaultValue</param>
        /// <returns>指定的节点存在时将会返回转换后的值，否则返回defaultValue</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.Thickness ToThickness(XmlNode xmlNode, string xPath, System.Windows.Thickness defaultValue)
        {
            // A missing node or empty text returns defaultValue unchanged.
            return ToThickness(ToString(xmlNode, xPath), defaultValue);
        }
        
        /// <summary>
        /// 返回由指定的注册表项和值关联的Thickness
        /// </summary>
        /// <param name="regKey">注册项</param>
        /// <param name="valueName">注册项中需要取得的键</param>
        /// <param name="defaultValue">指定的键不存在时将会返回defaultValue</param>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.Thickness ToThickness(RegistryKey regKey, string valueName, System.Windows.Thickness defaultValue)
        {
            // A DWORD of 8 arrives as "8" and gives a uniform thickness of 8.
            return ToThickness(ToString(regKey, valueName), defaultValue);
        }
        
        /// <summary>
        /// 从字符串转换到CornerRadius类,解析失败时返回defaultValue
        /// </summary>
        /// <param name="strValue">需要转换的值</param>
        /// <param name="defaultValue">给定值无效时将会返回defaultValue</param>
        /// <returns>转换后的值</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.CornerRadius ToCornerRadius(string strValue, System.Windows.CornerRadius defaultValue)
        {
            if (string.IsNullOrWhiteSpace(strValue)) return defaultValue;

            try
            {
                var cvtCornerRadius = new System.Windows.CornerRadiusConverter();
                // Invariant text with one value sets all four corners, e.g. "4"; four values map
                // in order to TopLeft, TopRight, BottomRight and BottomLeft; other counts throw.
                return (System.Windows.CornerRadius)cvtCornerRadius.ConvertFromInvariantString(strValue);
            }
            catch(Exception ex)
            {
                // A failed parse is handed to App.ReportException and defaultValue is returned.
                App.ReportException(ex);
                return defaultValue;
            }
        }
        
        /// <summary>
        /// 从XML节点使用XPath取椭圆角
        /// </summary>
        /// <param name="xmlNode">父节点</param>
        /// <param name="xPath">获取子节点</param>
        /// <param name="defaultValue">给定值无效时将会返回defaultValue</param>
        /// <returns>指定的节点存在时将会返回转换后的值，否则返回defaultValue</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.CornerRadius ToCornerRadius(XmlNode xmlNode, string xPath, System.Windows.CornerRadius defaultValue)
        {
            // The node text goes through the same one-or-four-value rule.
            return ToCornerRadius(ToString(xmlNode, xPath), defaultValue);
        }

        /// <summary>
        /// 返回由指定的注册表项和值关联的椭圆角
        /// </summary>
        /// <param name="regKey">注册项</param>
        /// <param name="valueName">注册项中需要取得的键</param>
        /// <param name="defaultValue">指定的键不存在时将会返回defaultValue</param>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.CornerRadius ToCornerRadius(RegistryKey regKey, string valueName, System.Windows.CornerRadius defaultValue)
        {
            // A DWORD of 6 arrives as "6" and gives a radius of 6 on every corner.
            return ToCornerRadius(ToString(regKey, valueName), defaultValue);
        }
        
    #endregion
    #region 枚举相关
        
		/// <summary>
        /// 从字符串转换到Enum型(不区分大小写),解析失败时返回defaultValue
        /// </summary>
        /// <param name="sValue">需要转换的值</param>
        /// <param name="defaultValue">给定值无效时将会返回defaultValue</param>
        /// <returns>转换后的值</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static T ToEnum<T>(this string sValue, T defaultValue)
        {
            // Only null and "" return early here; whitespace-only text reaches Enum.Parse, which
            // throws, so it is reported before the default is returned.
            if (string.IsNullOrEmpty(sValue)) return defaultValue;
			try
			{
				// ignoreCase is true, so "hidden" matches Hidden; comma-separated names combine
				// flags, as in "Left, Top"; numeric text such as "3" is cast to T even when no
				// member has that value. If T isn't an enum type, Enum.Parse throws and the
				// default comes back. As an extension method it is called as
				// "Hidden".ToEnum(Visibility.Visible).
				return (T)Enum.Parse(typeof(T), sValue, true);
			}
			catch(Exception ex)
			{
				// Unknown names, non-enum T and blank text all end here: they are reported and the
				// default is returned.
				App.ReportException(ex);
				return defaultValue;
			}
		}

        /// <summary>
        /// 返回由指定的注册表项和值关联的Enum类型
        /// </summary>
        /// <param name="regKey">注册项</param>
        /// <param name="valueName">注册项中需要取得的键</param>
        /// <param name="defaultValue">指定的键不存在时将会返回defaultValue</param>

		[MethodImpl(MethodImplOptions.NoInlining)]public static T ToEnum<T>(RegistryKey regKey, string valueName, T defaultValue)
        {
            // A registry DWORD of 2 arrives as "2" and takes the numeric path in Enum.Parse,
            // giving (T)2.
            return ToEnum<T>(ToString(regKey, valueName), defaultValue);
        }
        
        /// <summary>
        /// 从XML指定节点使用XPath取Enum类型
        /// </summary>
        /// <param name="xmlNode">父节点</param>
        /// <param name="xPath">获取子节点</param>
        /// <param name="defaultValue">给定值无效时将会返回defaultValue</param>
        /// <returns>指定的节点存在时将会返回转换后的值，否则返回defaultValue</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static T ToEnum<T>(XmlNode xmlNode, string xPath, T defaultValue)
        {
            // The node text is passed untrimmed; Enum.Parse accepts surrounding whitespace around
            // a name.
            return ToEnum<T>(ToString(xmlNode, xPath), defaultValue);
        }
        
        /// <summary>
        /// 将指定的泛型数据转换为字符串
        /// </summary>
        /// <param name="eValue">需要转换的值</param>

		[MethodImpl(MethodImplOptions.NoInlining)]public static string ToString<T>(T eValue)
        {
            // For an enum value this writes the member name, comma-joined names for combined
            // flags, or the number when no name matches, all forms ToEnum reads back. When the
            // argument's type matches a non-generic ToString overload exactly, such as bool or
            // Size, C# picks that overload instead of this one.
            return eValue.ToString();
        }
        
    #endregion
    #region 窗口颜色/画刷 相关
        /// <summary>
        /// 从给定字符串值转换到System.Windows.Media.Color
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.Media.Color ToColor(string strValue, System.Windows.Media.Color defaultValue)
        {
            // Blank text returns defaultValue before the converter runs.
            if (string.IsNullOrWhiteSpace(strValue)) return defaultValue;

            try
            {
               // The static ColorConverter.ConvertFromString reads named colours such as "Red",
               // hex forms "#RGB", "#ARGB", "#RRGGBB" and "#AARRGGBB", and "sc#" forms, so "#F00"
               // gives opaque red.
               return (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(strValue);
            }
            catch(Exception ex)
            {
                // Unrecognised text is handed to App.ReportException and defaultValue is returned.
                App.ReportException(ex);
                return defaultValue;
            }
        }
        
        /// <summary>
        /// 从XML指定节点使用XPath取System.Windows.Media.Color
        /// </summary>
        /// <param name="xmlNode">父节点</param>
        /// <param name="xPath">获取子节点</param>
        /// <param name="defaultValue">给定值无效时将会返回defaultValue</param>
        /// <returns>指定的节点存在时将会返回转换后的值，否则返回defaultValue</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.Media.Color ToColor(XmlNode xmlNode, string xPath, System.Windows.Media.Color defaultValue)
        {
            // The node text is parsed as a colour; a missing node gives defaultValue.
            return ToColor(ToString(xmlNode, xPath), defaultValue);
        }
        
        /// <summary>
        /// 返回由指定的注册表项和值关联的System.Windows.Media.Color
        /// </summary>
        /// <param name="regKey">注册项</param>
        /// <param name="valueName">注册项中需要取得的键</param>
        /// <param name="defaultValue">指定的键不存在时将会返回defaultValue</param>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.Media.Color ToColor(RegistryKey regKey, string valueName, System.Windows.Media.Color defaultValue)
        {
            // A REG_SZ such as "#FF336699" parses as a colour; a DWORD arrives as its decimal
            // text, which isn't a colour form and so gives the default.
            return ToColor(ToString(regKey, valueName), defaultValue);
        }
        
        /// <summary>
        /// 从给定字符串值转换到FontFamily
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.Media.FontFamily ToFontFamily(string strValue, System.Windows.Media.FontFamily defaultValue)
        {
            if (string.IsNullOrWhiteSpace(strValue)) return defaultValue;

            try
            {
                System.Windows.Media.FontFamilyConverter converter = new System.Windows.Media.FontFamilyConverter();
                // The text is taken as a family name or a comma-separated fallback list such as
                // "Segoe UI, Arial".
                return (System.Windows.Media.FontFamily)converter.ConvertFromString(strValue);
            }
            catch(Exception ex)
            {
                // A conversion failure is reported and the caller's FontFamily instance is
                // returned as given.
                App.ReportException(ex);
                return defaultValue;
            }
        }
        
        /// <summary>
        /// 从XML指定节点使用XPath取FontFamily
        /// </summary>
        /// <param name="xmlNode">父节点</param>
        /// <param name="xPath">获取子节点</param>
        /// <param name="defaultValue">给定值无效时将会返回defaultValue</param>
        /// <returns>指定的节点存在时将会返回转换后的值，否则返回defaultValue</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.Media.FontFamily ToFontFamily(XmlNode xmlNode, string xPath, System.Windows.Media.FontFamily defaultValue)
        {
            // The node text is used as the family name, or as the fallback list when it contains
            // commas.
            return ToFontFamily(ToString(xmlNode, xPath), defaultValue);
        }
        
        /// <summary>
        /// 返回由指定的注册表项和值关联的FontFamily
        /// </summary>
        /// <param name="regKey">注册项</param>
        /// <param name="valueName">注册项中需要取得的键</param>
        /// <param name="defaultValue">指定的键不存在时将会返回defaultValue</param>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.Media.FontFamily ToFontFamily(RegistryKey regKey, string valueName, System.Windows.Media.FontFamily defaultValue)
        {
            // The registry string is used as the family name; a missing value returns
            // defaultValue.
            return ToFontFamily(ToString(regKey, valueName), defaultValue);
        }
    #endregion
    #region 字体 相关

        /// <summary>
        /// 从给定字符串值转换到FontStretch类型
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.FontStretch ToFontStretch(string strValue, System.Windows.FontStretch defaultValue)
        {
            if (string.IsNullOrWhiteSpace(strValue)) return defaultValue;

            try
            {
                System.Windows.FontStretchConverter converter = new System.Windows.FontStretchConverter();
                // Named stretch values such as "Condensed" or "Normal" are recognised by the
                // converter.
                return (System.Windows.FontStretch)converter.ConvertFromString(strValue);
            }
            catch(Exception ex)
            {
                // An unrecognised name is reported and defaultValue is returned.
                App.ReportException(ex);
                return defaultValue;
            }
        }
        
        /// <summary>
        /// 从XML指定节点使用XPath取FontStretch类型
        /// </summary>
        /// <param name="xmlNode">父节点</param>
        /// <param name="xPath">获取子节点</param>
        /// <param name="defaultValue">给定值无效时将会返回defaultValue</param>
        /// <returns>指定的节点存在时将会返回转换后的值，否则返回defaultValue</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.FontStretch ToFontStretch(XmlNode xmlNode, string xPath, System.Windows.FontStretch defaultValue)
        {
            // The node text is converted the same way as the string form; missing text returns
            // defaultValue.
            return ToFontStretch(ToString(xmlNode, xPath), defaultValue);
        }
        
        /// <summary>
        /// 返回由指定的注册表项和值关联的FontStretch类型
        /// </summary>
        /// <param name="regKey">注册项</param>
        /// <param name="valueName">注册项中需要取得的键</param>
        /// <param name="defaultValue">指定的键不存在时将会返回defaultValue</param>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.FontStretch ToFontStretch(RegistryKey regKey, string valueName, System.Windows.FontStretch defaultValue)
        {
            // The registry string is converted the same way; a missing value returns defaultValue.
            return ToFontStretch(ToString(regKey, valueName), defaultValue);
        }
        
        /// <summary>
        /// 从给定字符串值转换到FontStyle类型
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.FontStyle ToFontStyle(string strValue, System.Windows.FontStyle defaultValue)
        {
            if (string.IsNullOrWhiteSpace(strValue)) return defaultValue;

            try
            {
                System.Windows.FontStyleConverter converter = new System.Windows.FontStyleConverter();
                // Named styles such as "Normal", "Italic" and "Oblique" are recognised.
                return (System.Windows.FontStyle)converter.ConvertFromString(strValue);
            }
            catch(Exception ex)
            {
                // An unknown style name is reported and defaultValue is returned.
                App.ReportException(ex);
                return defaultValue;
            }
        }
        
        /// <summary>
        /// 从XML指定节点使用XPath取FontStyle类型
        /// </summary>
        /// <param name="xmlNode">父节点</param>
        /// <param name="xPath">获取子节点</param>
        /// <param name="defaultValue">给定值无效时将会返回defaultValue</param>
        /// <returns>指定的节点存在时将会返回转换后的值，否则返回defaultValue</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.FontStyle ToFontStyle(XmlNode xmlNode, string xPath, System.Windows.FontStyle defaultValue)
        {
            // The node text follows the string path; missing text returns defaultValue.
            return ToFontStyle(ToString(xmlNode, xPath), defaultValue);
        }
        
        /// <summary>
        /// 返回由指定的注册表项和值关联的FontStyle类型
        /// </summary>
        /// <param name="regKey">注册项</param>
        /// <param name="valueName">注册项中需要取得的键</param>
        /// <param name="defaultValue">指定的键不存在时将会返回defaultValue</param>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.FontStyle ToFontStyle(RegistryKey regKey, string valueName, System.Windows.FontStyle defaultValue)
        {
            // The registry string follows the string path; missing text returns defaultValue.
            return ToFontStyle(ToString(regKey, valueName), defaultValue);
        }
        
        /// <summary>
        /// 从给定字符串值转换到FontWeight类型
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.FontWeight ToFontWeight(string strValue, System.Windows.FontWeight defaultValue)
        {
            if (string.IsNullOrWhiteSpace(strValue)) return defaultValue;

            try
            {
                System.Windows.FontWeightConverter converter = new System.Windows.FontWeightConverter();
                // Named weights such as "Normal", "SemiBold" and "Bold" are recognised.
                return (System.Windows.FontWeight)converter.ConvertFromString(strValue);
            }
            catch(Exception ex)
            {
                // An unknown weight is reported and defaultValue is returned.
                App.ReportException(ex);
                return defaultValue;
            }
        }
        
        /// <summary>
        /// 从XML指定节点使用XPath取FontWeight类型
        /// </summary>
        /// <param name="xmlNode">父节点</param>
        /// <param name="xPath">获取子节点</param>
        /// <param name="defaultValue">给定值无效时将会返回defaultValue</param>
        /// <returns>指定的节点存在时将会返回转换后的值，否则返回defaultValue</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.FontWeight ToFontWeight(XmlNode xmlNode, string xPath, System.Windows.FontWeight defaultValue)
        {
            // The node text follows the string path; missing text returns defaultValue.
            return ToFontWeight(ToString(xmlNode, xPath), defaultValue);
        }
        
        /// <summary>
        /// 返回由指定的注册表项和值关联的FontWeight类型
        /// </summary>
        /// <param name="regKey">注册项</param>
        /// <param name="valueName">注册项中需要取得的键</param>
        /// <param name="defaultValue">指定的键不存在时将会返回defaultValue</param>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.FontWeight ToFontWeight(RegistryKey regKey, string valueName, System.Windows.FontWeight defaultValue)
        {
            // The registry string follows the string path; missing text returns defaultValue.
            return ToFontWeight(ToString(regKey, valueName), defaultValue);
        }

    #endregion

    #endregion

    #region 各种结构体 相关

        #region Size

        /// <summary>
        /// 返回给定字符串与Size之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static Size ToSize(string strValue, Size defaultValue)
        {
            // Blank text returns defaultValue; the text "Empty" parses to Size.Empty.
            if (string.IsNullOrWhiteSpace(strValue)) return defaultValue;

            try
            {
                System.Windows.SizeConverter converter = new System.Windows.SizeConverter();
                // The invariant culture is used, so '.' is the decimal mark and ',' separates
                // width and height. Example: "100,50.5".
                return (Size)converter.ConvertFromInvariantString(strValue);
            }
            catch(Exception ex)
            {
                // Non-numeric text, a wrong count of values, or a negative width or height (which
                // Size rejects) is reported, and defaultValue is returned, e.g. "-1,2".
                App.ReportException(ex);
                return defaultValue;
            }
        }
        
        /// <summary>
        /// 返回XML指定节点与Size之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static Size ToSize(XmlNode xmlNode, string xPath, Size defaultValue)
        {
            // The node text goes to ToSize untrimmed; missing text gives defaultValue.
            return ToSize(ToString(xmlNode, xPath), defaultValue);
        }
        
        /// <summary>
        /// 返回注册表项与Size之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static Size ToSize(RegistryKey regKey, string valueName, Size defaultValue)
        {
            // A REG_SZ of "100,50" gives a 100 by 50 size; a DWORD has only one number and is
            // rejected.
            return ToSize(ToString(regKey, valueName), defaultValue);
        }
        
        /// <summary>
        /// 返回Size与字符串之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static string ToString(Size size)
        {
            // The output of a normal size looks like "100,50.5"; Size.Empty is written as "Empty".
            System.Windows.SizeConverter converter = new System.Windows.SizeConverter();
            // The invariant form is written, the same form that ToSize reads.
            return converter.ConvertToInvariantString(size);
        }

        #endregion

        #region Point

        /// <summary>
        /// 返回给定字符串与Point之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static Point ToPoint(string strValue, Point defaultValue)
        {
            // Blank text returns defaultValue before the Size parser is tried.
            if (string.IsNullOrWhiteSpace(strValue)) return defaultValue;

            // Reuses the Size parser, so text that ToSize rejects is logged and gives defaultValue.
            Size pt = ToSize(strValue, Size.Empty);
            // Size.Empty has negative-infinity width and height and is the only Size whose IsEmpty
            // is true, so this check catches ToSize's failure path. A real "0,0" is not empty and
            // yields Point(0,0); the text "Empty" also ends in defaultValue here.
            if (pt.IsEmpty) return defaultValue;
            // Width becomes X and Height becomes Y, so "3,4" gives Point(3,4).
            return new Point(pt.Width, pt.Height);
        }
        
        /// <summary>
        /// 返回XML指定节点与Point之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static Point ToPoint(XmlNode xmlNode, string xPath, Point defaultValue)
        {
            // The node text is parsed as "x,y"; missing text gives defaultValue.
            return ToPoint(ToString(xmlNode, xPath), defaultValue);
        }
        
        /// <summary>
        /// 返回注册表项与Point之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static Point ToPoint(RegistryKey regKey, string valueName, Point defaultValue)
        {
            // A REG_SZ of "3,4" gives Point(3,4); a missing value gives defaultValue.
            return ToPoint(ToString(regKey, valueName), defaultValue);
        }
        
        /// <summary>
        /// 返回Point与字符串之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static string ToString(System.Windows.Point point)
        {
            System.Windows.PointConverter converter = new System.Windows.PointConverter();
            // Output uses the invariant form, the same form ToPoint reads.
            return converter.ConvertToInvariantString(point);
        }

        #endregion

        #region Rect

        /// <summary>
        /// 返回给定字符串与Rect之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static Rect ToRect(string strValue, Rect defaultValue)
        {
            // Blank text returns defaultValue before any parse.
            if (string.IsNullOrWhiteSpace(strValue)) return defaultValue;

            try
            {
                // The text is "x,y,width,height", e.g. "10,20,100,50" gives a rect at (10,20) that
                // is 100 wide and 50 tall; "Empty" gives Rect.Empty.
                System.Windows.RectConverter converter = new System.Windows.RectConverter();
                // The invariant culture is used, the same convention as ToSize and ToPoint.
                return (Rect)converter.ConvertFromInvariantString(strValue); 
            }
            catch(Exception ex)
            {
                // A wrong count of values or a negative width or height throws, is reported, and
                // returns defaultValue.
                App.ReportException(ex);
                return defaultValue;
            }
        }
        
        /// <summary>
        /// 返回XML指定节点与Rect之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static Rect ToRect(XmlNode xmlNode, string xPath, Rect defaultValue)
        {
            // The node text follows the four-value form; missing text gives defaultValue.
            return ToRect(ToString(xmlNode, xPath), defaultValue);
        }
        
        /// <summary>
        /// 返回注册表项与Rect之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static Rect ToRect(RegistryKey regKey, string valueName, Rect defaultValue)
        {
            // A REG_SZ holding "x,y,width,height" parses as above; any other form returns
            // defaultValue.
            return ToRect(ToString(regKey, valueName), defaultValue);
        }
        
        /// <summary>
        /// 返回Rect与字符串之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static string ToString(System.Windows.Rect rect)
        {
            System.Windows.RectConverter converter = new System.Windows.RectConverter();
            // Output uses the invariant form, matching what ToRect reads.
            return converter.ConvertToInvariantString(rect);
        }

        #endregion

        #region TimeSpan

        /// <summary>
        /// 返回给定字符串与TimeSpan之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static TimeSpan ToTimeSpan(string strValue, TimeSpan defaultValue)
        {
            if (string.IsNullOrWhiteSpace(strValue)) return defaultValue;

            try
            {
                System.ComponentModel.TimeSpanConverter converter = new System.ComponentModel.TimeSpanConverter();
                // Parsing follows TimeSpan.Parse: "1:30:00" is 90 minutes, "2" alone is 2 days,
                // and "1.02:03:04" is 1 day, 2 hours, 3 minutes and 4 seconds.
                return (TimeSpan)converter.ConvertFromString(strValue); 
            }
            catch(Exception ex)
            {
                // Malformed or out-of-range parts are reported and defaultValue is returned.
                App.ReportException(ex);
                return defaultValue;
            }
        }
        
        /// <summary>
        /// 返回XML指定节点与TimeSpan之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static TimeSpan ToTimeSpan(XmlNode xmlNode, string xPath, TimeSpan defaultValue)
        {
            // The node text is parsed as a time span; missing text gives defaultValue.
            return ToTimeSpan(ToString(xmlNode, xPath), defaultValue);
        }
        
        /// <summary>
        /// 返回注册表项与TimeSpan之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static TimeSpan ToTimeSpan(RegistryKey regKey, string valueName, TimeSpan defaultValue)
        {
            // A DWORD of 5 arrives as "5", which reads as 5 days, not 5 seconds.
            return ToTimeSpan(ToString(regKey, valueName), defaultValue);
        }
        
        /// <summary>
        /// 返回TimeSpan与字符串之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static string ToString(System.TimeSpan timeSpan)
        {
            System.ComponentModel.TimeSpanConverter converter = new System.ComponentModel.TimeSpanConverter();
            // Output has the constant form such as "01:30:00" or "1.02:03:04", which ToTimeSpan
            // reads back unchanged.
            return converter.ConvertToString(timeSpan);
        }

        #endregion

        #region DateTime

        /// <summary>
        /// 返回给定字符串与DateTime之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static DateTime ToDateTime(string strValue, DateTime defaultValue)
        {
            if (string.IsNullOrWhiteSpace(strValue)) return defaultValue;

            try
            {
                System.ComponentModel.DateTimeConverter converter = new System.ComponentModel.DateTimeConverter();
                // ConvertFromString without a culture parses with the current culture's date
                // formats, so the same text can give different dates, or fail, under another
                // culture.
                return (DateTime)converter.ConvertFromString(strValue); 
            }
            catch(Exception ex)
            {
                // Unparseable text is reported and defaultValue is returned.
                App.ReportException(ex);
                return defaultValue;
            }
        }
        
        /// <summary>
        /// 返回XML指定节点与DateTime之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static DateTime ToDateTime(XmlNode xmlNode, string xPath, DateTime defaultValue)
        {
            // The node text is parsed with the current culture; missing text gives defaultValue.
            return ToDateTime(ToString(xmlNode, xPath), defaultValue);
        }
        
        /// <summary>
        /// 返回注册表项与DateTime之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static DateTime ToDateTime(RegistryKey regKey, string valueName, DateTime defaultValue)
        {
            // The registry string is parsed with the current culture; a missing value gives
            // defaultValue.
            return ToDateTime(ToString(regKey, valueName), defaultValue);
        }
        
        /// <summary>
        /// 返回DateTime与字符串之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static string ToString(DateTime DateTime)
        {
            System.ComponentModel.DateTimeConverter converter = new System.ComponentModel.DateTimeConverter();
            // The text follows the current culture's formats, so a value written under one culture
            // may not read back the same under another.
            return converter.ConvertToString (DateTime);
        }

        #endregion
    #endregion

    #region GDI+ 相关

    #region 颜色 相关

        /// <summary>
        /// 返回给定字符串与颜色之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Drawing.Color ToGDIPColor(string sValue, System.Drawing.Color defaultValue)
        {
            // Only null and "" return early here, unlike the WPF parsers above, so whitespace-only
            // text reaches the converter.
            if (string.IsNullOrEmpty(sValue)) return defaultValue;
            System.Drawing.ColorConverter converter = new System.Drawing.ColorConverter();

            try
            {
                // System.Drawing.ColorConverter reads known names such as "Red" or a
                // comma-separated list of components: three values give an opaque RGB colour, e.g.
                // "255, 0, 0", and four put alpha first.
                return (System.Drawing.Color)converter.ConvertFromString(sValue);
            }
            catch (Exception ex)
            {
                // Unrecognised text is reported and defaultValue is returned.
                App.ReportException(ex);
                return defaultValue;
            }
        }
        
        /// <summary>
        /// 返回XML节点与颜色之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Drawing.Color ToGDIPColor(XmlNode xmlNode, string xPath, System.Drawing.Color defaultValue)
        {
            // The node text is parsed as a GDI+ colour; missing text gives defaultValue.
            return ToGDIPColor(ToString(xmlNode, xPath), defaultValue);
        }
        
        /// <summary>
        /// 返回注册表项与颜色之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Drawing.Color ToGDIPColor(RegistryKey regKey, string valueName, System.Drawing.Color defaultValue)
        {
            // A REG_SZ of "255, 128, 0" gives that RGB colour; a missing value gives defaultValue.
            return ToGDIPColor(ToString(regKey, valueName), defaultValue);
        }
        
        /// <summary>
        /// 返回颜色与字符串之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static string ToString(System.Drawing.Color color)
        {
            System.Drawing.ColorConverter converter = new System.Drawing.ColorConverter();
            // Known colours are written by name and others as a component list such as "255, 128,
            // 0", the form ToGDIPColor reads back.
            return converter.ConvertToString(color);
        }
    #endregion
        
        /// <summary>
        /// 返回给定字符串与字体之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Drawing.Font ToGDIPFont(string strValue, System.Drawing.Font defaultValue)
        {
            if (string.IsNullOrEmpty(strValue)) return defaultValue;

            System.Drawing.FontConverter converter = new System.Drawing.FontConverter();
            try
            {
                // Text such as "Arial, 12pt, style=Bold" gives a new Font on each successful call;
                // Font is IDisposable and the caller owns it, while on failure the caller's own
                // defaultValue instance is returned.
                return (System.Drawing.Font)converter.ConvertFromString(strValue);
            }
            catch (Exception ex)
            {
                // A malformed font description is reported and defaultValue is returned.
                App.ReportException(ex);
                return defaultValue;
            }
        }
        
        /// <summary>
        /// 返回XML节点与字体之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Drawing.Font ToGDIPFont(XmlNode node, string xPath, System.Drawing.Font defaultValue)
        {
            // The node text is parsed as a font description; missing text gives defaultValue.
            return ToGDIPFont(ToString(node, xPath), defaultValue);
        }
        
        /// <summary>
        /// 返回注册表项与字体之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Drawing.Font ToGDIPFont(RegistryKey regKey, string valueName, System.Drawing.Font defaultValue)
        {
            // The registry string is parsed as a font description; missing text gives
            // defaultValue.
            return ToGDIPFont(ToString(regKey, valueName), defaultValue);
        }
        
        /// <summary>
        /// 返回字体与字符串之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static string ToString(System.Drawing.Font font)
        {
            // Null writes as "", and ToGDIPFont treats "" as missing, so a stored null reads back
            // as the caller's default.
            if (null == font) return "";

            System.Drawing.FontConverter converter = new System.Drawing.FontConverter();
            // The description uses the current culture's list separator, so it reads back reliably
            // under the same culture.
            return converter.ConvertToString(font); 
        }

        /// <summary>
        /// 返回给定字符串与Padding之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.Forms.Padding ToPadding(string strValue, System.Windows.Forms.Padding defaultValue)
        {
            if (string.IsNullOrEmpty(strValue)) return defaultValue;

            System.Windows.Forms.PaddingConverter converter = new System.Windows.Forms.PaddingConverter();
            try
            {
                // One value sets all four sides, e.g. "5"; four values, e.g. "1, 2, 3, 4", map to
                // Left, Top, Right and Bottom.
                return (System.Windows.Forms.Padding)converter.ConvertFromString(strValue);
            }
            catch 
            {
                // Any failure returns defaultValue; this catch doesn't hand the exception to
                // App.ReportException as the other parsers do.
                return defaultValue;
            }
        }
        
        /// <summary>
        /// 返回XML节点与Padding之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.Forms.Padding ToPadding(System.Xml.XmlNode node, string xPath, System.Windows.Forms.Padding defaultValue)
        {
            // The node text is parsed as padding; missing text gives defaultValue.
            return ToPadding(ToString(node, xPath), defaultValue);
        }
        
        /// <summary>
        /// 返回注册表项与Padding之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static System.Windows.Forms.Padding ToPadding(RegistryKey regKey, string valueName, System.Windows.Forms.Padding defaultValue)
        {
            // A DWORD of 4 arrives as "4" and gives padding of 4 on every side.
            return ToPadding(ToString(regKey, valueName), defaultValue);
        }
        
        /// <summary>
        /// 返回Padding与字符串之间的转换
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static string ToString(System.Windows.Forms.Padding padding)
        {
            System.Windows.Forms.PaddingConverter converter = new System.Windows.Forms.PaddingConverter();
            // Writes the four-value list form that ToPadding reads back.
            return converter.ConvertToString(padding);
        }

    #endregion
    
    #region LoWord/HiWord相关
        
        /// <summary>
        /// 低位字 + 高位字 拼装整数
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static int MakeLong(int LoWord, int HiWord)
        {
            // Inside this body the parameters LoWord and HiWord hide the methods of the same
            // names. MakeLong(10, 20) = 20·65536 + 10 = 1310730; the low word is masked, so -1
            // adds 0xFFFF; the high word isn't masked, so its bits above 16 shift out, and a high
            // word of 0x8000 or more makes the result negative.
            return((HiWord << 16) | (LoWord & 0xffff));
        }
        
        /// <summary>
        /// 低位字 + 高位字 拼装长整数
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static IntPtr MakeLParam(int LoWord, int HiWord)
        {
            // The value is built as in MakeLong and then converted to IntPtr; the int-to-IntPtr
            // conversion sign-extends, so a negative packed value stays negative on a 64-bit
            // process.
            return ((IntPtr)((HiWord << 16) | (LoWord & 0xffff)));
        }
        
        /// <summary>
        /// 高位字
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static int HiWord(int Number)
        {
            // The arithmetic shift copies the sign bit into the top, and the mask clears it, so
            // the result is always 0 to 65535: HiWord(1310730) = 20 and HiWord(-1) = 65535, so a
            // negative high word packed by MakeLong comes back in unsigned form.
            return ((Number >> 16) & 0xffff);
        }

        /// <summary>
        /// 低位字
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static int LoWord(int Number)
        {
            // Keeps only the low 16 bits, so LoWord(1310730) = 10 and LoWord(-1) = 65535.
            return (Number & 0xffff);
        }
        
    #endregion

        /// <summary>
        /// 将数据流转换到byte数组
        /// </summary>

		[MethodImpl(MethodImplOptions.NoInlining)]public static byte[] StreamToByteArray(System.IO.Stream stream)
        {
            // A null or unreadable stream gives null rather than an exception.
            if (stream == null || stream.CanRead == false) return null;
            try
            {
                if (stream.CanSeek == true)
                {
                    // Rewinding makes a seekable stream copy from its start whatever its current
                    // position; a non-seekable stream is read from where it is.
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                }

                // The buffer is sized from Length, which streams without a known length throw on,
                // so such streams end in the catch below and return null.
                byte[] imgBytes = new byte[stream.Length];
                int ret = stream.Read(imgBytes, 0, imgBytes.Length);

                return imgBytes;
            }
            catch (System.Exception ex)
            {
                // Any failure is handed to App.ReportException and null is returned, the same as
                // for an unreadable stream.
                App.ReportException(ex);
                return null;
            }
        }

		/// <summary>
		/// The static constructor runs once, before the first use of any member.
		/// LicenseManager.Validate asks the provider named in the class's LicenseProvider attribute
		/// for a license and throws LicenseException if none is valid; thrown from a static
		/// constructor, that surfaces as TypeInitializationException, and every later use of Conv
		/// fails the same way.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]static Conv()
        {
            LicenseManager.Validate(typeof(Conv));
        }
    }
}

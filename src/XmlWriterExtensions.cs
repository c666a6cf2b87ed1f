/*
 * Extension methods on XmlWriter for writing values as XML. WriteStringsToNodes writes a list of
 * strings as a wrapper element with one child per string. Each WriteAttribute overload checks the
 * attribute name, then writes one attribute whose text comes from Conv.ToString, int.ToString or
 * the string itself. The caller must already have a start element open for the attribute to attach
 * to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;
using System.Xml;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public static class XmlWriterExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteStringsToNodes(this XmlWriter writer, String elementName, String itemName, List<String> strings)
        {
            // Missing or whitespace names, or a null list, write nothing and return silently,
            // unlike WriteAttribute, which throws on a bad name.
            if (String.IsNullOrWhiteSpace(elementName)
                || String.IsNullOrWhiteSpace(itemName)
                || strings == null)
                return;

            // Both names are trimmed and each hyphen is replaced by an underscore: elementName "
            // my-list ", itemName "item" and strings ["a","b"] give
            // <my_list><item>a</item><item>b</item></my_list>.
            String itemEName = itemName.Trim().Replace("-", "_");
            writer.WriteStartElement(elementName.Trim().Replace("-", "_"));
            // An empty list still writes the wrapper element, with no children.
            foreach (String s in strings)
                writer.WriteElementString(itemEName, s);
            writer.WriteEndElement();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAttribute(this XmlWriter writer, String name, String strValue)
        {
            // Every overload throws a plain Exception with this text for a null, empty or
            // whitespace name; unlike in WriteStringsToNodes, the name is not trimmed or changed.
            if (String.IsNullOrWhiteSpace(name))
                throw new Exception("Invalid name of the XmlAttribute!");

            // A null value is written as an empty attribute, name="", so the attribute is present
            // either way.
            writer.WriteAttributeString(name, (strValue == null) ? "" : strValue);
        }

        /// <summary>
        /// WPF Point, fully qualified because System.Drawing, also imported, has its own Point with
        /// a separate overload further down.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAttribute(this XmlWriter writer, String name, System.Windows.Point point)
        {
            if (String.IsNullOrWhiteSpace(name))
                throw new Exception("Invalid name of the XmlAttribute!");

            writer.WriteAttributeString(name, Conv.ToString(point));
        }

        /// <summary>
        /// WPF Size; the System.Drawing.Size overload below is a distinct overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAttribute(this XmlWriter writer, String name, System.Windows.Size size)
        {
            if (String.IsNullOrWhiteSpace(name))
                throw new Exception("Invalid name of the XmlAttribute!");

            writer.WriteAttributeString(name, Conv.ToString(size));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAttribute(this XmlWriter writer, String name, Rect rect)
        {
            if (String.IsNullOrWhiteSpace(name))
                throw new Exception("Invalid name of the XmlAttribute!");

            writer.WriteAttributeString(name, Conv.ToString(rect));
        }

        /// <summary>
        /// Plain int.ToString() with no format or culture argument, unlike the overloads that go
        /// through Conv.ToString.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAttribute(this XmlWriter writer, String name, int intValue)
        {
            if (String.IsNullOrWhiteSpace(name))
                throw new Exception("Invalid name of the XmlAttribute!");

            writer.WriteAttributeString(name, intValue.ToString());
        }

        /// <summary>
        /// Catch-all for types without their own overload, such as enums. For an int, bool or other
        /// type listed here, C# picks the non-generic overload over this one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAttribute<T>(this XmlWriter writer, String name, T eValue)
        {
            if (String.IsNullOrWhiteSpace(name))
                throw new Exception("Invalid name of the XmlAttribute!");

            writer.WriteAttributeString(name, Conv.ToString(eValue));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAttribute(this XmlWriter writer, String name, Boolean bValue)
        {
            if (String.IsNullOrWhiteSpace(name))
                throw new Exception("Invalid name of the XmlAttribute!");

            writer.WriteAttributeString(name, Conv.ToString(bValue));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAttribute(this XmlWriter writer, String name, TimeSpan timeSpan)
        {
            if (String.IsNullOrWhiteSpace(name))
                throw new Exception("Invalid name of the XmlAttribute!");

            writer.WriteAttributeString(name, Conv.ToString(timeSpan));
        }

        /// <summary>
        /// The DateTime and TimeSpan texts come entirely from Conv.ToString; no format is chosen
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAttribute(this XmlWriter writer, String name, DateTime dateTime)
        {
            if (String.IsNullOrWhiteSpace(name))
                throw new Exception("Invalid name of the XmlAttribute!");

            writer.WriteAttributeString(name, Conv.ToString(dateTime));
        }

        /// <summary>
        /// From here on, the overloads take System.Drawing and Windows Forms types: Color, Font,
        /// Rectangle, RectangleF, Size, SizeF, Point, PointF and Padding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAttribute(this XmlWriter writer, String name, Color val)
        {
            if (String.IsNullOrWhiteSpace(name))
                throw new Exception("Invalid name of the XmlAttribute!");

            writer.WriteAttributeString(name, Conv.ToString(val));
        }

        /// <summary>
        /// A null Font is passed straight to Conv.ToString; only the name is checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAttribute(this XmlWriter writer, String name, System.Drawing.Font val)
        {
            if (String.IsNullOrWhiteSpace(name))
                throw new Exception("Invalid name of the XmlAttribute!");

            writer.WriteAttributeString(name, Conv.ToString(val));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAttribute(this XmlWriter writer, String name, Rectangle val)
        {
            if (String.IsNullOrWhiteSpace(name))
                throw new Exception("Invalid name of the XmlAttribute!");

            writer.WriteAttributeString(name, Conv.ToString(val));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAttribute(this XmlWriter writer, String name, RectangleF val)
        {
            if (String.IsNullOrWhiteSpace(name))
                throw new Exception("Invalid name of the XmlAttribute!");

            writer.WriteAttributeString(name, Conv.ToString(val));
        }

        /// <summary>
        /// System.Drawing.Size, qualified to tell it apart from the WPF Size overload above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAttribute(this XmlWriter writer, String name, System.Drawing.Size val)
        {
            if (String.IsNullOrWhiteSpace(name))
                throw new Exception("Invalid name of the XmlAttribute!");

            writer.WriteAttributeString(name, Conv.ToString(val));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAttribute(this XmlWriter writer, String name, SizeF val)
        {
            if (String.IsNullOrWhiteSpace(name))
                throw new Exception("Invalid name of the XmlAttribute!");

            writer.WriteAttributeString(name, Conv.ToString(val));
        }

        /// <summary>
        /// System.Drawing.Point, the integer counterpart to the PointF overload below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAttribute(this XmlWriter writer, String name, System.Drawing.Point val)
        {
            if (String.IsNullOrWhiteSpace(name))
                throw new Exception("Invalid name of the XmlAttribute!");

            writer.WriteAttributeString(name, Conv.ToString(val));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAttribute(this XmlWriter writer, String name, PointF val)
        {
            if (String.IsNullOrWhiteSpace(name))
                throw new Exception("Invalid name of the XmlAttribute!");

            writer.WriteAttributeString(name, Conv.ToString(val));
        }

        /// <summary>
        /// Padding is the Windows Forms type from System.Windows.Forms.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAttribute(this XmlWriter writer, String name, Padding val)
        {
            if (String.IsNullOrWhiteSpace(name))
                throw new Exception("Invalid name of the XmlAttribute!");

            writer.WriteAttributeString(name, Conv.ToString(val));
        }
    }
}

/*
 * Extension helpers for WPF imaging: copying all four channels of one Color into another, encoding
 * a BitmapImage as PNG bytes or Base64 text, and loading a BitmapImage from a pack URI resource.
 * The bitmap helpers catch every exception, pass it to App.ReportException and return null or
 * false. ToBase64String builds on ToBytes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows;
using System.IO;

namespace LorroTra
{
    /// <summary>
    /// Rozšíření třídy Color
    /// </summary>
    public static class ColorExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Set(ref this Color c, Color color)
        {
            // Color is a struct, so the ref receiver lets the caller's own variable change; a
            // by-value receiver would only change a copy.
            c.A = color.A;
            c.R = color.R;
            c.G = color.G;
            c.B = color.B;
        }
    }

    /// <summary>
    /// Rozšíření třídy BitmapImage
    /// </summary>
    public static class BitmapImageExtensions
    {

        /// <summary>
        /// Vrací bitmapu BitmapImage ve formě binárních dat
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] ToBytes(this BitmapImage bitmapImage)
        {
            try
            {
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                // The image is wrapped as a single frame and re-encoded as PNG, whatever its
                // source format.
                encoder.Frames.Add(BitmapFrame.Create(bitmapImage));
                using (MemoryStream stream = new MemoryStream())
                {
                    encoder.Save(stream);
                    // ToArray copies the buffer, so the bytes stay valid after the using block
                    // disposes the stream.
                    return stream.ToArray();
                }
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return null;
            }
        }

        /// <summary>
        /// Vrací bitmapu BitmapImage ve formě Base64 řetězce
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToBase64String(this BitmapImage bitmapImage)
        {
            try
            {
                byte[] bytes = bitmapImage.ToBytes();
                // A null from ToBytes makes Convert throw ArgumentNullException, which lands in
                // the catch below, so the caller gets null.
                return System.Convert.ToBase64String(bytes);
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return null;
            }
        }

        /// <summary>
        /// Naplní bitmapu BitmapImage daty ze souboru
        /// </summary>
        /// <param name="filePath">Plná cesta k souboru</param>
        /// <param name="assembly">Jméno assembly, nemusí se zadávat pokud je soubor v hlavním spustitelném souboru aplikace</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool LoadFromResource(this BitmapImage bitmap, string filePath, string assembly = null)
        {
            // A blank path returns false before BeginInit, leaving the bitmap untouched.
            if (string.IsNullOrWhiteSpace(filePath)) return false;

            try
            {
                bitmap.BeginInit();
                if (string.IsNullOrWhiteSpace(assembly))
                    bitmap.UriSource = new Uri(string.Format(@"pack://application:,,,/{0}", filePath.Trim().TrimStart('/')), UriKind.Absolute);
                else
                    bitmap.UriSource = new Uri(string.Format(@"pack://application:,,,/{1};component/{0}", filePath.Trim().TrimStart('/'), assembly.Trim()), UriKind.Absolute);

                // OnLoad reads the whole image into memory during EndInit.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.EndInit();
                return true;
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return false;
            }
        }
    }
}

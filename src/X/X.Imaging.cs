/*
 * Converts images between WPF types (BitmapImage, BitmapSource, Image controls), GDI+ types
 * (Bitmap, Icon, Image) and raw forms (pack resources, files, byte arrays, Base64 strings), and
 * also captures the screen, resizes bitmaps, picks formats or encoders from file extensions and
 * fetches shell file icons. The WPF loaders build a BitmapImage between BeginInit and EndInit from
 * a pack URI or a stream. Many public methods catch every exception, hand it to
 * App.ReportException and return null or false, so callers test the result rather than catch.
 * Screen capture always goes through CreateScreenCaptureBitmap, whose Bitmap is then saved to a
 * file or encoded as a PNG Base64 string, optionally resized first. The static constructor runs a
 * license check the first time the class is touched.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Interop;
using System.Drawing;
using System.Drawing.Imaging;

namespace LorroTra.X
{
    /// <summary>
    /// Names image kinds so that an extension without its dot can be converted to a member, which
    /// GetImageFormatFromExtension and IsImageFile_Enum do through Conv.ToEnum; the numeric values
    /// are not used by the shown code.
    /// </summary>
    public enum ImageFormatType:int
    {
        /// <summary>
        /// Passed to Conv.ToEnum as the second argument; GetImageFormat sends it to the default
        /// branch, and IsImageFile_Enum treats it as "not an image".
        /// </summary>
        None = 0,
        Bmp = 1,
        Exif = 2,
        Ico = 3,
        /// <summary>
        /// Icon has no case of its own in GetImageFormat, so it falls to the caller's default
        /// format, while Ico maps to ImageFormat.Icon.
        /// </summary>
        Icon = 4,
        Jpeg = 5,
        Jpg = 6,
        Png = 7,
        Tiff = 8,
        Gif = 9,
        Wmf = 10
    }

    /// <summary>
    /// Static helpers only; the class holds no fields, so the only shared state it reaches is
    /// App.BitmapChached and the license check.
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public static class Imaging
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static Imaging()
        {
            LicenseManager.Validate(typeof(Imaging));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static BitmapImage LoadBitmapImageFromResource(string filePath, string assembly = null)
        {
            // Null, empty or whitespace paths return null without reporting anything.
            if (string.IsNullOrWhiteSpace(filePath)) return null;

            try
            {
                BitmapImage source = new BitmapImage();
                source.BeginInit();
                if (string.IsNullOrWhiteSpace(assembly))
                    source.UriSource = new Uri(string.Format("pack://application:,,,{0}", filePath.Trim()), UriKind.Absolute);
                else
                    source.UriSource = new Uri(string.Format("pack://application:,,,{0};component/{1}", assembly.Trim(), filePath.Trim()), UriKind.Absolute);

                // The cache policy comes from the application setting rather than being fixed
                // here.
                source.CacheOption = App.BitmapChached;
                source.EndInit();
                return source;
            }
            catch(System.Exception e)
            {
                App.ReportException(e);
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Windows.Controls.Image LoadImageFromResource(string filePath, string assembly = null)
        {
            BitmapImage img = Imaging.LoadBitmapImageFromResource(filePath, assembly);
            if (img == null) return null;

            try
            {
                return new System.Windows.Controls.Image() { Source = img, Stretch = System.Windows.Media.Stretch.Uniform };
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Load a bitmap image from a file
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static BitmapImage LoadBitmapImageFromFile(string filePath, bool noCache = false)
        {
            try
            {
                // A missing file, a null path or a denied read throws here and is reported by the
                // catch below.
                FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);

                BitmapImage source = new BitmapImage();
                source.BeginInit();
                source.StreamSource = fs;

                if (noCache)
                {
                    // OnLoad makes EndInit read the whole stream into memory, so the image no
                    // longer needs the FileStream disposed a few lines later.
                    source.CacheOption = BitmapCacheOption.OnLoad;
                    // IgnoreImageCache keeps WPF from handing back an image it cached earlier, so
                    // a file that changed on disk is decoded again.
                    source.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                }
                else
                    source.CacheOption = App.BitmapChached;
                
                source.EndInit();
                fs.Dispose();
                return source;
            }
            catch(System.Exception e)
            {
                App.ReportException(e);
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static BitmapImage LoadBitmapImageFromBytes(byte[] imageData)
        {
            // Null or zero-length input returns null before any decoding is attempted.
            if (imageData == null || imageData.Length == 0) return null;
            
            var bmp = new BitmapImage();
            using (var stream = new MemoryStream(imageData))
            {
                stream.Position = 0;

                bmp.BeginInit();
                // PreservePixelFormat keeps the decoded pixels in the format stored in the data
                // instead of letting WPF convert them.
                bmp.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                bmp.CacheOption = App.BitmapChached;
                bmp.UriSource = null;
                bmp.StreamSource = stream;
                bmp.EndInit();
            }

            // Freezing makes the image read-only, which lets it be used from threads other than
            // the one that created it.
            bmp.Freeze();
            return bmp;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static BitmapImage LoadBitmapImageFromBase64String(string imageData)
        {
            return LoadBitmapImageFromBytes(Convert.FromBase64String(imageData));
        }

        /// <summary>
        /// Load a thumb bitmap image from a file
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static BitmapImage LoadThumbBitmapImageFromFile(string filePath, int width, int height)
        {
            try
            {
                FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);

                BitmapImage source = new BitmapImage();
                source.BeginInit();
                source.StreamSource = fs;
                // Only one decode dimension is set, and WPF derives the other from the image's own
                // aspect ratio. With width 200 and height 100 the image is decoded 200 pixels
                // wide; with 100 and 200, or with equal values, the height is used.
                if(width > height)
                    source.DecodePixelWidth = width;
                else
                    source.DecodePixelHeight = height;
                source.CacheOption = App.BitmapChached;
                source.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                source.EndInit();
                fs.Dispose();
                return source;
            }
            catch (System.Exception e)
            {
                App.ReportException(e);
                return null;
            }            
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Drawing.Imaging.ImageFormat GetImageFormatFromExtension(string filePath, System.Drawing.Imaging.ImageFormat defaultFormat)
        {
            if (String.IsEmpty(filePath)) return defaultFormat;

            // GetExtension returns the last extension with its dot ("a.b.png" gives ".png"), and
            // Replace strips the dot, leaving "png" for the enum conversion.
            string ext = System.IO.Path.GetExtension(filePath).Replace(".", "");
            return GetImageFormat(Conv.ToEnum<ImageFormatType>(ext, ImageFormatType.None), defaultFormat);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Drawing.Imaging.ImageFormat GetImageFormat(ImageFormatType imageFormatType, System.Drawing.Imaging.ImageFormat defaultFormat)
        {
            switch (imageFormatType)
            {
                case ImageFormatType.Bmp:
                    return System.Drawing.Imaging.ImageFormat.Bmp;
                case ImageFormatType.Exif:
                    return System.Drawing.Imaging.ImageFormat.Exif;
                case ImageFormatType.Ico:
                    return System.Drawing.Imaging.ImageFormat.Icon;
                case ImageFormatType.Jpeg:
                    return System.Drawing.Imaging.ImageFormat.Jpeg;
                // Jpg and Jpeg both map to the same GDI+ format.
                case ImageFormatType.Jpg:
                    return System.Drawing.Imaging.ImageFormat.Jpeg;
                case ImageFormatType.Png:
                    return System.Drawing.Imaging.ImageFormat.Png;
                case ImageFormatType.Tiff:
                    return System.Drawing.Imaging.ImageFormat.Tiff;
                case ImageFormatType.Wmf:
                    return System.Drawing.Imaging.ImageFormat.Wmf;
                default:
                    return defaultFormat;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static BitmapEncoder GetBitmapEncoderFromFileExtension(string filePath)
        {
            if (String.IsEmpty(filePath)) return null;

            string ext = Path.GetExtension(filePath).Replace(".", "");
            // string.Equals compares ordinally and is case-sensitive, so "photo.JPG" yields "JPG",
            // matches nothing and returns null.
            if ("bmp".Equals(ext)) return new BmpBitmapEncoder();
            else if ("png".Equals(ext)) return new PngBitmapEncoder();
            else if ("jpeg".Equals(ext)) return new JpegBitmapEncoder();
            else if ("jpg".Equals(ext)) return new JpegBitmapEncoder();
            else if ("tiff".Equals(ext)) return new TiffBitmapEncoder();
            else if ("gif".Equals(ext)) return new GifBitmapEncoder();
            else if ("wmp".Equals(ext)) return new WmpBitmapEncoder();
            else return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] ImageToByte(System.Drawing.Image img)
        {
            ImageConverter converter = new ImageConverter();
            return (byte[])converter.ConvertTo(img, typeof(byte[]));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] ImageToByte2(System.Drawing.Image img)
        {
            byte[] buffer = new byte[0];
            using (MemoryStream stream = new MemoryStream())
            {
                img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                // MemoryStream.ToArray still works after Close, so the bytes can be taken after
                // the stream is closed.
                stream.Close();
                buffer = stream.ToArray();
            }
            return buffer;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsImageFile_Enum(string filePath)
        {
            if (String.IsEmpty(filePath)) return false;
            string ext = System.IO.Path.GetExtension(filePath).Replace(".", "");
            ImageFormatType i = Conv.ToEnum<ImageFormatType>(ext, ImageFormatType.None);
            return i != ImageFormatType.None;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsImageFile_String(string filePath)
        {
            if (String.IsEmpty(filePath)) return false;
            string ext = System.IO.Path.GetExtension(filePath).Replace(".", "");
            return IsImageFileExtension(ext);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsImageFileExtension(string ext)
        {
            if (string.IsNullOrWhiteSpace(ext)) return false;

            if (String.AreEqual(ext, "bmp", true)||
                String.AreEqual(ext, "ico", true)||
                String.AreEqual(ext, "icon", true)||
                String.AreEqual(ext, "jpeg", true)||
                String.AreEqual(ext, "jpg", true)||
                String.AreEqual(ext, "png", true)||
                String.AreEqual(ext, "tiff", true)||
                String.AreEqual(ext, "gif", true))
                return true;
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ResourceImageToBase64String(string filePath, string assembly = null)
        {
            try
            {
                BitmapImage bitmapImg = Imaging.LoadBitmapImageFromResource(filePath, assembly);
                if (bitmapImg == null) return null;
                return BitmapImageExtensions.ToBase64String(bitmapImg);
            }
            catch(System.Exception e)
            {
                App.ReportException(e);
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap CreateScreenCaptureBitmap(double left, double top, double width, double height)
        {
            Bitmap bmpScreen = null;
            try
            {
                // A width or height that truncates to zero or below makes the Bitmap constructor
                // throw, and the method then returns null.
                bmpScreen = new Bitmap((int)width, (int)height);
                using (System.Drawing.Graphics graphic = System.Drawing.Graphics.FromImage(bmpScreen))
                {
                    // The screen area starting at (left, top) is drawn at the bitmap's origin, so
                    // the bitmap holds exactly the requested rectangle.
                    graphic.CopyFromScreen((int)left, (int)top, 0, 0, new System.Drawing.Size((int)width, (int)height));
                }
                return bmpScreen;
            }
            catch (System.Exception e)
            {
                App.ReportException(e);
                // On failure the partly built bitmap is disposed here, because no caller ever
                // receives it.
                if (bmpScreen != null) bmpScreen.Dispose();
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap CreateScreenCaptureBitmap(int monitorIndex)
        {
            Rectangle rect;
            if (monitorIndex < 0) rect = System.Windows.Forms.SystemInformation.VirtualScreen;
            else
            {
                if (monitorIndex >= System.Windows.Forms.Screen.AllScreens.Length)
                    rect = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                else
                    rect = System.Windows.Forms.Screen.AllScreens[monitorIndex].Bounds;
            }
            return Imaging.CreateScreenCaptureBitmap(rect.Left, rect.Top, rect.Width, rect.Height);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CreateScreenCapture(int monitorIndex, string filePath)
        {
            if (String.IsEmpty(filePath)) return false;

            Bitmap bmpScreen = null;
            try
            {
                bmpScreen = Imaging.CreateScreenCaptureBitmap(monitorIndex);
                if (bmpScreen == null) return false;

                bmpScreen.Save(filePath, GetImageFormatFromExtension(filePath,ImageFormat.Jpeg));
                
                return true;
            }
            catch (System.Exception e)
            {
                App.ReportException(e);
                return false;
            }
            finally
            {
                // Runs on every path, including the early return and the success return inside
                // try, so the captured bitmap is always released after saving.
                if(bmpScreen != null) bmpScreen.Dispose();
            }

        }

       [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CreateScreenCapture(double left, double top, double width, double height, string filePath)
       {
           if (String.IsEmpty(filePath)) return false;

           Bitmap bmpScreen = null;
            try
            {
                bmpScreen = Imaging.CreateScreenCaptureBitmap(left,top,width,height);
                if (bmpScreen == null) return false;

                bmpScreen.Save(filePath, GetImageFormatFromExtension(filePath, GetImageFormatFromExtension(filePath, ImageFormat.Png)));

                return true;
            }
            catch (System.Exception e)
            {
                App.ReportException(e);
                return false;
            }
            finally
            {
                if (bmpScreen != null) bmpScreen.Dispose();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CreateWindowScreenCapture(System.Windows.Window window, string filePath)
        {
            if (window == null) return false;
            return Imaging.CreateScreenCapture(window.Left, window.Top, window.ActualWidth, window.ActualHeight, filePath);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetScreenCaptureAsString(double left, double top, double width, double height, bool resize, int dest_width, int dest_height)
        {
            try
            {
                Bitmap bmpScreen = Imaging.CreateScreenCaptureBitmap(left, top, width, height);
                if (bmpScreen == null) return null;

                // Both the capture and the stream are disposed when the block ends, including when
                // the return inside it runs.
                using (bmpScreen)
                using (MemoryStream stream = new MemoryStream())
                {
                    if (resize)
                    {
                        using (Bitmap thumb = (Bitmap)bmpScreen.GetThumbnailImage(dest_width, dest_height, null, IntPtr.Zero))
                            thumb.Save(stream, ImageFormat.Png);
                    }
                    else
                    {
                        bmpScreen.Save(stream, ImageFormat.Png);
                    }
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
            catch (System.Exception e)
            {
                App.ReportException(e);
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetScreenCaptureAsString(double left, double top, double width, double height, int scale)
        {
            try
            {
                Bitmap bmpScreen = Imaging.CreateScreenCaptureBitmap(left, top, width, height);
                if (bmpScreen == null) return null;

                using (bmpScreen)
                using (MemoryStream stream = new MemoryStream())
                {
                    if (scale != 100)
                    {
                        // ResizeEx returns null for a scale of 0, and the Save call then throws
                        // into the catch, so the method returns null.
                        using (Bitmap thumb = Imaging.ResizeEx(bmpScreen, scale))
                            thumb.Save(stream, ImageFormat.Png);
                    }
                    else
                    {
                        bmpScreen.Save(stream, ImageFormat.Png);
                    }
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
            catch (System.Exception e)
            {
                App.ReportException(e);
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetWindowScreenCaptureAsString(System.Windows.Window window, bool resize, int dest_width, int dest_height)
        {
            if (window == null) return null;
            return Imaging.GetScreenCaptureAsString(window.Left, window.Top, window.ActualWidth, window.ActualHeight, resize, dest_width, dest_height);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetWindowScreenCaptureAsString(System.Windows.Window window, int scale)
        {
            if (window == null) return null;
            return Imaging.GetScreenCaptureAsString(window.Left, window.Top, window.ActualWidth, window.ActualHeight, scale);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static BitmapImage GetBitmapImage(Bitmap bitmap)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    bitmap.Save(stream, ImageFormat.Png);

                    // Saving leaves the stream at its end, so it is rewound before WPF reads it.
                    stream.Position = 0;
                    BitmapImage result = new BitmapImage();
                    result.BeginInit();
                    result.StreamSource = stream;
                    // OnLoad reads all the data during EndInit, which is why the image stays valid
                    // after the using block disposes the stream.
                    result.CacheOption = BitmapCacheOption.OnLoad;
                    result.EndInit();

                    return result;
                }
            }
            catch (System.Exception e)
            {
                App.ReportException(e);
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static BitmapImage GetBitmapImage(Icon icon)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    icon.Save(stream);
                    stream.Position = 0;
                    BitmapImage result = new BitmapImage();
                    result.BeginInit();
                    result.StreamSource = stream;
                    result.CacheOption = BitmapCacheOption.OnLoad;
                    result.EndInit();

                    return result;
                }
            }
            catch (System.Exception e)
            {
                App.ReportException(e);
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Windows.Media.ImageSource GetImageSource(Icon icon)
        {
            return System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                        icon.Handle,
                        new Int32Rect(0, 0, icon.Width, icon.Height),
                        BitmapSizeOptions.FromEmptyOptions());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static BitmapImage GetBitmapImage(byte[] buffer)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream(buffer))
                {
                    if (stream.CanSeek) stream.Seek(0, SeekOrigin.Begin);

                    // The Bitmap can be disposed here because the BitmapImage it produces has
                    // already copied its data with OnLoad.
                    using (Bitmap bitmap = new Bitmap(stream))
                    {
                        return Imaging.GetBitmapImage(bitmap);
                    }
                }
            }
            catch (System.Exception e)
            {
                App.ReportException(e);
                return null;
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap GetBitmap(byte[] buffer)
        {
            try
            {
                // The stream stays open for the lifetime of the returned Bitmap, as GDI+ requires.
                MemoryStream stream = new MemoryStream(buffer);
                {
                    if (stream.CanSeek) stream.Seek(0, SeekOrigin.Begin);
                    return new Bitmap(stream);
                }
            }
            catch (System.Exception e)
            {
                App.ReportException(e);
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveFrameworkElement(FrameworkElement visual, string fileName, BitmapEncoder encoder)
        {
            try
            {
                RenderTargetBitmap bitmap = new RenderTargetBitmap(
                    (int)visual.ActualWidth, (int)visual.ActualHeight, 96, 96,
                    System.Windows.Media.PixelFormats.Pbgra32);
                bitmap.Render(visual);

                BitmapFrame frame = BitmapFrame.Create(bitmap);
                // The frame is added to the caller's encoder, so each call needs an encoder that
                // has no frames yet.
                encoder.Frames.Add(frame);

                // File.Create replaces any existing file at fileName.
                using (var stream = System.IO.File.Create(fileName))
                {
                    encoder.Save(stream);
                }
            }
            catch(System.Exception e)
            {
                App.ReportException(e);
            }     
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveFrameworkElementToBmp(FrameworkElement visual, string fileName)
        {            
            BmpBitmapEncoder encoder = new BmpBitmapEncoder();
            SaveFrameworkElement(visual, fileName, encoder);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveFrameworkElementToPng(FrameworkElement visual, string fileName)
        {
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            SaveFrameworkElement(visual, fileName, encoder);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveFrameworkElementToJpeg(FrameworkElement visual, string fileName)
        {
            JpegBitmapEncoder encoder = new JpegBitmapEncoder();
            SaveFrameworkElement(visual, fileName, encoder);            
        }

        /// <summary>
        /// Resize the image to the specified width and height.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap Resize(Bitmap image, int newWidth, int newHeight)
        {
            // Only zero sizes are filtered; negative sizes reach the Bitmap constructor.
            if (image == null || newWidth == 0 || newHeight == 0) return null;

            Bitmap newImage = new Bitmap(newWidth, newHeight);
            // Draws the source stretched to the new size with the Graphics default quality
            // settings, unlike ResizeEx.
            Graphics.FromImage(newImage).DrawImage(image, 0, 0, newWidth, newHeight);
            
            return newImage;
        }

        /// <summary>
        /// Resize the image to the specified scale.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap Resize(Bitmap image, int scale)
        {
            // A scale of 0 returns null instead of producing a zero-sized bitmap.
            if (image == null || scale == 0) return null;

            // Integer percentage arithmetic truncates: a 50x50 image at scale 1 gives 0x0, and the
            // inner overload then returns null.
            int newWidth = image.Width * scale / 100;
            int newHeight = image.Height * scale / 100;
            
            return Imaging.Resize(image, newWidth, newHeight);           
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap ResizeEx(System.Drawing.Image image, int newWidth, int newHeight)
        {
            if (image == null || newWidth == 0 || newHeight == 0) return null;
            
            Bitmap newImage = new Bitmap(newWidth, newHeight);
            // Copies the source DPI so the resized bitmap reports the same resolution as the
            // original.
            newImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);
            using (Graphics graphics = Graphics.FromImage(newImage))
            {
                // Together with the two settings below, this chooses the highest-quality
                // compositing, bicubic interpolation and anti-aliasing for the stretch.
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.DrawImage(image, 0, 0, newImage.Width, newImage.Height);
            }
            return newImage;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap ResizeEx(System.Drawing.Image image, int scale)
        {
            if (image == null || scale == 0) return null;

            // Percentage scaling as in Resize, for example 800x600 at scale 25 gives 200x150.
            int newWidth = image.Width * scale / 100;
            int newHeight = image.Height * scale / 100;
           
            return Imaging.ResizeEx(image, newWidth, newHeight);
        }

        /// <summary>
        /// Releases an icon handle that the shell allocated; GetFileSystemIcon calls it after
        /// copying the icon.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Icon GetFileSystemIcon(string filePath, bool largeIcon = false)
        {
            try
            {
                IntPtr imageList = IntPtr.Zero;
                Win32Api.SHFILEINFO shfi = new Win32Api.SHFILEINFO();
                // The ICON flag makes SHGetFileInfo fill shfi.hIcon; adding SMALLICON selects the
                // small size.
                uint flags = (uint)(Win32Api.SHGFI.ICON);
                if (!largeIcon)
                    flags |= (uint)(Win32Api.SHGFI.SMALLICON);

                imageList = Win32Api.SHGetFileInfo(filePath, 0, ref shfi, (uint)System.Runtime.InteropServices.Marshal.SizeOf(shfi), flags);

                // Icon.FromHandle does not take ownership of hIcon, so an owned copy is made and
                // the shell handle is then destroyed.
                Icon icon = (Icon)System.Drawing.Icon.FromHandle(shfi.hIcon).Clone();
                DestroyIcon(shfi.hIcon);
                return icon;
            }
            catch (System.Exception e)
            {
                App.ReportException(e);
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static BitmapImage GetFileSystemIconAsBitmapImage(string filePath, bool largeIcon = false)
        {
            Icon ico = GetFileSystemIcon(filePath, largeIcon);
            if (ico == null) return null;
            return Imaging.GetBitmapImage(ico);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Windows.Media.ImageSource GetFileSystemIconAsImageSource(string filePath, bool largeIcon = false) 
        {
            Icon ico = GetFileSystemIcon(filePath, largeIcon);
            if (ico == null) return null;
            return Imaging.GetImageSource(ico);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsAnimatedGif(string filePath)
        {
            if (String.IsEmpty(filePath)) return false;
            // Missing files return false before GDI+ is asked to open anything.
            if (!IO.FileExists(filePath)) return false;
            try
            {
                // Image.FromFile keeps the file locked until disposal, which the using block does
                // as soon as the frames are counted.
                using (System.Drawing.Image img = System.Drawing.Image.FromFile(filePath))
                {
                // FrameDimensionsList holds GUIDs; the first one is wrapped to ask GetFrameCount
                // how many frames lie along it.
                System.Drawing.Imaging.FrameDimension f = new System.Drawing.Imaging.FrameDimension(img.FrameDimensionsList[0]);
                int frameCount = img.GetFrameCount(f);
                return frameCount > 1;
                }
            }
            catch (System.Exception e)
            {
                App.ReportException(e);
                return false;
            }
        }
    }
    
}

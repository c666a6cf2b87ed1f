/*
 * Holds an image as a base64 string so that it serializes to JSON as plain text. Read-only views
 * decode that string to a BitmapImage or report whether it is empty.
 */
using System.Windows.Media.Imaging;
using Newtonsoft.Json;

namespace LorroTra
{
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public class ImageBase64String
    {
        static ImageBase64String()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(ImageBase64String));
        }

        string _stringvalue;
        public string StringValue
        {
            get
            {
                return _stringvalue;
            }
            set
            {
                _stringvalue = value;
            }
        }

        /// <summary>
        /// Excluded from JSON, so only StringValue is stored. Each read decodes the string again
        /// and returns a new image, or returns null when the IsEmpty check on StringValue holds.
        /// </summary>
        [JsonIgnore]
        public BitmapImage Image
        {
            get
            {
                if (X.String.IsEmpty(this.StringValue))
                {
                    return null;
                }

                return X.Imaging.LoadBitmapImageFromBase64String(StringValue);
            }
        }

        public bool IsEmpty
        {
            get
            {
                return X.String.IsEmpty(this.StringValue);
            }
        }
    }
}

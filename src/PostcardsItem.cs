/*
 * Describes one postcard template: an enabled flag, a title dictionary, an image held as a string,
 * text settings for subject, body and sender, photo settings, and size. Properties shown in a
 * property grid carry order and localized display names, while the others are hidden; the derived
 * title values and image metadata are excluded from JSON. Sub-objects are created on first read,
 * so those getters do not return null. GetBitmapImage decodes the stored image and records its DPI
 * and pixel format on the item as a side effect.
 */
using System;
using Newtonsoft.Json;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using System.ComponentModel;

namespace LorroTra
{
    [LocalizedDisplayName("Attribute.PostcardsItem.DisplayName")]
    public class PostcardsItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        bool _Enabled;

        [PropertyOrder(1)]
        [LocalizedDisplayName("Attribute.PostcardsItem.EnableDisplayName")]
        public bool Enabled
        {
            get { return _Enabled; }
            // Enabled, TitleDictionary, Image and the four sub-object setters raise
            // PropertyChanged with names from the string table; Width, Height and SizeType change
            // silently.
            set { _Enabled = value; OnPropertyChanged(Protection.StringTable.Get(4666)); }
        }

        TextDictionary _TitleDictionary;

        [Browsable(false)]
        public TextDictionary TitleDictionary
        {
            get { if (_TitleDictionary == null) _TitleDictionary = new TextDictionary(); return _TitleDictionary; }
            set { _TitleDictionary = value; OnPropertyChanged(Protection.StringTable.Get(4684)); }
        }

        [JsonIgnore]
        [System.ComponentModel.Browsable(false)]
        public string Title
        {
            get
            {
                // Read-only and JsonIgnore, so it is recomputed on each read and never saved; when
                // X.String.IsEmpty returns true for the dictionary's Value, the text comes from
                // App.ConfigText instead.
                if (LorroTra.X.String.IsEmpty(TitleDictionary.Value))
                {
                    return App.ConfigText(Protection.StringTable.Get(4734));
                }
                else
                {
                    return TitleDictionary.Value;
                }
            }
        }

        string _Image;

        [Browsable(false)]
        public string Image
        {
            get { return _Image; }
            set { _Image = value; OnPropertyChanged(Protection.StringTable.Get(13398)); }
        }

        PostcardTextSettings _SubjectText;

        /// <summary>
        /// 件名
        /// </summary>
        [Browsable(false)]
        public PostcardTextSettings SubjectText
        {
            // A null assigned through the setter is replaced by a fresh PostcardTextSettings on
            // the next read.
            get { if (_SubjectText == null)  _SubjectText = new PostcardTextSettings(); return _SubjectText; }
            set { _SubjectText = value; OnPropertyChanged(Protection.StringTable.Get(153310)); }
        }

        PostcardTextSettings _BodyText;

        /// <summary>
        /// 本文
        /// </summary>
        [Browsable(false)]
        public PostcardTextSettings BodyText
        {
            get { if (_BodyText == null) _BodyText = new PostcardTextSettings(); return _BodyText; }
            set { _BodyText = value; OnPropertyChanged(Protection.StringTable.Get(153336)); }
        }

        PostcardTextSettings _FromText;

        /// <summary>
        /// 差出人
        /// </summary>
        [Browsable(false)]
        public PostcardTextSettings FromText
        {
            get { if (_FromText == null) _FromText = new PostcardTextSettings(); return _FromText; }
            set { _FromText = value; OnPropertyChanged(Protection.StringTable.Get(153356)); }
        }

        PostcardPhotoSettings _Photo;

        /// <summary>
        /// 写真
        /// </summary>
        [Browsable(false)]
        public PostcardPhotoSettings Photo
        {
            get { if (_Photo == null) _Photo = new PostcardPhotoSettings(); return _Photo; }
            set { _Photo = value; OnPropertyChanged(Protection.StringTable.Get(153376)); }
        }

        double _Width;

        [PropertyOrder(2)]
        [LocalizedDisplayName("Attribute.PostcardsItem.Width")]
        public double Width
        {
            get { return _Width; }
            // Stored as given, with no range check and no change notification, so bound views are
            // not told of updates.
            set { _Width = value; }
        }

        double _Height;

        [PropertyOrder(3)]
        [LocalizedDisplayName("Attribute.PostcardsItem.Height")]
        public double Height
        {
            get { return _Height; }
            set { _Height = value; }
        }
        
        [JsonIgnore]
        [Browsable(false)]
        public bool IsEmptyTitle
        {
            get
            {
                // Uses the same test Title uses to choose its fallback, so true here means Title
                // shows the configured text.
                return LorroTra.X.String.IsEmpty(TitleDictionary.Value);
            }
        }

        PostcardSizeType _SizeType;
        
        /// <summary>
        /// サイズタイプ
        /// </summary>
        public PostcardSizeType SizeType
        {
            // Defaults to Fixed in the constructor.
            get { return _SizeType; }
            set { _SizeType = value; }
        }

        double _ImageDipX;

        /// <summary>
        /// 画像の解像度(x)
        /// </summary>
        [JsonIgnore]
        [Browsable(false)]
        public double ImageDipX
        {
            // Overwritten by GetBitmapImage; being JsonIgnore, it is not saved and reverts to the
            // constructor's 96 after deserialization until the image is decoded again.
            get { return _ImageDipX; }
            set { _ImageDipX = value; }
        }

        double _ImageDipY;

        /// <summary>
        /// 画像の解像度(y)
        /// </summary>
        [JsonIgnore]
        [Browsable(false)]
        public double ImageDipY
        {
            get { return _ImageDipY; }
            set { _ImageDipY = value; }
        }

        PixelFormat _ImageFormat;

        /// <summary>
        /// 画像のフォーマット
        /// </summary>
        [JsonIgnore]
        [Browsable(false)]
        public PixelFormat ImageFormat
        {
            get { return _ImageFormat; }
            set { _ImageFormat = value; }
        }

        public PostcardsItem()
        {
            _Enabled = false;
            _TitleDictionary = null;
            _Image = null;
            _SubjectText = null;
            _BodyText = null;
            _FromText = null;
            _Photo = null;
            _Width = 0;
            _Height = 0;
            // Until GetBitmapImage runs, the image metadata assumes 96 DPI on both axes and the
            // Pbgra32 format.
            SizeType = PostcardSizeType.Fixed;
            this.ImageDipX = 96.0;
            this.ImageDipY = 96.0;
            this.ImageFormat = PixelFormats.Pbgra32;
        }

        /// <summary>
        /// Raises PropertyChanged only when there are subscribers; the name comes from the caller.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// BitmapImage オブジェクトを取得する。
        /// </summary>
        /// <returns>BitmapImage オブジェクト</returns>
        public BitmapImage GetBitmapImage()
        {
            // With no stored image this returns null and leaves the DPI and format values
            // untouched.
            if (LorroTra.X.String.IsEmpty(this.Image)) return null;
            BitmapImage image = LorroTra.X.Imaging.LoadBitmapImageFromBase64String(this.Image);
            // Copies the decoded image's DPI and format onto the item, so reading those properties
            // before this call gives the constructor defaults.
            this.ImageDipX = image.DpiX;
            this.ImageDipY = image.DpiY;
            this.ImageFormat = image.Format;
            return image;
        }
    }
}

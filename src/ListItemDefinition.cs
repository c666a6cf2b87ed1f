/*
 * Bindable list entry holding a caption and a sub-caption, each kept both as a TextDictionary and
 * as a plain display string, plus an AppAction. Assigning a whole TextDictionary copies its Value
 * into the matching display string, whose setter raises PropertyChanged with a name from
 * Protection.StringTable. Adding entries to a dictionary already held does not update the display
 * string, so the two-argument constructor sets both itself. CreateObject wraps that constructor
 * and reports failures instead of throwing.
 */
using System.ComponentModel;

namespace LorroTra
{
    /*
    リストボックスなどに設定する項目の定義
    */
    public class ListItemDefinition : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        TextDictionary _CaptionTexts = null;
        /*
        項目の見出しのリスト
        */
        public TextDictionary CaptionTexts
        {
            get
            {
                // If the setter stored null, a new empty dictionary is created on the next read,
                // so this getter never returns null; ItemCaption keeps the empty string the setter
                // gave it.
                if (_CaptionTexts == null)
                {
                    _CaptionTexts = new TextDictionary();
                }
                return _CaptionTexts;
            }
            set
            {
                _CaptionTexts = value;
                if (_CaptionTexts != null)
                {
                    // Only assigning a whole dictionary refreshes ItemCaption; null clears it to
                    // an empty string, which still raises the change event.
                    ItemCaption = _CaptionTexts.Value;
                }
                else
                {
                    ItemCaption = "";
                }

            }
        }
        string _ItemCaption = "";
        public string ItemCaption
        {
            get
            {
                return _ItemCaption;
            }
            set
            {
                _ItemCaption = value;
                // Every assignment raises PropertyChanged, even when the value is unchanged.
                OnPropertyChanged(new PropertyChangedEventArgs(Protection.StringTable.Get(153390)));
            }
        }

        TextDictionary _SubCaptionTexts = null;
        public TextDictionary SubCaptionTexts
        {
            get
            {
                if (_SubCaptionTexts == null)
                {
                    _SubCaptionTexts = new TextDictionary();
                }
                return _SubCaptionTexts;
            }
            set
            {
                _SubCaptionTexts = value;
                if (_SubCaptionTexts != null)
                {
                    // Same rule as CaptionTexts: whole-dictionary assignment copies Value, and
                    // null clears the sub-caption.
                    ItemSubCaption = _SubCaptionTexts.Value;
                }
                else
                {
                    ItemSubCaption = "";
                }

            }
        }
        string _ItemSubCaption = "";
        public string ItemSubCaption
        {
            get
            {
                return _ItemSubCaption;
            }
            set
            {
                _ItemSubCaption = value;
                OnPropertyChanged(new PropertyChangedEventArgs(Protection.StringTable.Get(153416)));
            }
        }

        AppAction _Action = null;
        public AppAction Action
        {
            get
            {
                // Created on first read, so Action is never null to callers even after a null
                // assignment.
                if (_Action == null)
                {
                    _Action = new AppAction();
                }
                return _Action;
            }
            set
            {
                _Action = value;
            }
        }

        public ListItemDefinition()
            : base()
        {
            // Resets every field, then creates both caption dictionaries, so they exist from
            // construction while Action waits for its first read.
            PropertyChanged = null;
            _CaptionTexts = null;
            _ItemCaption = "";
            _SubCaptionTexts = null;
            _ItemSubCaption = "";
            _Action = null;
            _CaptionTexts = new TextDictionary();
            _SubCaptionTexts = new TextDictionary();
        }

        /*
        引数：
                項目の見出し
                項目の副見出し
        */
        public ListItemDefinition(string caption, string subCaption)
            : this()
        {
            // ItemCaption is set directly because Add on the existing dictionary does not touch
            // it; caption and sub-caption are both stored under Lang.common.
            this.ItemCaption = caption;
            this.CaptionTexts.Add(Lang.common, caption);
            this.ItemSubCaption = subCaption;
            this.SubCaptionTexts.Add(Lang.common, subCaption);
        }

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        public static ListItemDefinition CreateObject(string caption, string subCaption)
        {
            try
            {
                return new ListItemDefinition(caption, subCaption);
            }
            catch(System.Exception ex)
            {
                // Any exception from construction goes to App.ReportException and becomes a null
                // return, so callers must check for null.
                App.ReportException(ex);
                return null;
            }
        }
    }
}

/*
 * Holds one URL filter rule: a pattern text plus flags for how a match should be signalled (beep,
 * message, report, message box). Every setter stores its value and raises PropertyChanged with the
 * property's name, so bound views stay in step. The copy constructor goes through those setters,
 * so it raises one notification per copied property. MatchUrl tests a URL against the pattern,
 * read either as a regular expression or as a wildcard pattern.
 */
using System;
using System.Text.RegularExpressions;
using System.ComponentModel;

namespace LorroTra
{
    public class WebFilterItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private String _text = "";
        private bool _isRegExp = false;
        private bool _playBeep = false;
        private bool _showMessage = false;
        private bool _report = false;
        private bool _showMessageBox = false;

        public String Text
        {
            get { return _text; }
            set
            {
                _text = value;
                // Raised on every assignment, including one that leaves the value unchanged.
                OnPropertyChanged("Text");
            }
        }

        public bool IsRegExp
        {
            get { return _isRegExp; }
            set
            {
                _isRegExp = value;
                OnPropertyChanged("IsRegExp");
            }
        }

        public bool PlayBeep
        {
            get { return _playBeep; }
            set
            {
                _playBeep = value;
                OnPropertyChanged("PlayBeep");
            }
        }

        public bool ShowMessage
        {
            get { return _showMessage; }
            set
            {
                _showMessage = value;
                OnPropertyChanged("ShowMessage");
            }
        }

        public bool Report
        {
            get { return _report; }
            set
            {
                _report = value;
                OnPropertyChanged("Report");
            }
        }

        public bool ShowMessageBox
        {
            get { return _showMessageBox; }
            set
            {
                _showMessageBox = value;
                OnPropertyChanged("ShowMessageBox");
            }
        }

        public WebFilterItem() { }

        /// <summary>
        /// A null source leaves every field at its default, which is the same as using the
        /// parameterless constructor.
        /// </summary>
        public WebFilterItem(WebFilterItem wfItem) 
        {
            if(wfItem != null)
            {
                this.Text = wfItem.Text;
                this.IsRegExp = wfItem.IsRegExp;
                this.PlayBeep = wfItem.PlayBeep;
                this.ShowMessage = wfItem.ShowMessage;
                this.ShowMessageBox = wfItem.ShowMessageBox;
                this.Report = wfItem.Report;
            }
        } 

        public bool MatchUrl(String url)
        {
            // An empty URL or an empty pattern never matches, whatever mode is set.
            if (X.String.IsEmpty(url) || X.String.IsEmpty(Text))
                return false;

            if (IsRegExp)
            {
                // Regex.IsMatch searches anywhere in the URL without anchoring, so the pattern
                // "ads" matches any URL that contains "ads". An invalid pattern makes it throw
                // ArgumentException.
                return Regex.IsMatch(url, Text);
            }
            else
            {
                // Each * becomes .*, so "*banner*" turns into ".*banner.*". Because the match is
                // unanchored, the leading and trailing * add nothing. Other characters keep their
                // regex meaning, so "." still matches any character.
                return Regex.IsMatch(url, Text.Replace("*", ".*"));
            }
        }

        protected void OnPropertyChanged(String propertyName)
        {
            // The null check skips raising the event when nothing is subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

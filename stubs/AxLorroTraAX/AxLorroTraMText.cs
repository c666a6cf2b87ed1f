// Stand-in for AxLorroTraMText, the ActiveX control that scrolls the info bar's texts: a plain
// Windows Forms control that draws nothing. It keeps the texts it is given (by id), so
// TextsCount answers as the real control does and the info bar sizes and hides itself.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxLorroTraAX
{
    public class AxLorroTraMText : Control, ISupportInitialize
    {
        readonly SortedDictionary<int, string> texts = new SortedDictionary<int, string>();

        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public int TextsCount()
        {
            return texts.Count;
        }

        /// <summary>
        /// A text with an id already on the bar replaces it.
        /// </summary>
        public void AddText(string text, bool isHtml, bool isCenter, int id)
        {
            texts[id] = text;
        }

        public void RemoveText(int id)
        {
            texts.Remove(id);
        }

        public void Start()
        {
        }

        public void SetBackgroundColor(sbyte r, sbyte g, sbyte b)
        {
        }

        public void SetFontColor(sbyte r, sbyte g, sbyte b)
        {
        }

        public void SetFontName(string name)
        {
        }

        public void SetFontSize(int size)
        {
        }

        public void SetInterval(int interval)
        {
        }

        public void SetLoopSpacing(int loopSpacing)
        {
        }

        public void SetSpacing(int spacing)
        {
        }

        public void SetFontBold(bool bold)
        {
        }

        public void SetFontItalic(bool italic)
        {
        }

        public void SetFontUnderline(bool underline)
        {
        }
    }
}

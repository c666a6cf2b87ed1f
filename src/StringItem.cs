/*
 * A bindable single string whose setter raises PropertyChanged for Value, so WPF bindings refresh
 * on each assignment.
 */
using System;
using System.ComponentModel;

namespace LorroTra
{
    /// <summary>
    /// 表示一个单行的字符串元素
    /// </summary>
    public class StringItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_value = null;
        public string Value
        {
            get { return m_value; }
            set
            {
                // Raises the event even when the new value equals the old one.
                m_value = value;
                FirePropertyChange("Value");
            }
        }

        /// <summary>
        /// The default empty name tells listeners that all properties may have changed; Value
        /// passes its own name.
        /// </summary>
        private void FirePropertyChange(String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
}

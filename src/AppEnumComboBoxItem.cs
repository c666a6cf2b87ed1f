/*
 * Wraps one value for AppEnumComboBox. For an enum value, ToString looks up the display text in
 * the app's text table under a key built from the enum type name and the value name.
 */
namespace LorroTra
{
    using System;

    public class AppEnumComboBoxItem<T> where T : IComparable
    {
        private T value;

        public T Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        public override string ToString()
        {
            if (typeof(T).IsEnum)
            {
                // Enum.GetName returns null for a value with no named member, and string.Format
                // then leaves that part of the key empty.
                string key = string.Format(Protection.StringTable.Get(20094), typeof(T).Name, Enum.GetName(typeof(T), this.Value));
                return App.AppText(key);
            }
            return base.ToString();
        }
    }
}

namespace LorroTra
{
    using System;

    /// <summary>
    /// Wraps one enum value for an EnumComboBox. ToString looks up the translated configuration
    /// text, so the displayed label follows the configuration language.
    /// </summary>
    public class EnumComboBoxItem<T> where T : IComparable
    {
        public T Value { get; set; }

        public override string ToString()
        {
            if (typeof(T).IsEnum)
            {
                // The lookup key is built from the enum type name and the member name.
                string key = string.Format(Protection.StringTable.Get(20094), typeof(T).Name, Enum.GetName(typeof(T), this.Value));
                return App.ConfigText(key);
            }
            return base.ToString();
        }
    }
}

using System;

namespace LorroTra
{
    /// <summary>
    /// Marks a class with the licence terms it was written under (type, name, date and public
    /// key). It only carries them: nothing reads it, and it grants or checks nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class LicenseAttribute : Attribute
    {
        public LicenseAttribute(LicenseType type, string name, bool enabled, int day, int month, int year)
        {
            Type = type;
            Name = name;
            Enabled = enabled;
            Date = new DateTime(year, month, day);
        }

        public LicenseType Type { get; private set; }

        public string Name { get; private set; }

        public bool Enabled { get; private set; }

        public DateTime Date { get; private set; }

        public string PublicKey { get; set; }
    }
}

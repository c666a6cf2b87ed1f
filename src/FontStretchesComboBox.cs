/*
 * Combo box listing FontStretches values through the shared EnumComboBox base.
 */
using System.Windows;

namespace LorroTra
{
    public class FontStretchesComboBox : EnumComboBox<FontStretches> { }
}

/*
 * Combo box listing System.Diagnostics ProcessWindowStyle values through EnumComboBox.
 */
using System.Diagnostics;

namespace LorroTra
{
    public class ProcessWindowStyleComboBox : EnumComboBox<ProcessWindowStyle> { }
}

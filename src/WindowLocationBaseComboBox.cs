/*
 * Combo box listing WindowLocationBase values through the shared EnumComboBox base.
 */
using System.Windows;

namespace LorroTra
{
    public class WindowLocationBaseComboBox : EnumComboBox<WindowLocationBase> { }
}

/*
 * Combo box listing WindowLocationType values through the shared EnumComboBox base.
 */
using System.Windows;
using System.Windows.Media.Animation;

namespace LorroTra
{
    public class WindowLocationTypeComboBox : EnumComboBox<WindowLocationType> { }
}

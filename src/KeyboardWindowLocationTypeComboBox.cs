/*
 * Combo box listing KeyboardWindowLocationType values through the shared EnumComboBox base.
 */
using System.Windows;
using System.Windows.Media.Media3D;

namespace LorroTra
{
    public class KeyboardWindowLocationTypeComboBox : EnumComboBox<KeyboardWindowLocationType> { }
}

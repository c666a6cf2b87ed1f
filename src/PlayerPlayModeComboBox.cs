/*
 * Combo box listing PlayerPlayMode values through the shared EnumComboBox base.
 */
using System.Windows.Controls;

namespace LorroTra
{
    public class PlayerPlayModeComboBox : EnumComboBox<PlayerPlayMode> { }
}

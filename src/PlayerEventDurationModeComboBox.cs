/*
 * Combo box listing PlayerEventDurationMode values through the shared EnumComboBox base.
 */
using System.Windows;


namespace LorroTra
{
    public class PlayerEventDurationModeComboBox : EnumComboBox<PlayerEventDurationMode> { }
}

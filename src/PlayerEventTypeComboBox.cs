/*
 * Combo box listing PlayerEventType values through the shared EnumComboBox base.
 */
using System.Windows;

namespace LorroTra
{
    public class PlayerEventTypeComboBox : EnumComboBox<PlayerEventType> { }
}

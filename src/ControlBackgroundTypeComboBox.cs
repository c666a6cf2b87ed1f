/*
 * Combo box listing ControlBackgroundType values through the shared EnumComboBox base.
 */
using System.Windows;
namespace LorroTra
{
    public class ControlBackgroundTypeComboBox : EnumComboBox<ControlBackgroundType> { }
}

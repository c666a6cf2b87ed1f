/*
 * Combo box listing BackgroundType values through the shared EnumComboBox base.
 */
using System.Windows;

namespace LorroTra
{
    public class BackgroundTypeComboBox : EnumComboBox<BackgroundType> { }
}

/*
 * Combo box listing MenuButtonState values through the shared EnumComboBox base.
 */
namespace LorroTra
{
    public class MenuButtonStateComboBox : EnumComboBox<MenuButtonState> { }
}

/*
 * Combo box listing AppActionType values through the shared EnumComboBox base.
 */
namespace LorroTra
{
    public class AppActionTypeComboBox : EnumComboBox<AppActionType> { }
}

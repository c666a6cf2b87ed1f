/*
 * Combo box listing ModuleListActionType values through the shared EnumComboBox base.
 */
namespace LorroTra
{
    public class ModuleListActionTypeComboBox : EnumComboBox<ModuleListActionType>
    {
    }
}

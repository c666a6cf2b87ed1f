/*
 * Combo box listing ModuleType values through the shared EnumComboBox base.
 */
namespace LorroTra
{
    public class ModuleTypeComboBox : EnumComboBox<ModuleType> { }
}

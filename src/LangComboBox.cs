/*
 * Combo box listing Lang values through the shared EnumComboBox base.
 */
namespace LorroTra
{
    public class LangComboBox : EnumComboBox<Lang> { }
}

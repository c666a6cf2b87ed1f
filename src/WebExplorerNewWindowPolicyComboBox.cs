/*
 * Combo box listing WebExplorerNewWindowPolicy values through the shared EnumComboBox base.
 */
using System.Windows;

namespace LorroTra
{
    public class WebExplorerNewWindowPolicyComboBox : EnumComboBox<WebExplorerNewWindowPolicy> { }
}

/*
 * Combo box listing WebSearchProvider values through the shared EnumComboBox base.
 */
using System.Windows.Controls;
using System.Windows;


namespace LorroTra
{
    public class WebSearchProviderComboBox : EnumComboBox<WebSearchProvider> { }
}

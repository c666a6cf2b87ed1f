/*
 * Combo box listing WebBrowserEngine values through the shared EnumComboBox base.
 */
namespace LorroTra
{
    public class WebBrowserEngineComboBox : EnumComboBox<WebBrowserEngine> { }
}

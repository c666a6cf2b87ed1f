using System.Windows;

namespace LorroTra
{
    /// <summary>
    /// WebFilterMethod combobox
    /// </summary>
    public class WebFilterMethodComboBox : EnumComboBox<WebFilterMethod> { }
}

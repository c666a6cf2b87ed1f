/*
 * Combo box listing InfoBarLocation values through the shared EnumComboBox base.
 */
using System.Windows.Media.Animation;
using System.Windows;

namespace LorroTra
{
    public class InfoBarLocationComboBox : EnumComboBox<InfoBarLocation> { }
}

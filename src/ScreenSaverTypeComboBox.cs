/*
 * Combo box listing ScreenSaverType values through the shared EnumComboBox base.
 */
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using Microsoft.Win32;

namespace LorroTra
{
    public class ScreenSaverTypeComboBox : EnumComboBox<ScreenSaverType> { }
}

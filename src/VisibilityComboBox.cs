/*
 * Combo box listing WPF Visibility values through the shared EnumComboBox base.
 */
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    public class VisibilityComboBox : EnumComboBox<Visibility> { }
}

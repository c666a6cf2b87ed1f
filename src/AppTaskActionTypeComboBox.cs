/*
 * Combo box listing AppTaskActionType values through the shared EnumComboBox base.
 */
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{    
    public class AppTaskActionTypeComboBox : EnumComboBox<AppTaskActionType> { }
}

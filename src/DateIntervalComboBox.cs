/*
 * Combo box listing DateInterval values through the shared EnumComboBox base.
 */
using System.Windows.Controls;

namespace LorroTra
{
    public class DateIntervalComboBox : EnumComboBox<DateInterval> { }
}

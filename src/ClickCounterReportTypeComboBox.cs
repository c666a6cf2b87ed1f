/*
 * Combo box listing ClickCounterReportType values through the shared EnumComboBox base.
 */
using System.Windows;

namespace LorroTra
{
    public class ClickCounterReportTypeComboBox : EnumComboBox<ClickCounterReportType>
    {
    }
}

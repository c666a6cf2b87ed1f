/*
 * Two combo boxes, for ChangeLanguageButtonState and WebBrowserReportType values, both through
 * EnumComboBox.
 */
using System.Windows;

namespace LorroTra
{
    public class ChangeLanguageButtonStateComboBox : EnumComboBox<ChangeLanguageButtonState> { }

    public class WebBrowserReportTypeComboBox : EnumComboBox<WebBrowserReportType> { }
}

/*
 * Fixes AppEnumComboBox to WymiarZatrudnienia, giving a non-generic control type for those values.
 */
namespace LorroTra
{
    public class WymiarZatrudnieniaComboBox : AppEnumComboBox<WymiarZatrudnienia>
    {
        public WymiarZatrudnieniaComboBox()
        {
        }
    }
}

/*
 * Closes the generic EnumComboBox over LorroTra.DocInitSize and adds no members of its own.
 */
namespace LorroTra
{
    public class DocInitSizeComboBox : EnumComboBox<LorroTra.DocInitSize>
    {
    }
}

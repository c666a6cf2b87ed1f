/*
 * Combo box listing PostcardSizeType values through the shared EnumComboBox base.
 */
using System.Windows;

namespace LorroTra
{
    public class PostcardSizeTypeComboBox : EnumComboBox<PostcardSizeType> { }
}

/*
 * Combo box listing ModuleAudioPlayerRepeatMode values through the shared EnumComboBox base.
 */
using System.Windows;

namespace LorroTra
{
    public class ModuleAudioPlayerRepeatModeComboBox : EnumComboBox<ModuleAudioPlayerRepeatMode> { }
}

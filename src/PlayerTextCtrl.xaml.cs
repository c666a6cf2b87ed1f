/// <summary>
/// PlayerTextCtrl
/// </summary>

using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;


namespace LorroTra {
    
    
    /// <summary>
    /// PlayerTextCtrl
    /// </summary>
    public partial class PlayerTextCtrl : System.Windows.Controls.UserControl {
        
        /// <summary>
        /// PlayerTextCtrl
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PlayerTextCtrl() {
                InitializeComponent();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Show(string text) {
            this.text.Text = text;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear() {
            text.Text = null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAppeareance(PlayerEvent playerEvent) {
            if(playerEvent != null) {
                playerEvent.Border.Set(border);
                playerEvent.TextBlock.Set(text);
            }
        }
    }
}

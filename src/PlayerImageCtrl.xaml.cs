/*
 * Displays a player image loaded from a file and lets it be cleared. It also styles the
 * surrounding border from a PlayerEvent. ShowImage and SetAppeareance act independently of each
 * other.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using LorroTra.X;

namespace LorroTra
{
   /// <summary>
   /// Interaction logic for PlayerImageCtrl.xaml
   /// </summary>
   public partial class PlayerImageCtrl : UserControl
   {
      #region Constructors
      public PlayerImageCtrl()
      {
         InitializeComponent();
      }
      #endregion

      #region Public functions
      /// <summary>
      /// Loads and shows player image from the given file path
      /// </summary>
      public void ShowImage( string filePath)
      {
         // Existence is checked on the path as given, while loading uses its absolute form; when
         // the check fails, the previous image stays shown.
         if (IO.FileExists(filePath))
         {
            image.Source = Imaging.LoadBitmapImageFromFile(App.GetAbsoluteFilePath(filePath), false);
         }
      }

      public void Clear()
      {
         image.Source = null;
      }

      public void SetAppeareance(PlayerEvent playerEvent)
      {
         if (playerEvent != null)
         {
            playerEvent.Border.Set(border);
            image.Margin = new Thickness(playerEvent.Border.CornerRadius.MaxCorner() / 2.0);
         }
      }
      #endregion
   }
}

/*
 * Renders a bordered panel holding a grid of item controls sized by PlayerSyriuszSettings.
 * UpdatePlayer rebuilds the whole grid on each call. SetAppeareance separately applies PlayerEvent
 * border styling and insets the grid.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using LorroTra.X;

namespace LorroTra
{
   /// <summary>
   /// Interaction logic for PlayerSyriuszCtrl.xaml
   /// </summary>
   public partial class PlayerSyriuszCtrl : UserControl
   {

      #region Constructors
      public PlayerSyriuszCtrl()
      {
         InitializeComponent();
      }
      #endregion

      #region Public functions

      public void SetAppeareance(PlayerEvent playerEvent)
      {
         if (playerEvent != null)
         {
            playerEvent.Border.Set(border);
            // The inset equals half the largest corner radius; for example, a MaxCorner of 12
            // gives a uniform 6-unit grid margin.
            grid.Margin = new Thickness(playerEvent.Border.CornerRadius.MaxCorner() / 2.0);
         }
      }
      /// <summary>
      /// Creates visual items based on settings
      /// </summary>
      public void UpdatePlayer(PlayerSyriuszSettings settings)
      {
         // Clearing happens before the null check, so null settings leave an empty grid while the
         // border keeps its earlier styling.
         grid.Children.Clear();
         grid.RowDefinitions.Clear();
         grid.ColumnDefinitions.Clear();

         if (settings == null) return;

         border.Margin = settings.PanelMargins;
         border.Background = settings.PanelBackground.GetBrush();
         border.BorderBrush = settings.PanelStrokeBrush.GetBrush();
         border.BorderThickness = new Thickness(settings.PanelStrokeWidth);

         // The effect is replaced or removed on every call, so turning the drop shadow off later
         // takes effect.
         if (settings.PanelDropShadow.Enabled)
         {
            DropShadowEffect effect = new DropShadowEffect();
            effect.Set(settings.PanelDropShadow);
            border.Effect = effect;
         }
         else
         {
            border.Effect = null;
         }

         if (settings != null)
         {
            // Star sizing splits space evenly; for example, 3 columns and 2 rows give six cells,
            // each one third wide and half high.
            for (int column = 0; column < settings.Columns; column++)
               grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            for (int row = 0; row < settings.Rows; row++)
               grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

            for (int column = 0; column < settings.Columns; column++)
            {
               for (int row = 0; row < settings.Rows; row++)
               {
                  // Each cell gets its own control configured from the same settings object.
                  PlayerSyriuszItemCtrl itm = new PlayerSyriuszItemCtrl();
                  itm.UpdateControl(settings);
                  Grid.SetColumn(itm, column);
                  Grid.SetRow(itm, row);
                  grid.Children.Add(itm);
               }
            }
         }
      }
      #endregion
   }
}

/*
 * Applies a PlayerSyriuszSettings object to a list-item control. It sets the border's brushes,
 * corners, margin and optional drop shadow. It also sets the grid background, the header space,
 * and the title and subtitle text with their text-block styling.
 */
using System.Windows.Media.Effects;

namespace LorroTra
{
    /// <summary>
    /// Interaction logic for PlayerSyriuszItemCtrl.xaml
    /// </summary>
    public partial class PlayerSyriuszItemCtrl : System.Windows.Controls.UserControl
    {
        public PlayerSyriuszItemCtrl()
        {
            InitializeComponent();
        }

        public void UpdateControl(PlayerSyriuszSettings settings)
        {

            // With null settings the control is left as it is.
            if (settings != null)
            {
                // The stroke brush fills the border. The grid's own background covers its area, so
                // the stroke shows in the padding and header strip around it.
                border.Background = settings.ItemStrokeBrush.GetBrush();
                border.CornerRadius = settings.ItemCornerRadius;
                // When the shadow is disabled, the effect is cleared so a shadow from an earlier
                // call does not stay.
                if (settings.ItemDropShadow.Enabled == true)
                {
                    DropShadowEffect effect = new DropShadowEffect();
                    effect.Set(settings.ItemDropShadow);
                    border.Effect = effect;
                }
                else
                    border.Effect = null;

                border.Margin = settings.ItemMargins;

                grid.Background = settings.ItemBackground.GetBrush();
                // Only the top padding is set. This leaves a strip ItemHeaderHeight tall above the
                // grid, painted with the border's brush.
                border.Padding = new System.Windows.Thickness(0, settings.ItemHeaderHeight, 0, 0);

                // The text comes from the language table, not from the settings.
                tbTitle.Text = LorroTra.Language.Enums.Text(LorroTra.Language.Enums.PlayerSyriusz.Player_Uklad_Rzutnik_tytul);
                settings.TitleTextBlock.Set(tbTitle);

                tbSubTitle.Text = LorroTra.Language.Enums.Text(LorroTra.Language.Enums.PlayerSyriusz.Player_Uklad_Rzutnik_podtytul);
                settings.SubTitleTextBlock.Set(tbSubTitle);
            }
        }
    }
}

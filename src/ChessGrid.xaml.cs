/*
 * Keeps an outer border and two inner borders from the XAML layout in step with two dependency
 * properties. Setting GridBrush or GridBorderThickness runs a static change callback. That
 * callback casts the sender to ChessGrid and calls an instance method that copies the new value
 * onto the named elements. Those elements exist only after InitializeComponent runs in the
 * constructor, and the static constructor's license check runs before any of this.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class ChessGrid : UserControl
    {
        #region Dependency Values Part

        /// <summary>
        /// Defaults to a uniform thickness of 1.0. WPF does not call the change callback for a
        /// default, so big_border keeps its XAML thickness until the property is actually set.
        /// </summary>
        public static readonly DependencyProperty GridBorderThicknessProperty =
            DependencyProperty.Register("GridBorderThickness", typeof(Thickness), typeof(ChessGrid),
                                            new FrameworkPropertyMetadata()
                                            {
                                                DefaultValue = new Thickness(1.0),
                                                PropertyChangedCallback = OnBorderThicknessChanged,
                                                Inherits = false,
                                                AffectsArrange = true
                                            });

        /// <summary>
        /// With a null default, the three elements keep their XAML brushes until a brush is set.
        /// Setting null later clears all three of them.
        /// </summary>
        public static readonly DependencyProperty GridBrushProperty =
            DependencyProperty.Register("GridBrush", typeof(Brush), typeof(ChessGrid),
                                            new FrameworkPropertyMetadata()
                                            {
                                                DefaultValue = null,
                                                PropertyChangedCallback = OnGridBrushChanged,
                                                Inherits = false,
                                                AffectsArrange = true
                                            });

        public Thickness GridBorderThickness
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Thickness)GetValue(GridBorderThicknessProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(GridBorderThicknessProperty, value); }
        }

        public Brush GridBrush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Brush)GetValue(GridBrushProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(GridBrushProperty, value); }
        }

        #endregion

        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ChessGrid()
        {
            // A refused license throws here, which makes the type fail to initialise.
            LicenseManager.Validate(typeof(ChessGrid));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ChessGrid()
        {
            // This must run first, because it assigns big_border and the two small borders that
            // the update methods write to.
            InitializeComponent();
        }

        #endregion

        #region Callbacks

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateBorderThickness()
        {
            big_border.BorderThickness = GridBorderThickness;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateGridBrush()
        {
            // One brush feeds the outer border's stroke and the fill of both inner borders, so all
            // three change colour together.
            big_border.BorderBrush = GridBrush;
            small_border_1.Background = GridBrush;
            small_border_2.Background = GridBrush;
        }

        /// <summary>
        /// The cast holds because the property is registered with ChessGrid as owner, so d is a
        /// ChessGrid or a subclass of it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnBorderThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ChessGrid)d).UpdateBorderThickness();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnGridBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ChessGrid)d).UpdateGridBrush();
        }

        #endregion
    }
}

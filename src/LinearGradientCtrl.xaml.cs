/*
 * Connects a gradient editor (lgEditor) to a color picker, two point inputs for the start and end
 * points, and add and delete buttons. Selection and point events from the editor flow out to these
 * inputs. Edits in the inputs flow back into the editor, and a point edit is written back to its
 * input only after the editor has handled it. Settings passed in or out go through X.Json.Clone in
 * both directions. The point inputs are seeded from the editor's settings once the control has
 * finished initializing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using Xceed.Wpf.Toolkit;
using Xceed.Wpf.Toolkit.Primitives;

namespace LorroTra
{
    /// <summary>
    /// LinearGradientCtrl.xaml 的互動邏輯
    /// </summary>
    public partial class LinearGradientCtrl : UserControl
    {
        //----------------------------------------

        public LinearGradientSettings Settings
        {
            get
            {
                // The getter hands back the result of X.Json.Clone, not lgEditor.Settings itself.
                return X.Json.Clone<LinearGradientSettings>(lgEditor.Settings);
            }

            set
            {
                // The incoming value is likewise passed through X.Json.Clone before the editor
                // gets it.
                lgEditor.Settings = X.Json.Clone<LinearGradientSettings>(value);
            }
        }

        //----------------------------------------

        public void InitializeStrings()
        {
            // Fills the point captions and the button tooltips from configured text; the
            // constructor calls this right after the XAML is loaded.
            this.tbStartPoint.Text = App.ConfigText(StringResources.LinearGradientCtrl_StartPoint);
            this.tbEndPoint.Text = App.ConfigText(StringResources.LinearGradientCtrl_EndPoint);
            this.btnAdd.ToolTip = App.ConfigText(StringResources.LinearGradientCtrl_AddElement);
            this.btnDel.ToolTip = App.ConfigText(StringResources.LinearGradientCtrl_DeleteElement);
        }

        //----------------------------------------

        public LinearGradientCtrl()
        {
            InitializeComponent();
            InitializeStrings();
        }

        //---------------------------------------------------------------------

        private void lgEditor_SelectElementEvent(Ellipse element, Color color)
        {
            // Selecting a gradient element in the editor shows that element's color in the picker.
            lgColor.SelectedColor = color;
        }

        //---------------------------------------------------------------------

        private void lgColor_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            // A color chosen in the picker is applied back to the editor through SetNewColor.
            lgEditor.SetNewColor(e.NewValue.Value);
        }

        //---------------------------------------------------------------------

        private void lgEditor_StartPointChangedEvent(Ellipse element, Point pt)
        {
            // Keeps the start point input in step when the point is moved inside the editor.
            pcStart.Value = pt;
        }

        //---------------------------------------------------------------------

        private void lgEditor_EndPointChangedEvent(Ellipse element, Point pt)
        {
            pcEnd.Value = pt;
        }

        //---------------------------------------------------------------------

        private void pcStart_ValueChanged(object sender, RoutedEventArgs e)
        {
            double x = pcStart.Value.X;
            double y = pcStart.Value.Y;
            // MoveStartPoint takes x and y by ref, so the line below writes whatever values the
            // editor leaves in them back into the input.
            lgEditor.MoveStartPoint(ref x, ref y);
            pcStart.Value = new Point(x, y);
        }

        //---------------------------------------------------------------------

        private void pcEnd_ValueChanged(object sender, RoutedEventArgs e)
        {
            double x = pcEnd.Value.X;
            double y = pcEnd.Value.Y;
            // Same round trip as the start point: the editor may change x and y, and the result
            // replaces the typed value.
            lgEditor.MoveEndPoint(ref x, ref y);
            pcEnd.Value = new Point(x, y);
        }

        //---------------------------------------------------------------------

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            lgEditor.AddElement(null, true);
        }

        //---------------------------------------------------------------------

        private void btnDel_Click(object sender, RoutedEventArgs e)
        {
            lgEditor.DeleteSelectedElement();
        }

        //---------------------------------------------------------------------

        protected override void OnInitialized(EventArgs e)
        {
            // The point inputs are filled only after base initialization, when lgEditor and its
            // settings already exist.
            base.OnInitialized(e);

            pcStart.Value = lgEditor.Settings.StartPoint;
            pcEnd.Value = lgEditor.Settings.EndPoint;
        }
    }
}

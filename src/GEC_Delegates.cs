using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace LorroTra
{
    /// <summary>
    /// Raised by LinearGradientEditorCtrl when the start or end point ellipse is moved; pt is the
    /// new point relative to the control's size (0..1).
    /// </summary>
    public delegate void GEC_ElementChangedLocationDelegate(Ellipse element, Point pt);

    /// <summary>
    /// Raised by LinearGradientEditorCtrl when a gradient stop ellipse is selected, with its colour.
    /// </summary>
    public delegate void GEC_SelectElementDelegate(Ellipse element, Color color);
}

/*
 * Hosts a single KeyboardCtrl in a transparent popup that the user can drag within the bounds
 * returned by App.MainWindow.GetActualBounds. Once the popup is initialized it looks up the named
 * parts PART_Border, PART_Popup and PART_Grid. The border gets the mouse handlers, the grid holds
 * the keyboard, and the popup border's Effect is cached so it can be dropped while dragging and
 * put back afterwards. A press captures the mouse and switches to the keyboard settings'
 * DynamicValue opacity, each move shifts the offsets by the cursor delta, and a release returns to
 * StaticValue. Presses and drag steps also call Reset on the keyboard's AutoHideTimer.
 */
using System;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using LorroTra.X;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class KeyboardPopup : Popup
    {
        #region Variables
        #region Manage mousemove event
        /// <summary>
        /// Set only while a drag started by popupBorder_MouseDown is in progress;
        /// popupBorder_MouseMove ignores movement while it is false.
        /// </summary>
        private bool isMouseDown = false;        
        /// <summary>
        /// Cursor position at the last drag step, not at the original press: MouseMove overwrites
        /// it after every move, so the offsets advance by incremental deltas.
        /// </summary>
        private Point posMouseDown;
        #endregion

        #region Initialized template elements
        private Border popupBorderCtrl;
        private Grid popupGridCtrl;
        private Border popupBorder;
        /// <summary>
        /// Effect found on PART_Popup at initialization; it is removed during a drag and reassigned
        /// on release, so replacing it through BorderEffect changes what gets put back.
        /// </summary>
        private Effect borderEffect;        
        #endregion
        #endregion

        #region Accessors
        /// <summary>
        /// PART_Border, the drag handle that receives mouse capture; its ActualWidth and
        /// ActualHeight set the drag limits. It stays null if no element with that name is found.
        /// </summary>
        public Border Border
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return popupBorderCtrl;
            }
        }
        /// <summary>
        /// Grid whose first child, if it is a KeyboardCtrl, supplies the settings for moving and
        /// opacity; the setter can replace the grid found at initialization.
        /// </summary>
        public Grid KeyboardGrid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return popupGridCtrl;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                popupGridCtrl = value;
            }
        }
        public Border PopupBorder
        {            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return popupBorder;
            }
        }
        public Effect BorderEffect
        {            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return borderEffect;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                borderEffect = value;
            }
        }
        #endregion

        #region Constructor
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KeyboardPopup()
        {
            isMouseDown = false;
            popupBorderCtrl = null;
            popupGridCtrl = null;
            popupBorder = null;
            borderEffect = null;

            // Lets the popup window be transparent, so the opacity values applied by SetOpacity
            // show what lies beneath it.
            this.AllowsTransparency = true;
            // Part lookup is deferred to Initialized, which is raised after the popup's content
            // has been set.
            this.Initialized += new EventHandler(keyboardPopup_Initialized);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static KeyboardPopup()
        {
            // LicenseManager.Validate throws LicenseException when no license is granted; thrown
            // from a static constructor, it surfaces as TypeInitializationException on the first
            // use of the type.
            LicenseManager.Validate(typeof(KeyboardPopup));
        }
        #endregion

        #region Event handlers
        [MethodImpl(MethodImplOptions.NoInlining)]
        void keyboardPopup_Initialized(object sender, EventArgs e)
        {
            // FindName returns null for a missing name; without PART_Border no drag handlers are
            // attached, so the popup cannot be moved.
            popupBorderCtrl = this.FindName("PART_Border") as Border;
            if (popupBorderCtrl != null) 
            { 
                popupBorderCtrl.MouseDown += new MouseButtonEventHandler(popupBorder_MouseDown);
                popupBorderCtrl.MouseUp += new MouseButtonEventHandler(popupBorder_MouseUp);
                popupBorderCtrl.MouseMove += new MouseEventHandler(popupBorder_MouseMove); 
            }            

            popupBorder = this.FindName("PART_Popup") as Border;
            if (popupBorder != null) borderEffect = popupBorder.Effect;

            popupGridCtrl = this.FindName("PART_Grid") as Grid;            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void popupBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Reset runs before the checks below, so even a press that does not start a drag
            // resets the keyboard's AutoHideTimer.
            ResetTimer();    
            if (KeyboardGrid == null) return;
            if (KeyboardGrid.Children.Count == 0) return;            
            KeyboardCtrl keyboard = KeyboardGrid.Children[0] as KeyboardCtrl;
            if (keyboard == null) return;            
            // A drag starts only when the popup holds a KeyboardCtrl whose
            // WindowParams.MoveEnabled is set.
            if (!keyboard.Settings.WindowParams.MoveEnabled) return;

            isMouseDown = true;
            posMouseDown = LorroTra.X.Mouse.MousePosition;

            if (Border != null)
            {
                // Capture keeps MouseMove and MouseUp arriving at the border even when a fast drag
                // leaves it, so the drag is not lost.
                Border.CaptureMouse();
                if (PopupBorder != null) PopupBorder.Effect = null;
            }

            // Despite its name, StaticOpacity applies DynamicValue, the opacity used while
            // dragging.
            StaticOpacity();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void popupBorder_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Runs on every release, including releases where MouseDown started no drag; in that
            // case reassigning BorderEffect leaves the effect as it was.
            isMouseDown = false;            
            if (Border != null) Border.ReleaseMouseCapture();
            if (PopupBorder != null) PopupBorder.Effect = BorderEffect;            
            
            // Applies StaticValue immediately; no animation is started.
            AnimateOpacity();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        void popupBorder_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                // Margin kept between the popup and each edge of the allowed area.
                const int borderBoundThickness = 3;

                Point currentMousePos = LorroTra.X.Mouse.MousePosition;
                Rect workingArea = App.MainWindow.GetActualBounds();                

                // The offset moves by the cursor delta since the last step. Example:
                // HorizontalOffset 100, previous X 500, current X 530 gives 130.
                double horizontalOffsetValue = HorizontalOffset + (currentMousePos.X - posMouseDown.X);                
                double verticalOffsetValue = VerticalOffset + (currentMousePos.Y - posMouseDown.Y);

                if (horizontalOffsetValue < workingArea.Left + borderBoundThickness) horizontalOffsetValue = workingArea.Left + borderBoundThickness;
                // Clamps so the whole border stays inside. Example: Left 0, Width 1920 and
                // Border.ActualWidth 800 give a range of 3 to 1117, so a proposed 1150 becomes
                // 1117.
                if (horizontalOffsetValue > workingArea.Left + workingArea.Width - borderBoundThickness - Border.ActualWidth) horizontalOffsetValue = workingArea.Left + workingArea.Width - borderBoundThickness - Border.ActualWidth;
                if (verticalOffsetValue < workingArea.Top + borderBoundThickness) verticalOffsetValue = workingArea.Top + borderBoundThickness;
                if (verticalOffsetValue > workingArea.Top + workingArea.Height - borderBoundThickness - Border.ActualHeight) verticalOffsetValue = workingArea.Top + workingArea.Height - borderBoundThickness - Border.ActualHeight;                

                HorizontalOffset = horizontalOffsetValue;
                VerticalOffset = verticalOffsetValue;

                // The reference point advances even when the offset was clamped, so cursor travel
                // past an edge is discarded rather than made up on the way back.
                posMouseDown = currentMousePos;
                ResetTimer();
            }
        }
        #endregion

        #region Keyboard methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddKeyboardCtrl(KeyboardCtrl keyboard)
        {
            if (KeyboardGrid == null) return;
            // Only one keyboard is held: if the grid already has a child, the new keyboard is
            // ignored without error, and ReleaseKeyboardCtrl must run first to replace it.
            if (KeyboardGrid.Children.Count != 0) return;
            KeyboardGrid.Children.Add(keyboard);
            // Applies the new keyboard's StaticValue when its opacity setting is enabled.
            AnimateOpacity();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReleaseKeyboardCtrl()
        {
            // Empties the grid so that AddKeyboardCtrl accepts the next keyboard.
            if (KeyboardGrid != null) KeyboardGrid.Children.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void SetOpacity(double value)
        {
            // The same value goes to the border, the popup and its Child; AnimateOpacity and
            // StaticOpacity compare only Border.Opacity when deciding whether to call this.
            Border.Opacity = value;
            this.Opacity = value;
            Child.Opacity = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void AnimateOpacity()
        {
            if (KeyboardGrid == null) return;
            if (KeyboardGrid.Children.Count == 0) return;            
            KeyboardCtrl keyboard = KeyboardGrid.Children[0] as KeyboardCtrl;
            if (keyboard == null) return;

            // With opacity disabled nothing changes, so whatever value was applied last stays.
            if (keyboard.Settings.WindowParams.Opacity.Enabled)
            {
                if (Border.Opacity != keyboard.Settings.WindowParams.Opacity.StaticValue)                
                    SetOpacity(keyboard.Settings.WindowParams.Opacity.StaticValue);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void StaticOpacity()
        {
            if (KeyboardGrid == null) return;
            if (KeyboardGrid.Children.Count == 0) return;            
            KeyboardCtrl keyboard = KeyboardGrid.Children[0] as KeyboardCtrl;
            if (keyboard == null) return;

            if (keyboard.Settings.WindowParams.Opacity.Enabled)
            {
                if (Border.Opacity != keyboard.Settings.WindowParams.Opacity.DynamicValue)
                    SetOpacity(keyboard.Settings.WindowParams.Opacity.DynamicValue);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ResetTimer()
        {
            // Does nothing unless the grid's first child is a KeyboardCtrl.
            if (KeyboardGrid.Children.Count == 0 || !(KeyboardGrid.Children[0] is KeyboardCtrl)) return;
            (KeyboardGrid.Children[0] as KeyboardCtrl).AutoHideTimer.Reset();
        }
        #endregion

    }
}

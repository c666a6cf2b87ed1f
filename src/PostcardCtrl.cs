/*
 * Shows a postcard in WPF: a background image on a canvas, with three text elements and one photo
 * element positioned on it, all configured from a PostcardsItem passed to InitControl. Outside
 * design mode the canvas is drawn at the postcard's fixed size or the image's size, then scaled
 * uniformly to fit the control. In design mode, clicking an element puts a resizing adorner on it
 * and raises the bubbling SelectElementInDesigner event. When an adorner acts, the element's
 * current canvas position and size are copied into its settings, and UpdatePostcardPositionAndSize
 * is raised if anything changed. The fields selectedControl, selectedAdorner and adornersCreated
 * hold the single current selection, and the adorner layer they use exists only after Loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Documents;
using System.Windows.Input;

namespace LorroTra
{
    public partial class PostcardCtrl : UserControl
    {
        /// <summary>
        /// Handlers receive the chosen element in SelectPostcardElementInDesignerEventArgs, and
        /// PostcardElement.None whenever a click clears the selection.
        /// </summary>
        public event SelectPostcardElementInDesignerEventHandler SelectElementInDesigner
        {
            add { AddHandler(SelectElementInDesignerEvent, value); }
            remove { RemoveHandler(SelectElementInDesignerEvent, value); }
        }

        /// <summary>
        /// Raised only by adorner_AdornerActionEvent, and only when at least one of Left, Top,
        /// Width or Height differed from the stored settings.
        /// </summary>
        public event RoutedEventHandler UpdatePostcardPositionAndSize
        {
            add { AddHandler(UpdatePostcardPositionAndSizeEvent, value); }
            remove { RemoveHandler(UpdatePostcardPositionAndSizeEvent, value); }
        }

        #region Private fields
        /// <summary>
        /// Assigned in PostcardCtrl_Loaded, so SelectElement and the click handlers, which add and
        /// remove adorners here, rely on the control having loaded first.
        /// </summary>
        private AdornerLayer layer;
        private UIElement selectedControl = null;
        private Point clickPosition;
        /// <summary>
        /// True while an adorner for the current selection is meant to be on the layer; every
        /// selection path checks it and removes the old adorner first, so at most one element is
        /// adorned.
        /// </summary>
        private bool adornersCreated = false;
        private double controlLeft;
        private double controlTop;
        /// <summary>
        /// One adorner per element, built once in the constructor and then added to or removed from
        /// the layer on each selection instead of being recreated.
        /// </summary>
        private SimpleResizingAdorner adornerBodyText = null;
        private SimpleResizingAdorner adornerFromText = null;
        private SimpleResizingAdorner adornerSubjectText = null;
        private SimpleResizingAdorner adornerPhoto = null;
        /// <summary>
        /// Keeps its value after the adorner is removed; adornersCreated, not this field, tells
        /// whether it is currently on the layer.
        /// </summary>
        private SimpleResizingAdorner selectedAdorner = null;

        // size of the background image of the postcard
        private double imageWidth = 0.0;
        /// <summary>
        /// Zero until InitControl finds a bitmap; while either is zero, image-based sizing and
        /// scaling are skipped.
        /// </summary>
        private double imageHeight = 0.0;
        #endregion

        #region Dependency properties, routed events
        /// <summary>
        /// Bubble routing lets any ancestor of this control handle the selection without a direct
        /// reference to it.
        /// </summary>
        public static RoutedEvent SelectElementInDesignerEvent = EventManager.RegisterRoutedEvent("SelectElementInDesigner", RoutingStrategy.Bubble, typeof(SelectPostcardElementInDesignerEventHandler), typeof(PostcardCtrl));
        public static readonly RoutedEvent UpdatePostcardPositionAndSizeEvent = EventManager.RegisterRoutedEvent("UpdatePostcardPositionAndSize", System.Windows.RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PostcardCtrl));

        /// <summary>
        /// Read by InitControl, UpdateControl, UpdateControlSize, the Loaded handler and the canvas
        /// click handler, so set it before InitControl for the design-time text clearing to take
        /// effect.
        /// </summary>
        public static readonly DependencyProperty DesignModeProperty = DependencyProperty.Register("DesignMode", typeof(bool), typeof(PostcardCtrl), new UIPropertyMetadata(false));
        public bool DesignMode
        {
            get { return (bool)GetValue(DesignModeProperty); }
            set { SetValue(DesignModeProperty, value); }
        }
        #endregion

        #region Properties
        public Canvas MyCanvas
        {
            get { return canvas; }
        }

        public Grid MyGrid
        {
            get { return grid; }
        }

        /// <summary>
        /// All three switches must be on; the Loaded handler uses this to show or collapse the
        /// photo outside design mode.
        /// </summary>
        private bool CameraEnabled
        {
            get { return App.CameraEnabled && App.Settings.Mail.CameraEnabled && CameraEnabledInModuleDefinition; }
        }


        private bool _cameraEnabledInModuleDefinition = true;

        /// <summary>
        /// Only read in the Loaded handler, so a change after loading has no effect on photo
        /// visibility.
        /// </summary>
        public bool CameraEnabledInModuleDefinition
        {
            get { return _cameraEnabledInModuleDefinition; }
            set { _cameraEnabledInModuleDefinition = value; }
        }


        private PostcardsItem postcard = null;
        public PostcardsItem Postcard
        {
            get { return postcard; }
            set { postcard = value; }
        }

        #endregion

        #region Methods, events etc

        /// <summary>
        /// The adorners wrap the named child controls, so they are built after InitializeComponent;
        /// all four share one handler that works on selectedControl rather than on the sender.
        /// </summary>
        public PostcardCtrl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(PostcardCtrl_Loaded);
            adornerBodyText = new SimpleResizingAdorner(txtBody, true);
            adornerBodyText.AdornerActionEvent += new RoutedEventHandler(adorner_AdornerActionEvent);
            adornerPhoto = new SimpleResizingAdorner(photo, true);
            adornerPhoto.AdornerActionEvent += new RoutedEventHandler(adorner_AdornerActionEvent);
            adornerFromText = new SimpleResizingAdorner(txtFrom, true);
            adornerFromText.AdornerActionEvent += new RoutedEventHandler(adorner_AdornerActionEvent);
            adornerSubjectText = new SimpleResizingAdorner(txtSubject, true);
            adornerSubjectText.AdornerActionEvent += new RoutedEventHandler(adorner_AdornerActionEvent);
        }

        
        /// <summary>
        /// Initializes the control size, background, and sets the text content to subject, body, etc.
        /// When not in design mode, the control is scaled according to the available size.
        /// </summary>
        /// <param name="postcard"></param>
        public void InitControl(PostcardsItem postcard)
        {
            // Stored even when null; a null postcard leaves the canvas, texts and size as they
            // were.
            this.postcard = postcard;

            if (postcard != null)
            {
                // Without a bitmap, the canvas background and the stored image size keep their
                // earlier values.
                BitmapImage postcardBitmap = postcard.GetBitmapImage();
                if (postcardBitmap != null)
                {
                    canvas.Background = new ImageBrush(postcardBitmap);

                    imageWidth = postcardBitmap.Width;
                    imageHeight = postcardBitmap.Height;
                }

                //Text:

                txtBody.Settings = postcard.BodyText;
                txtSubject.Settings = postcard.SubjectText;
                txtFrom.Settings = postcard.FromText;

                //Photo:
                photo.Settings = postcard.Photo;

                //In DesignMode set text to empty string:
                if (DesignMode)
                {
                    // In design mode the elements are laid out with empty text; at runtime
                    // UpdateTexts supplies the content.
                    txtBody.Text = "";
                    txtSubject.Text = "";
                    txtFrom.Text = "";
                }

                // Runs after settings and text are assigned so each control applies them, passing
                // the current mode.
                txtBody.UpdateControl(DesignMode);
                txtFrom.UpdateControl(DesignMode);
                txtSubject.UpdateControl(DesignMode);
                photo.UpdateControl(DesignMode);

                // Last, because SetControlSize depends on imageWidth and imageHeight set above.
                SetControlSize();
            }
        }

        private void RaiseSelectElementInDesignerEvent(PostcardElement element)
        {
            SelectPostcardElementInDesignerEventArgs e = new SelectPostcardElementInDesignerEventArgs(element);
            e.RoutedEvent = SelectElementInDesignerEvent;
            this.RaiseEvent(e);
        }

        private void raiseUpdatePostcardPositionAndSizeEvent()
        {
            var routedEventArgs = new RoutedEventArgs(UpdatePostcardPositionAndSizeEvent, this);
            RaiseEvent(routedEventArgs);
        }

        /// <summary>
        /// Reapplies each element's settings with the current mode; does nothing before a postcard
        /// is set.
        /// </summary>
        public void UpdateControl()
        {
            if (postcard == null)
                return;

            txtBody.UpdateControl(DesignMode);
            txtFrom.UpdateControl(DesignMode);
            txtSubject.UpdateControl(DesignMode);
            photo.UpdateControl(DesignMode);
        }

        /// <summary>
        /// Selects an element from code: removes any current adorner, then adds the one for the
        /// given element. None leaves nothing selected, and unlike a click this raises no
        /// SelectElementInDesigner event.
        /// </summary>
        public void SelectElement(PostcardElement element)
        {
            if (adornersCreated)
            {
                adornersCreated = false;

                if (selectedControl != null)
                {
                    if (selectedAdorner != null)
                        layer.Remove(selectedAdorner);
                    selectedControl = null;
                }
            }

            if (element == PostcardElement.BodyText)
            {
                selectedControl = txtBody;
                selectedAdorner = adornerBodyText;
                layer.Add(adornerBodyText);
                adornersCreated = true;
            }

            else if (element == PostcardElement.SubjectText)
            {
                selectedControl = txtSubject;
                selectedAdorner = adornerSubjectText;
                layer.Add(adornerSubjectText);
                adornersCreated = true;
            }

            else if (element == PostcardElement.FromText)
            {
                selectedControl = txtFrom;
                selectedAdorner = adornerFromText;
                layer.Add(adornerFromText);
                adornersCreated = true;
            }

            else if (element == PostcardElement.Photo)
            {
                selectedControl = photo;
                selectedAdorner = adornerPhoto;
                layer.Add(adornerPhoto);
                adornersCreated = true;
            }
        }

        /// <summary>
        /// Moves the element to index 0 of the canvas children, then numbers ZIndex downward from
        /// Count - 1, so index 0 gets the highest value. With four children, the moved element gets
        /// 3 and the others get 2, 1 and 0 in collection order.
        /// </summary>
        public void BrignToFront(PostcardElement element)
        {
            UIElement selectedElement = GetPostcardElementControl(element);
            if (selectedElement == null)
                return;

            UIElementCollection collection = canvas.Children;
            collection.Remove(selectedElement);
            collection.Insert(0, selectedElement);

            int zIndex = collection.Count - 1;
            // Children that are neither photo nor text controls still use up a ZIndex value, but
            // none is stored for them.
            foreach (UIElement child in collection)
            {
                if (child is PostcardPhotoCtrl)
                    (child as PostcardPhotoCtrl).Settings.ZIndex = zIndex;
                else if (child is PostcardTextCtrl)
                    (child as PostcardTextCtrl).Settings.ZIndex = zIndex;

                zIndex--;
            }

            // Reapplies settings with design mode forced on, so the new ZIndex values take effect.
            UpdateControls();
        }

        /// <summary>
        /// Returns null for None or any value not listed, and callers return early on null.
        /// </summary>
        private UIElement GetPostcardElementControl(PostcardElement element)
        {
            switch (element)
            {
                case PostcardElement.BodyText:
                    return txtBody;
                case PostcardElement.FromText:
                    return txtFrom;
                case PostcardElement.SubjectText:
                    return txtSubject;
                case PostcardElement.Photo:
                    return photo;
            }

            return null;
        }

        /// <summary>
        /// Always passes true, unlike UpdateControl, which passes the DesignMode value.
        /// </summary>
        public void UpdateControls()
        {
            txtBody.UpdateControl(true);
            txtFrom.UpdateControl(true);
            txtSubject.UpdateControl(true);
            photo.UpdateControl(true);
        }

        /// <summary>
        /// Only the from, subject and body texts go onto the postcard; the controls are not
        /// refreshed here.
        /// </summary>
        public void UpdateTexts(String fromText, String toText, String subjectText, String bodyText)
        {
            txtBody.Text = bodyText;
            txtFrom.Text = fromText;
            txtSubject.Text = subjectText;
        }

        /// <summary>
        /// Replaces the photo element's image with the given camera frame.
        /// </summary>
        public void UpdateCameraImage(RenderTargetBitmap bitmap)
        {
            if (photo != null)
            {
                photo.Image.Source = bitmap;
            }
        }

        /// <summary>
        /// Scales the postcard to fit the size of the control
        /// </summary>
        public void UpdateControlSize()
        {
            // In design mode the canvas keeps its unscaled size, so positions match the stored
            // settings.
            if (DesignMode)
                return;

            // update control size
            if (postcard != null && postcard.SizeType == PostcardSizeType.Fixed)
            {
                if (postcard.Width > 0 && postcard.Height > 0)
                {
                    // Uses the smaller ratio so the whole postcard fits and keeps its aspect: a
                    // control of 800x600 with a 1600x1000 postcard gives min(0.5, 0.6) = 0.5,
                    // which shows it at 800x500.
                    double scale = Math.Min(this.ActualWidth / postcard.Width, this.ActualHeight / postcard.Height);
                    canvas.LayoutTransform = new ScaleTransform(scale, scale);
                }
            }
            else if (imageHeight > 0 && imageWidth > 0)
            {
                // Reached when the size type is not Fixed or there is no postcard; a Fixed
                // postcard with a zero size scales by neither branch.
                double scale = Math.Min(this.ActualWidth / imageWidth, this.ActualHeight / imageHeight);
                canvas.LayoutTransform = new ScaleTransform(scale, scale);
            }
        }

        /// <summary>
        /// Sets the canvas to its unscaled size, from the fixed postcard size or else the
        /// background image, and then scales it. A Fixed postcard with a non-positive size changes
        /// nothing and does not fall back to the image.
        /// </summary>
        public void SetControlSize()
        {
            if (postcard != null && postcard.SizeType == PostcardSizeType.Fixed)
            {
                if (postcard.Width > 0 && postcard.Height > 0)
                {
                    canvas.Width = postcard.Width;
                    canvas.Height = postcard.Height;

                    UpdateControlSize();
                }
            }
            else if (imageHeight > 0 && imageWidth > 0)
            {
                canvas.Width = imageWidth;
                canvas.Height = imageHeight;

                UpdateControlSize();
            }
        }

        #region Event handlers
        /// <summary>
        /// Mouse handlers are attached and the adorner layer is fetched here because the adorner
        /// layer can only be found once the canvas is in the visual tree.
        /// </summary>
        private void PostcardCtrl_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += new MouseButtonEventHandler(PostcardCtrl_MouseLeftButtonDown);
            // Preview lets the canvas see a click before the child element does; marking it
            // handled also stops the bubbling MouseLeftButtonDown from reaching
            // PostcardCtrl_MouseLeftButtonDown.
            canvas.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(canvas_MouseLeftButtonDown);
            layer = AdornerLayer.GetAdornerLayer(canvas);

            if (!DesignMode)
            {
                // The photo is always shown in design mode so it can be placed, even when the
                // camera is off.
                photo.Visibility = CameraEnabled ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// remove adorners when clicked on background
        /// </summary>
        private void PostcardCtrl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clears the selection and reports None for clicks that reach the control itself, such
            // as those on the canvas background or around the canvas.
            if (adornersCreated)
            {
                adornersCreated = false;

                if (selectedControl != null)
                {
                    if (selectedAdorner != null)
                        layer.Remove(selectedAdorner);
                    selectedControl = null;

                    RaiseSelectElementInDesignerEvent(PostcardElement.None);
                }
            }
        }

        /// <summary>
        /// select postcard element when clicked over the element
        /// </summary>
        private void canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!DesignMode)
                return;

            if (sender is AdornerLayer)
                return;

            // Always clears the previous selection first, so clicking another element raises None
            // and then the newly chosen element.
            if (adornersCreated)
            {
                adornersCreated = false;

                if (selectedControl != null)
                {
                    if (selectedAdorner != null)
                        layer.Remove(selectedAdorner);
                    selectedControl = null;

                    RaiseSelectElementInDesignerEvent(PostcardElement.None);
                }
            }

            // A click on the bare canvas stays unhandled and only deselects.
            if (e.Source == canvas)
                return;

            clickPosition = e.GetPosition(this.canvas);

            // Any source other than the four element controls gives None, and the switch below
            // then adds no adorner.
            selectedControl = e.Source as UIElement;
            PostcardElement element = PostcardElement.None;

            if (selectedControl == txtBody)
                element = PostcardElement.BodyText;
            else if (selectedControl == txtSubject)
                element = PostcardElement.SubjectText;
            else if (selectedControl == txtFrom)
                element = PostcardElement.FromText;
            else if (selectedControl == photo)
                element = PostcardElement.Photo;

            RaiseSelectElementInDesignerEvent(element);

            controlLeft = Canvas.GetLeft(selectedControl);
            controlTop = Canvas.GetTop(selectedControl);

            switch (element)
            {
                case PostcardElement.BodyText:
                    selectedAdorner = adornerBodyText;
                    layer.Add(adornerBodyText);
                    break;

                case PostcardElement.SubjectText:
                    selectedAdorner = adornerSubjectText;
                    layer.Add(adornerSubjectText);
                    break;

                case PostcardElement.FromText:
                    selectedAdorner = adornerFromText;
                    layer.Add(adornerFromText);
                    break;

                case PostcardElement.Photo:
                    selectedAdorner = adornerPhoto;
                    layer.Add(adornerPhoto);
                    break;
            }

            adornersCreated = true;

            // Stops the click from reaching the element and the control-level handler, which would
            // otherwise clear the selection just made.
            e.Handled = true;
        }

        /// <summary>
        /// update adorners' settings and postcard element settings (PostcardTextSettings, PostcardPhotoSettings) and raise event UpdatePostcardPositionAndSizeEvent
        /// </summary>
        private void adorner_AdornerActionEvent(Object sender, RoutedEventArgs e)
        {
            // All four adorners share this handler, so it reads geometry from the current
            // selection and ignores events when nothing is selected.
            if (selectedControl == null)
                return;

            // An unset Canvas.Left or Canvas.Top is NaN, and NaN compares unequal to everything,
            // so it always counts as a change below.
            double left = Canvas.GetLeft(selectedControl);
            double top = Canvas.GetTop(selectedControl);
            double width = (selectedControl as Control).ActualWidth;
            double height = (selectedControl as Control).ActualHeight;

            // Set if any of the four values differs, so one event covers a move, a resize or both.
            bool settingsChanged = false;

            if (selectedControl is PostcardTextCtrl)
            {
                PostcardTextSettings settings = (selectedControl as PostcardTextCtrl).Settings;

                if (settings.Left != left)
                {
                    settingsChanged = true;
                    settings.Left = left;
                }

                if (settings.Top != top)
                {
                    settingsChanged = true;
                    settings.Top = top;
                }

                if (settings.Width != width)
                {
                    settingsChanged = true;
                    settings.Width = width;
                }

                if (settings.Height != height)
                {
                    settingsChanged = true;
                    settings.Height = height;
                }
            }
            else if (selectedControl is PostcardPhotoCtrl)
            {
                // Same four comparisons as for text elements, applied to the photo settings.
                PostcardPhotoSettings settings = (selectedControl as PostcardPhotoCtrl).Settings;

                if (settings.Left != left)
                {
                    settingsChanged = true;
                    settings.Left = left;
                }

                if (settings.Top != top)
                {
                    settingsChanged = true;
                    settings.Top = top;
                }

                if (settings.Width != width)
                {
                    settingsChanged = true;
                    settings.Width = width;
                }

                if (settings.Height != height)
                {
                    settingsChanged = true;
                    settings.Height = height;
                }
            }

            // Listeners are notified only when the stored geometry actually changed.
            if (settingsChanged)
                raiseUpdatePostcardPositionAndSizeEvent();
        }

        private void PostcardCtrl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Rescales the canvas to fit every new control size.
            UpdateControlSize();
        }

        protected override Size MeasureOverride(Size constraint)
        {
            Size result = base.MeasureOverride(constraint);

            // During measure, ActualWidth and ActualHeight still hold the last arranged size; the
            // SizeChanged handler rescales again once the new size is known.
            UpdateControlSize();

            return result;
        }

        #endregion
        #endregion
    }
}

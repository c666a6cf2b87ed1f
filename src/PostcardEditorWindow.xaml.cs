/*
 * Dialog that edits a postcard held in CurrentPostcardsItem. The tree view picks which part is
 * edited: the postcard node shows the size panel, and the element nodes show that element in the
 * property grid and select it in postcard_ctrl. Selecting in the designer moves the tree selection
 * back. The _FlagChangeItem flag is cleared while the code itself changes controls, so the
 * handlers neither write values back nor echo the selection. IsModify tracks unsaved edits, and OK
 * or Cancel decide DialogResult.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Windows.Interop;
using Xceed.Wpf.Toolkit.PropertyGrid;
using CefSharp;
using System.Printing;

namespace LorroTra
{
    /// <summary>
    /// PostcardEditorWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PostcardEditorWindow : BaseWindow
    {
        public PostcardEditorWindow()
        {
            InitializeComponent();
        }

        public PostcardEditorWindow(PostcardsItem postcard)
            : this()
        {
            // Every later edit works on the object stored here, the result of X.Json.Clone, and
            // not on the argument itself.
            CurrentPostcardsItem = X.Json.Clone(postcard);
            propertyGrid.SelectedObject = CurrentPostcardsItem;
        }

        /// <summary>
        /// True while changes come from the user. Cleared around code-driven updates so the change
        /// handlers skip setting IsModify, writing to the postcard and calling back into
        /// postcard_ctrl.
        /// </summary>
        private bool _FlagChangeItem = true;
        private PostcardsItem _CurrentPostcardsItem = null;
        public PostcardsItem CurrentPostcardsItem
        {
            get { return _CurrentPostcardsItem; }
            set { _CurrentPostcardsItem = value; }
        }


        private bool _IsModify = false;
        public bool IsModify
        {
            get { return _IsModify; }
            // Acts only on a real change. Turning it on appends a single "*" to the title; turning
            // it off never removes the star.
            set
            {
                if (_IsModify != value)
                {
                    _IsModify = value;
                    if (_IsModify) Title += "*";
                }
            }
        }


        /// <summary>
        /// Sizes the window to 95% of its owner, loads the postcard into the designer, then fills
        /// the size controls with the flag cleared so any change events raised do not mark the
        /// postcard as modified.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            if (Owner != null)
                this.ScaleAndCenterOverOwner(0.95, 0.95);

            if (CurrentPostcardsItem != null)
            {
                postcard_ctrl.InitControl(CurrentPostcardsItem);
                postcard_ctrl.SetControlSize();

                _FlagChangeItem = false;
                cbPostcardSize.SelectedEnumValue = CurrentPostcardsItem.SizeType;

                numPostcardWidth.Value = CurrentPostcardsItem.Width;
                numPostcardHeight.Value = CurrentPostcardsItem.Height;
                _FlagChangeItem = true;
            }

            //注意：SelectedItemChanged事件的处理中部分代码需要在Window_Loaded内根据_FlagChangeItem设置变量
            //否则，编辑器窗口内无法显示原有的属性修改结果
            tviPostcard.IsSelected = true;
        }



        /// <summary>
        /// Both panels are hidden first and at most one is shown again. With no postcard, or with a
        /// node not matched below, both stay hidden. When the flag is false, the selection came
        /// from the designer, so the designer is not told again.
        /// </summary>
        private void tvItems_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            postcardGrid.Visibility = Visibility.Collapsed;
            propertyGrid.Visibility = Visibility.Collapsed;
            if (CurrentPostcardsItem == null)
            {
                propertyGrid.SelectedObject = null;
                if (_FlagChangeItem)
                {
                    postcard_ctrl.SelectElement(PostcardElement.None);
                }
            }
            else if (tvItems.SelectedItem == tviPostcard)
            {
                propertyGrid.SelectedObject = null;
                if (_FlagChangeItem)
                {
                    postcard_ctrl.SelectElement(PostcardElement.None);
                }
                postcardGrid.Visibility = Visibility.Visible;
            }
            else if (tvItems.SelectedItem == tviBody)
            {
                propertyGrid.SelectedObject = CurrentPostcardsItem.BodyText;
                if (_FlagChangeItem)
                {
                    postcard_ctrl.SelectElement(PostcardElement.BodyText);
                }

                propertyGrid.Visibility = Visibility.Visible;
            }
            else if (tvItems.SelectedItem == tviFrom)
            {
                propertyGrid.SelectedObject = CurrentPostcardsItem.FromText;
                if (_FlagChangeItem)
                {
                    postcard_ctrl.SelectElement(PostcardElement.FromText);
                }

                propertyGrid.Visibility = Visibility.Visible;
            }
            else if (tvItems.SelectedItem == tviSubject)
            {
                propertyGrid.SelectedObject = CurrentPostcardsItem.SubjectText;
                if (_FlagChangeItem)
                {
                    postcard_ctrl.SelectElement(PostcardElement.SubjectText);
                }

                propertyGrid.Visibility = Visibility.Visible;
            }
            else if (tvItems.SelectedItem == tviPhoto)
            {
                propertyGrid.SelectedObject = CurrentPostcardsItem.Photo;
                if (_FlagChangeItem)
                {
                    postcard_ctrl.SelectElement(PostcardElement.Photo);
                }

                propertyGrid.Visibility = Visibility.Visible;
            }
        }


        /// <summary>
        /// Any grid edit marks the postcard modified and redraws the designer. A photo's Width or
        /// Height also changes the control's size, so that case triggers SetControlSize as well.
        /// </summary>
        private void propertyGrid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            IsModify = true;
            postcard_ctrl.UpdateControl();

            // If e.Source is not a PropertyGrid, grid is null and the resulting exception is
            // caught, so only the resize step is skipped.
            try
            {
                var grid = e.Source as PropertyGrid;
                if(grid.SelectedObjectTypeName == "PostcardPhoto")
                {
                    string propName = grid.SelectedProperty as string;
                    if(propName=="Width" || propName == "Height")
                    {
                        postcard_ctrl.SetControlSize();
                    }
                }
            }
            catch { }
        }



        /// <summary>
        /// Unmodified: closes at once. Otherwise Yes sets DialogResult to true, which saves and
        /// closes; No closes without that result; Cancel keeps the editor open.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (IsModify)
            {
                switch (MessageBox.Show(App.ConfigText("Are you sure to Save current Postcard?"), App.Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question))
                {
                    case MessageBoxResult.Yes:
                        this.DialogResult = true;
                        break;
                    case MessageBoxResult.No:
                        this.Close();
                        break;
                    case MessageBoxResult.Cancel:
                        break;
                }
            }
            else
            {
                this.Close();
            }
        }


        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it and returns true to
            // the caller.
            this.DialogResult = true;
        }

        /// <summary>
        /// Mirrors a designer click in the tree. Clearing the flag first stops
        /// tvItems_SelectedItemChanged from sending the same selection back to postcard_ctrl. An
        /// unlisted element leaves the tree selection unchanged.
        /// </summary>
        private void postcard_ctrl_SelectTextInDesigner(object sender, SelectPostcardElementInDesignerEventArgs e)
        {
            _FlagChangeItem = false;

            if (e.Element == PostcardElement.None)
            {
                tviPostcard.IsSelected = true;
            }
            else
            {
                if (e.Element == PostcardElement.BodyText)
                    tviBody.IsSelected = true;
                else if (e.Element == PostcardElement.SubjectText)
                    tviSubject.IsSelected = true;
                else if (e.Element == PostcardElement.FromText)
                    tviFrom.IsSelected = true;
                else if (e.Element == PostcardElement.Photo)
                    tviPhoto.IsSelected = true;
            }

            _FlagChangeItem = true;
        }


        /// <summary>
        /// Key presses show the on-screen keyboard only when it is enabled, but losing focus hides
        /// it in every case.
        /// </summary>
        private void DefaultTextBox_PreviewKeyDown(object sender, RoutedEventArgs e)
        {
            if (App.VirtualKeyboardEnabled == false) return;
            keyboard.Visibility = Visibility.Visible;
        }

        private void DefaultTextBox_PreviewLostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            keyboard.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Refreshes the grid after the postcard is moved or resized in the designer, so the values
        /// it shows match the new position and size.
        /// </summary>
        private void postcard_ctrl_UpdatePostcardPositionAndSize(object sender, RoutedEventArgs e)
        {
            propertyGrid.Update();
        }

        /// <summary>
        /// Acts on the element node selected in the tree; with the postcard node or nothing
        /// selected, nothing happens.
        /// </summary>
        private void menuBrignToFront_Click(object sender, RoutedEventArgs e)
        {
            if (tvItems.SelectedItem == tviBody)
                postcard_ctrl.BrignToFront(PostcardElement.BodyText);
            else if(tvItems.SelectedItem == tviFrom)
                postcard_ctrl.BrignToFront(PostcardElement.FromText);
            else if (tvItems.SelectedItem == tviSubject)
                postcard_ctrl.BrignToFront(PostcardElement.SubjectText);
            else if(tvItems.SelectedItem == tviPhoto)
                postcard_ctrl.BrignToFront(PostcardElement.Photo);
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Closes directly, without the unsaved-changes prompt that btnCancel_Click shows.
            this.Close();
        }

        private void cbPostcardSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The width and height inputs appear only for Fixed size. Hidden, not Collapsed, keeps
            // their layout space. This runs even when the flag is cleared, so the loaded state
            // shows correctly.
            if (cbPostcardSize.SelectedEnumValue == PostcardSizeType.Fixed)
            {
                tbPostcardHeight.Visibility = Visibility.Visible;
                tbPostcardWidth.Visibility = Visibility.Visible;
                numPostcardHeight.Visibility = Visibility.Visible;
                numPostcardWidth.Visibility = Visibility.Visible;
            }
            else
            {
                tbPostcardHeight.Visibility = Visibility.Hidden;
                tbPostcardWidth.Visibility = Visibility.Hidden;
                numPostcardHeight.Visibility = Visibility.Hidden;
                numPostcardWidth.Visibility = Visibility.Hidden;
            }

            // Only user-made selections write SizeType, mark the postcard modified and resize the
            // designer.
            if (_FlagChangeItem)
            {
                IsModify = true;
                CurrentPostcardsItem.SizeType = cbPostcardSize.SelectedEnumValue;
                postcard_ctrl.SetControlSize();
            }
        }

        private void BaseWindow_SourceInitialized(object sender, EventArgs e)
        {
            // Reads the current window style, clears the WS_SYSMENU bit and writes it back. This
            // needs the native handle, which exists once SourceInitialized fires, and it removes
            // the title-bar system menu.
            WindowInteropHelper helper = new WindowInteropHelper(this);
            int value = Win32Api.GetWindowLong(helper.Handle, Win32Api.GWL_STYLE);
            Win32Api.SetWindowLong(helper.Handle, Win32Api.GWL_STYLE, value & ~Win32Api.WS_SYSMENU);
        }

        private void btnShowKeyboard_Click(object sender, RoutedEventArgs e)
        {
            // Swaps the two toggle buttons so only the one that reverses the current state is
            // visible.
            if (App.VirtualKeyboardEnabled == false) return;
            this.btnShowKeyboard.Visibility = Visibility.Hidden;
            this.btnHideKeyboard.Visibility = Visibility.Visible;
            keyboard.Visibility = Visibility.Visible;
        }

        private void btnHideKeyboard_Click(object sender, RoutedEventArgs e)
        {
            this.btnShowKeyboard.Visibility = Visibility.Visible;
            this.btnHideKeyboard.Visibility = Visibility.Hidden;
            keyboard.Visibility = Visibility.Hidden;
        }

        private void numPostcardWidth_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Skips changes made during loading and a cleared box with no value. Otherwise it
            // stores the new width and resizes the designer.
            if (_FlagChangeItem == false || numPostcardWidth.Value.HasValue == false) return;
            IsModify = true;
            CurrentPostcardsItem.Width = numPostcardWidth.Value.Value;
            postcard_ctrl.SetControlSize();
        }

        private void numPostcardHeight_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Same rule as the width handler, applied to Height.
            if(_FlagChangeItem == false || numPostcardHeight.Value.HasValue == false) return;
            IsModify = true;
            CurrentPostcardsItem.Height = numPostcardHeight.Value.Value;
            postcard_ctrl.SetControlSize();
        }

        /// <summary>
        /// Replaces tree headers, button captions and labels with App.ConfigText lookups. The title
        /// is rebuilt from the app title, so any "*" already added would be lost.
        /// </summary>
        private void Localize()
        {
            tviFrom.Header = App.ConfigText("From");
            tviBody.Header = App.ConfigText("Body Text");
            tviPhoto.Header = App.ConfigText("Photo");
            tviPostcard.Header = App.ConfigText("Postcard");
            tviSubject.Header = App.ConfigText("Subject Line");

            btnCancel.Content = App.ConfigText("Cancel");
            btnOK.Content = App.ConfigText("Save");
            btnShowKeyboard.Content = App.ConfigText("Keyboard");
            btnHideKeyboard.Content = App.ConfigText("Keyboard");

            tbPostcardSize.Text = App.ConfigText("Postcard Size: ");
            tbPostcardWidth.Text = App.ConfigText("Width: ");
            tbPostcardHeight.Text = App.ConfigText("Height: ");

            this.Title = string.Format(App.ConfigText("Postcard Editor - {0}"), App.Title);
        }

        protected override void OnInitialized(EventArgs e)
        {
            // Runs after the named controls exist, so they can be configured here and the title is
            // localized before IsModify can append to it. With the keyboard disabled, the show
            // button is collapsed and the keyboard control is never initialized.
            base.OnInitialized(e);

            SourceInitialized += new EventHandler(BaseWindow_SourceInitialized);

            btnHideKeyboard.Visibility = Visibility.Hidden;
            btnShowKeyboard.Visibility = App.VirtualKeyboardEnabled == true ? Visibility.Visible : Visibility.Collapsed;
            if (App.VirtualKeyboardEnabled)
            {
                keyboard.Settings = KeyboardSettings.ConfigKeyboardSettings;
                keyboard.InitKeyboardCtrl();
                keyboard.InitKeys();
            }

            Localize();
        }


    }




}

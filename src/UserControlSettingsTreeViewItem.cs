/*
 * Shows one user control as a tree view item whose header holds a three-state checkbox, an icon
 * and a link label. The checkbox controls the control's visibility: checked means Visible,
 * indeterminate means Hidden and unchecked means Collapsed. A click writes that visibility into
 * the control's IControl user settings, calls UpdateSettings and marks the owning
 * ModuleEditorDialog as modified. The link label is underlined only while the element is Visible.
 * Clicking the link asks the dialog to edit this item, but only while the element is Visible.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LorroTra
{
    public class UserControlSettingsTreeViewItem : TreeViewItem
    {
        //---------------------------------------------------------------------

        public FrameworkElement Element
        { 
            get { return element; } 
            // Assigning an element refreshes the link underline straight away.
            set {
                element = value;
                UpdateLinkCtrl();
            } 
        }

        public CheckBox CheckBox 
        { 
            get { return check_box; } 
        }

        //---------------------------------------------------------------------

        private Image icon;
        private CheckBox check_box;
        private StackPanel panel;
        private LinkLabelCtrl link_label;
        private ModuleEditorDialog dialog;
        private FrameworkElement element;

        //---------------------------------------------------------------------

        public UserControlSettingsTreeViewItem()
        {
            icon = null;
            check_box = null;
            panel = null;
            link_label = null;
            dialog = null;
            element = null;

            icon = new Image();
            icon.Width = 16.0;
            icon.Height = 16.0;
            icon.Stretch = Stretch.Uniform;
            icon.Margin = new Thickness(2, 2, 6, 2);
            icon.VerticalAlignment = VerticalAlignment.Center;
            RenderOptions.SetBitmapScalingMode(icon, BitmapScalingMode.NearestNeighbor);

            check_box = new CheckBox();
            // FindResource throws if SettingsCheckBoxStyle cannot be found, so this constructor
            // needs that style in reach.
            check_box.Style = (Style)FindResource("SettingsCheckBoxStyle");
            check_box.Margin = new Thickness(2, 2, 6, 2);
            check_box.Click += new RoutedEventHandler(check_box_Click);
            check_box.Checked += new RoutedEventHandler(check_box_Toggle);
            check_box.Unchecked += new RoutedEventHandler(check_box_Untoggle);
            // The third state is what lets the user choose Hidden (IsChecked null) rather than
            // only Visible or Collapsed.
            check_box.IsThreeState = true;
            check_box.VerticalAlignment = VerticalAlignment.Center;

            link_label = new LinkLabelCtrl();
            link_label.Margin = new Thickness(6, 2, 2, 2);
            link_label.VerticalAlignment = VerticalAlignment.Center;
            link_label.LinkClicked += new RoutedEventHandler(link_label_LinkClicked);

            panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;
            panel.Children.Add(check_box);
            panel.Children.Add(icon);
            panel.Children.Add(link_label);

            // The horizontal panel of checkbox, icon and label becomes the whole header of the
            // item.
            Header = panel;
        }

        //---------------------------------------------------------------------

        public UserControlSettingsTreeViewItem(FrameworkElement control, ModuleEditorDialog module_editor_dialog)
            : this()
        {
            dialog = module_editor_dialog;

            if (control != null)
            {
                Element = control;

                // Falls back to the control's Name, but an IControl supplies its own display name,
                // icon and tooltip.
                string name = control.Name;
                if (control is IControl)
                {
                    name = (control as IControl).DesignerName;
                    icon.Source = ((control as IControl).DesignerIcon);
                    ToolTip = (control as IControl).DesignerToolTip;
                }

                if(link_label != null) link_label.Text = name;

                // Sets the checkbox from the element's current visibility; setting IsChecked here
                // raises Checked or Unchecked, and each handler refreshes the underline.
                if (control.Visibility == Visibility.Visible)
                    check_box.IsChecked = true;
                else if (control.Visibility == Visibility.Hidden)
                    check_box.IsChecked = null;
                else if (control.Visibility == Visibility.Collapsed)
                    check_box.IsChecked = false;
            }

            // The indeterminate (Hidden) case raises no handled event, and a null control never
            // gets past the check above, so the underline is refreshed here as well.
            UpdateLinkCtrl();
        }
        
        //---------------------------------------------------------------------

        private void check_box_Click(object a, RoutedEventArgs b)
        {
            // By the time Click fires, the toggle button has already moved IsChecked to its new
            // state. For example, a click on an unchecked box makes it true, which gives Visible;
            // the next click makes it null, which gives Hidden.
            Visibility isVisible = Visibility.Collapsed;

            if (!check_box.IsChecked.HasValue)
                isVisible = Visibility.Hidden;
            else
            {
                if (check_box.IsChecked.GetValueOrDefault() == true && check_box.IsChecked.HasValue)
                    isVisible = Visibility.Visible;
                else if (check_box.IsChecked.GetValueOrDefault() == false && check_box.IsChecked.HasValue)
                    isVisible = Visibility.Collapsed;
            }

            // Only IControl elements are changed; for any other element the checkbox state is not
            // applied.
            if (Element != null && Element is IControl)
            {
                (Element as IControl).UserSettings.Visibility = isVisible;
                (Element as IControl).UpdateSettings();
                if (dialog != null) dialog.IsModify = true;
            }

            // The underline follows element.Visibility, so it changes only if UpdateSettings has
            // applied the new visibility to the element.
            UpdateLinkCtrl();
        }

        //---------------------------------------------------------------------

        private void link_label_LinkClicked(object a, RoutedEventArgs b)
        {
            // Editing is offered only for a Visible element, which matches the underline shown.
            if (Element.Visibility != Visibility.Visible) return;
            if(dialog != null) dialog.EditControl(this);
        }

        //---------------------------------------------------------------------

        private void check_box_Untoggle(object a, RoutedEventArgs b)
        {
            UpdateLinkCtrl();
        }

        //---------------------------------------------------------------------

        private void check_box_Toggle(object a, RoutedEventArgs b)
        {
            UpdateLinkCtrl();
        }

        //---------------------------------------------------------------------

        public void UpdateLinkCtrl()
        {
            if (link_label == null) return;
            // With no element there is nothing to edit, so the link is drawn without an underline.
            if (element == null) link_label.IsUnderline = false;
            else link_label.IsUnderline = element.Visibility == Visibility.Visible ? true : false;
        }
    }
}

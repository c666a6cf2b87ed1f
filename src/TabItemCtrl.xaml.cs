/*
 * Provides a tab header with a close button, a progress bar and a loading icon, all taken from its
 * control template. OnApplyTemplate finds these parts and wires them up, and a click on the close
 * button raises the bubbling CloseTab routed event. SetProgress and HideProgress drive the bar.
 * SetBindings ties the icon's visibility to the attached ChromiumWebBrowser's IsLoading.
 * SetBindings only has an effect once the icon part exists and ChromiumWebBrowser is set. If the
 * browser is assigned after the template is applied, SetBindings must be called again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using Microsoft.Win32;
using System.Security.Principal;
using System.IO;

namespace LorroTra
{
    /// <summary>
    /// Parts are looked up by these names. A template that lacks a part leaves the matching field
    /// null, and the methods that use it then do nothing.
    /// </summary>
    [System.Windows.TemplatePart(Name = "PART_CloseButton", Type = typeof(Button))]
    [System.Windows.TemplatePart(Name = "PART_Progress", Type = typeof(ProgressBar))]
    [System.Windows.TemplatePart(Name = "PART_Border", Type = typeof(Border))]
    [System.Windows.TemplatePart(Name = "PART_Icon", Type = typeof(Image))]
    public class TabItemCtrl : TabItem
    {
		/// <summary>
		/// Set in OnApplyTemplate. Stays null until the template is applied.
		/// </summary>
		private Button m_btnClose;
        private ProgressBar progress;
        private Image img = null;
        /// <summary>
        /// The event bubbles, so an ancestor element can handle closing for every tab in one place.
        /// </summary>
        public static readonly RoutedEvent CloseTabEvent = System.Windows.EventManager.RegisterRoutedEvent("CloseTab", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TabItemCtrl));

        public event RoutedEventHandler CloseTab
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { AddHandler(CloseTabEvent, value); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { RemoveHandler(CloseTabEvent, value); }
        }

        /// <summary>
        /// Returns null before the template is applied or when the template has no PART_Progress.
        /// </summary>
        public ProgressBar ProgressBar
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return progress; }
        }

        /////////////////////////////////////////////////////////////////////////////////
 
		public CefSharp.Wpf.ChromiumWebBrowser ChromiumWebBrowser { get; set; }

        /////////////////////////////////////////////////////////////////////////////////

        [MethodImpl(MethodImplOptions.NoInlining)]
        static TabItemCtrl()
        {
            // Makes WPF look up the default style keyed by this type rather than by TabItem.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TabItemCtrl), new FrameworkPropertyMetadata(typeof(TabItemCtrl)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TabItemCtrl()
        {
            m_btnClose = null;
			progress = null;
			ChromiumWebBrowser = null;
			// The `as` cast gives null when the resource is missing or is not a Style.
			this.Style = Application.Current.Resources["TabItemCtrlStyle"] as Style;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseCloseTab()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(CloseTabEvent, this);
            RaiseEvent(newEventArgs);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetProgress(long range, long value)
        {
            // Calls made before the template is applied are ignored.
            if (progress == null) return;
            // The bar shows only for values strictly between 0 and range. For example, range 100
            // and value 40 shows 40 %, while values 0 and 100 collapse the bar. A range of 0 or
            // less always collapses it.
            if (value <= 0 || value >= range)
            {
                progress.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                progress.Minimum = 0;
                progress.Maximum = range;
                progress.Value = value;
                progress.Visibility = System.Windows.Visibility.Visible;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HideProgress()
        {
            if (progress == null)
                return;
            progress.Visibility = System.Windows.Visibility.Collapsed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Destroy()
        {
            // Unhooks the click handler, so that button no longer raises CloseTab.
            if (m_btnClose != null)
                m_btnClose.Click -= new RoutedEventHandler(btnClose_Click);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBindings()
        {
            // Both the browser and the icon part must exist; otherwise the call does nothing.
            if (null != ChromiumWebBrowser)
            {
                if (null != img)
                {
                    try
                    {
                        System.Windows.Data.Binding myBinding = new System.Windows.Data.Binding();
                        myBinding.Source = ChromiumWebBrowser;
                        myBinding.Path = new PropertyPath(CefSharp.Wpf.ChromiumWebBrowser.IsLoadingProperty);
                        // The converter maps true to Visible and false to Collapsed, so the icon
                        // shows only while the page is loading.
                        myBinding.Converter = new BooleanToVisibilityConverter();
                        BindingOperations.SetBinding(img, Image.VisibilityProperty, myBinding);
                    }
                    catch (Exception ex)
                    {
                        // Binding failures are reported rather than thrown, so template
                        // application goes on.
                        App.ReportException(ex);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            m_btnClose = this.GetTemplateChild("PART_CloseButton") as Button;
            if (null != m_btnClose)
                m_btnClose.Click += new RoutedEventHandler(btnClose_Click);

            progress = this.GetTemplateChild("PART_Progress") as ProgressBar;
            if (null != progress)
            {
                // The bar starts collapsed until SetProgress receives an in-range value.
                progress.Visibility = System.Windows.Visibility.Collapsed;
            }

            img = this.GetTemplateChild("PART_Icon") as Image;
            if (null != img)
            {
                // The icon starts hidden but keeps its layout space. The binding set next then
                // takes over its visibility.
                img.Visibility = System.Windows.Visibility.Hidden;
                SetBindings();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            RaiseCloseTab();
        }
    }
}

/*
 * Shows web pages in a Windows Forms WebBrowser placed inside the control's WindowsFormsHost wfh,
 * and takes its border look from a PlayerEvent. The browser is created in the constructor with
 * script errors, scroll bars and context menu turned off, and license validation runs in the
 * static constructor.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace LorroTra
{
    /// <summary>
    /// Интерфейс взаимодействия для PlayerFlashCtrl.xaml
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public partial class PlayerFlashCtrl : UserControl
    {
        System.Windows.Forms.WebBrowser flashCtrl = null;

        static PlayerFlashCtrl()
        {
            LicenseManager.Validate(typeof(PlayerFlashCtrl));
        }

        public PlayerFlashCtrl()
        {
            InitializeComponent();

            flashCtrl = new System.Windows.Forms.WebBrowser();
            flashCtrl.ScriptErrorsSuppressed = true;
            flashCtrl.ScrollBarsEnabled = false;
            flashCtrl.IsWebBrowserContextMenuEnabled = false;
            // The browser only appears once it is set as the host's child.
            wfh.Child = flashCtrl;
        }

        public void ShowWebPage(string filePath)
        {
            // The given path is resolved to an absolute one by App.GetAbsoluteFilePath before
            // navigating.
            flashCtrl.Navigate(App.GetAbsoluteFilePath(filePath));
        }

        public void Clear()
        {
            // Navigating to about:blank empties the view while keeping the same browser instance.
            flashCtrl.Navigate("about:blank");
        }

        public void SetAppeareance(PlayerEvent playerEvent)
        {
            // A null event leaves the current border and margin unchanged.
            if (playerEvent != null)
            {
                playerEvent.Border.Set(this.border);
                this.wfh.Margin = new System.Windows.Thickness(playerEvent.Border.CornerRadius.MaxCorner() / 2.0); //Для красивого скругления границ рамки
            }
        }

    }
}

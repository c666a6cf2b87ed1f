/*
 * Provides the base class for the app's borderless dialogs, which fit themselves inside the main
 * window once they have loaded. When the dialog would be larger than 80% of the main window's
 * current size on an axis, the Loaded handler caps it and centers it on that axis. Subclasses then
 * get the AfterLoaded hook.
 */
using System.Windows;

namespace LorroTra
{
    public class AppDialog : Window, IWindowClosable
    {
        public AppDialog()
        {
            WindowStyle = WindowStyle.None;
            Loaded += AppDialog_Loaded;
        }

        void AppDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // A main window that is missing or not yet laid out (zero size) skips the capping, but
            // AfterLoaded still runs.
            if ((App.MainWindow != null && App.MainWindow.ActualHeight > 0 && App.MainWindow.ActualWidth > 0))
            {
                bool setHeight = false;
                bool setWidth = false;

                // Example: with a main window 1000 high and a dialog 900 high, 900 > 800, so
                // MaxHeight becomes 800 and Top becomes main Top + (1000 - 800) / 2 = main Top +
                // 100.
                if ((this.Height > App.MainWindow.ActualHeight * 0.8))
                {
                    setHeight = true;
                    this.MaxHeight = App.MainWindow.ActualHeight * 0.8;
                    this.Top = App.MainWindow.Top + (App.MainWindow.ActualHeight - this.MaxHeight) / 2;
                }
                if ((this.Width > App.MainWindow.ActualWidth * 0.8))
                {
                    setWidth = true;
                    this.MaxWidth = App.MainWindow.ActualWidth * 0.8;
                    this.Left = App.MainWindow.Left + (App.MainWindow.ActualWidth - this.MaxWidth) / 2;
                }

                // Content sizing stays on only for the axis that was not capped.
                if (setWidth && setHeight) this.SizeToContent = System.Windows.SizeToContent.Manual;
                else if (setWidth) this.SizeToContent = System.Windows.SizeToContent.Height;
                else if (setHeight) this.SizeToContent = System.Windows.SizeToContent.Width;
            }
            AfterLoaded();
        }

        public virtual void AfterLoaded()
        {
        }

        public void KillWindow()
        {
            this.Close();
        }
    }
}

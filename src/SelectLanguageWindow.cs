using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    /// <summary>
    /// Lets the kiosk user pick one of the kiosk's languages (App.SelectAppLanguage); Execute gives
    /// the language picked, or Lang.none when the window is closed without a choice.
    /// </summary>
    public class SelectLanguageWindow : Window
    {
        private Lang selected = Lang.none;

        public SelectLanguageWindow(Lang current)
        {
            Title = App.Title;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            WindowStyle = WindowStyle.ToolWindow;

            StackPanel panel = new StackPanel() { Margin = new Thickness(12) };
            foreach (AppLang appLang in App.Settings.Languages.AppLangList)
            {
                Lang lang = appLang.Lang;
                Button btn = new Button() { Content = appLang.ToString(), MinWidth = 200, Margin = new Thickness(0, 0, 0, 6), IsDefault = lang == current };
                btn.Click += (s, e) => { selected = lang; DialogResult = true; };
                panel.Children.Add(btn);
            }
            Content = panel;
        }

        public static Lang Execute(Window owner, Lang current)
        {
            SelectLanguageWindow wnd = new SelectLanguageWindow(current);
            if (owner != null && owner.IsLoaded) wnd.Owner = owner;
            wnd.ShowDialog();
            return wnd.selected;
        }
    }
}

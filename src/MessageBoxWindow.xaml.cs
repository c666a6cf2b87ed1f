using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace LorroTra
{
    //======================================
    /// <summary>
    /// Interaction logic for MessageBoxWindow.xaml
    /// </summary>
    public partial class MessageBoxWindow : AppDialog
    {
        //---------------------------
        public MessageBoxWindow()
        {
            //
            InitializeComponent();
        }
        //---------------------------
        public MessageBoxWindow(string message, string title, bool stopIcon)
            : this()
        {
            //
            tbMessage.Text = message;
            tbTitle.Text = title;
            if (stopIcon)
                image.Source = (BitmapImage)FindResource("StopIcon");
            else
                image.Source = (BitmapImage)FindResource("InfoIcon");
        }
        //---------------------------
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
        //---------------------------
        private void AppDialog_Loaded(object sender, RoutedEventArgs e)
        {
        }
        //---------------------------------
        public static void Show(string message, string title, bool stopIcon, Window owner)
        {
            MessageBoxWindow wnd = new MessageBoxWindow(message, title, stopIcon);
            wnd.Owner = owner;
            wnd.ShowDialog();
        }
        //---------------------------
        private void button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
        //------------------------------------
    }
    //======================================
}

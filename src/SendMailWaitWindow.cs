/*
 * Shows a modal wait dialog while one HTML email is sent on a background thread, then reports the
 * outcome in the same window. The static SendHtmlMail creates the dialog with the mail fields and
 * owner, and blocks until it closes. On first render the wait indicator appears and the worker
 * starts. The worker stores X.Mail.SendHtmlMail's result, and completion hands it to
 * ShowSendMailResult, which swaps the indicator for a success or failure message.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using WpfAnimatedGif;
using System.ComponentModel;

namespace LorroTra
{
    /// <summary>
    /// 이메일 전송 대기 중 창
    /// </summary>
    public partial class SendMailWaitWindow : AppDialog
    {
        /// <summary>
        /// The mail fields are set only by the parameterized constructor and read on the worker
        /// thread in Send_DoWork.
        /// </summary>
        private SMTPServer _SMTP = null;
        private string _Address = null;
        private string _FromName = null;
        private string _FromAddress = null;
        private string _Subject = null;
        private string _HtmlBody = null;
        /// <summary>
        /// Guards OnContentRendered so the mail is sent once per window even if rendering is
        /// reported again.
        /// </summary>
        private bool _Loaded = false;
        /// <summary>
        /// The parameterless constructor hooks its handlers, and the parameterized constructor runs
        /// it first through this().
        /// </summary>
        private BackgroundWorker _SendMailWorker = new BackgroundWorker();

        /// <summary>
        /// 생성자
        /// </summary>
        public SendMailWaitWindow()
        {
            InitializeComponent();

            _SendMailWorker.DoWork += Send_DoWork;
            _SendMailWorker.RunWorkerCompleted += Send_RunWorkerCompleted;
        }

        /// <summary>
        /// 생성자
        /// </summary>
        public SendMailWaitWindow(SMTPServer smtp, string address, string fromName, string fromAddress, string subject, string htmlBody) : this()
        {
            _SMTP = smtp;
            _Address = address;
            _FromName = fromName;
            _FromAddress = fromAddress;
            _Subject = subject;
            _HtmlBody = htmlBody;
        }

        /// <summary>
        /// 진행 중 컨트롤 숨김
        /// </summary>
        private void ShowSendMailResult(bool success)
        {
            wait.Visibility = Visibility.Collapsed;
            dpMain.Visibility = Visibility.Visible;

            // The text and image depend only on the bool from the worker's result.
            if (success)
            {
                tbMessage.Text = App.AppText("접수되었습니다.");
                image.Source = (BitmapImage)FindResource("send_resource");
            }
            else
            {
                tbMessage.Text = App.AppText("실패하였습니다.");
                image.Source = (BitmapImage)FindResource("error_resource");
            }
        }

        /// <summary>
        /// 윈도우 영역 드래그를 통한 윈도우 이동
        /// </summary>
        private void Border_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// 창 로드 시 제목을 설정한다.
        /// </summary>
        private void AppDialog_Loaded(object sender, RoutedEventArgs e)
        {
            tbTitle.Text = App.AppText("이메일");
        }

        /// <summary>
        /// 닫기 버튼 처리
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the modal window, which lets ShowDialog in SendHtmlMail
            // return.
            DialogResult = true;
        }

        /// <summary>
        /// BackgroundWorker - DoWork
        /// </summary>
        private void Send_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread, so it touches only the stored fields and no controls.
            e.Result = X.Mail.SendHtmlMail(_SMTP, _Address, _FromName, _FromAddress, _Subject, _HtmlBody);
        }

        /// <summary>
        /// BackgroundWorker - RunWorkerCompleted
        /// </summary>
        private void Send_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Unboxes the worker's result to bool and queues ShowSendMailResult on the window's
            // dispatcher, so the controls are updated on the UI thread.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<bool>(ShowSendMailResult), (bool)e.Result);
        }

        /// <summary>
        /// 창이 표시되고 최초 한번 호출되는 이벤트
        /// </summary>
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            if (_Loaded) return;
            // Set before the worker starts, because calling RunWorkerAsync on a busy
            // BackgroundWorker throws.
            _Loaded = true;

            wait.Visibility = Visibility.Visible;
            // App.DoEvents runs after the indicator is shown and before the send starts.
            App.DoEvents();

            // 이메일 전송 백그라운드 실행
            _SendMailWorker.RunWorkerAsync();
        }

        /// <summary>
        /// 이메일 전송
        /// </summary>
        public static void SendHtmlMail(SMTPServer smtp, string address, string fromName, string fromAddress, string subject, string htmlBody, Window owner)
        {
            // ShowDialog blocks the caller until the user closes the result view.
            new SendMailWaitWindow(smtp, address, fromName, fromAddress, subject, htmlBody)
            {
                Owner = owner
            }.ShowDialog();
        }
    }
}

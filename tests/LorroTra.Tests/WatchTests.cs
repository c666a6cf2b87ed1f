using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;

namespace LorroTra.Tests
{
    /// <summary>
    /// Scheduled tasks: the tick of AppTaskManager decides which task is due and hands it to
    /// TaskExecuteEvent (WatchDogManager runs its action). The tick is the manager's own private
    /// handler, called here by reflection because the Windows Forms timer that raises it needs a
    /// display under Mono; its restart at the end of the tick throws there and is let pass.
    /// </summary>
    public class TaskTimingTests
    {
        static readonly DateTime StartOfDay = DateTime.Today;
        static readonly DateTime EndOfDay = DateTime.Today.AddDays(1).AddMilliseconds(-1);

        static AppTask Task(DateTime time, AppTaskActionType action = AppTaskActionType.SendNotifyMail)
        {
            return new AppTask() { Enabled = true, Time = time, Action = action };
        }

        static void Call(AppTaskManager manager, string method)
        {
            try
            {
                typeof(AppTaskManager).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(manager, method == "Timer_Tick" ? new object[] { null, EventArgs.Empty } : null);
            }
            catch (TargetInvocationException e) when (e.InnerException is TypeInitializationException)
            {
                // System.Windows.Forms.Timer.Start without a display (Mono): the tick's work is done.
            }
        }

        /// <summary>The midnight rebuild of the list runs once in hour 0; mark it done.</summary>
        static AppTaskManager Manager()
        {
            AppTaskManager manager = new AppTaskManager();
            typeof(AppTaskManager).GetField("_lastTaskExpired", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, true);
            return manager;
        }

        [Fact]
        public void ATaskWhoseTimeHasComeRunsAndALaterOneWaits()
        {
            AppTaskManager manager = Manager();
            AppTask due = Task(StartOfDay), later = Task(EndOfDay);
            manager.WorkingTasks.Add(due);
            manager.WorkingTasks.Add(later);
            var run = new System.Collections.Generic.List<AppTask>();
            manager.TaskExecuteEvent += (sender, task) => run.Add(task);

            Call(manager, "Timer_Tick");

            Assert.Equal(new[] { due }, run);
            Assert.Equal(new[] { later }, manager.WorkingTasks);
        }

        [Theory]
        [InlineData("today", 0, 0, true)]
        [InlineData("other", 0, 0, false)]
        [InlineData("none", -1, 1, true)]
        [InlineData("none", 1, 0, false)]
        [InlineData("none", 0, -1, false)]
        public void DayOfWeekAndDateLimitsDecideWhetherADueTaskRuns(string days, int startDays, int endDays, bool runs)
        {
            DaysOfWeek today = DateTime.Now.GetDaysOfWeek();
            AppTask task = Task(StartOfDay);
            task.DaysOfWeek = days == "today" ? today | DaysOfWeek.Sunday | DaysOfWeek.Monday
                : days == "other" ? (DaysOfWeek)127 & ~today : DaysOfWeek.None;
            task.StartDateEnabled = startDays != 0;
            task.StartDate = DateTime.Now.AddDays(startDays);
            task.EndDateEnabled = endDays != 0;
            task.EndDate = DateTime.Now.AddDays(endDays);
            AppTaskManager manager = Manager();
            manager.WorkingTasks.Add(task);
            bool ran = false;
            manager.TaskExecuteEvent += (sender, t) => ran = true;

            Call(manager, "Timer_Tick");

            Assert.Equal(runs, ran);
            Assert.Empty(manager.WorkingTasks);
        }

        [Fact]
        public void StartArmsOnlyEnabledTasksWithAnActionStillToComeTodayInTimeOrder()
        {
            AppTaskManager manager = Manager();
            AppTask last = Task(EndOfDay), first = Task(EndOfDay.AddSeconds(-1));
            AppTask disabled = Task(EndOfDay);
            disabled.Enabled = false;
            manager.Tasks.AddRange(new[] { last, Task(StartOfDay), disabled, Task(EndOfDay, AppTaskActionType.None), first });

            Call(manager, "SetupWorkingTasks");

            Assert.Equal(new[] { first, last }, manager.WorkingTasks);
        }
    }

    /// <summary>
    /// The info bar shows an item only on its days, dates and hours (InfoBarItem.IsEnabled,
    /// TimePeriods).
    /// </summary>
    public class InfoBarScheduleTests
    {
        static TimePeriod Period(int fromHour, int toHour)
        {
            return new TimePeriod() { Start = DateTime.Today.AddHours(fromHour), End = DateTime.Today.AddHours(toHour) };
        }

        [Theory]
        [InlineData(8, 17, 8, true)]
        [InlineData(8, 17, 17, true)]
        [InlineData(8, 17, 18, false)]
        [InlineData(22, 6, 23, true)]
        [InlineData(22, 6, 5, true)]
        [InlineData(22, 6, 12, false)]
        public void AnItemShowsOnlyWithinItsHoursAlsoAcrossMidnight(int fromHour, int toHour, int atHour, bool shown)
        {
            InfoBarItem item = new InfoBarItem();
            item.Hours.Add(Period(fromHour, toHour));

            Assert.Equal(shown, item.IsEnabled(new DateTime(2024, 3, 5).AddHours(atHour)));
        }

        [Fact]
        public void AnItemWithoutHoursShowsOnItsDaysAndDatesOnly()
        {
            DateTime tuesday = new DateTime(2024, 3, 5, 12, 0, 0);
            InfoBarItem item = new InfoBarItem() { DaysOfWeek = DaysOfWeek.Tuesday | DaysOfWeek.Friday };
            Assert.True(item.IsEnabled(tuesday));
            Assert.False(item.IsEnabled(tuesday.AddDays(1)));

            item.EndDateEnabled = true;
            item.EndDate = tuesday.AddHours(-1);
            Assert.False(item.IsEnabled(tuesday));
        }
    }

    /// <summary>
    /// Watch dog pictures: a sender (WatchDogImageSender, called by WatchDogImagesManager.Tick)
    /// scales the picture to its Size and hands it on to be sent.
    /// </summary>
    public class WatchDogImageTests
    {
        sealed class Sender : WatchDogImageSender
        {
            public bool Sent;
            protected override void SendImageImpl(System.Drawing.Bitmap bitmap) { Sent = true; }
        }

        [Fact]
        public void AnEnabledSenderWhoseSizeWasNeverSetSendsNothing()
        {
            Sender sender = new Sender() { Enabled = true };

            using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(8, 8))
                sender.SendImage(picture);

            Assert.False(sender.Sent);
        }
    }

    /// <summary>
    /// Mail: a message sent through the SMTP server of the settings (SMTPServer, X.Mail, on
    /// Chilkat's MailMan) reaches Python 3.11's smtpd DebuggingServer started on 127.0.0.1.
    /// </summary>
    public class MailTests
    {
        sealed class LocalSmtpServer : IDisposable
        {
            readonly Process process;
            readonly StringBuilder output = new StringBuilder();
            public readonly int Port = FreePort();

            public LocalSmtpServer()
            {
                ProcessStartInfo info = new ProcessStartInfo("python3", "-u -W ignore -m smtpd -n -c DebuggingServer 127.0.0.1:" + Port)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                process = Process.Start(info);
                process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                Wait(() => { using (TcpClient c = new TcpClient()) { c.Connect(IPAddress.Loopback, Port); return true; } });
            }

            internal static int FreePort()
            {
                TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                return port;
            }

            static void Wait(Func<bool> done)
            {
                for (DateTime until = DateTime.Now.AddSeconds(15); DateTime.Now < until; Thread.Sleep(100))
                {
                    try { if (done()) return; } catch (SocketException) { }
                }
            }

            /// <summary>What the server printed of the messages it took, once one has ended.</summary>
            public string Received()
            {
                Func<string> text = () => { lock (output) return output.ToString(); };
                Wait(() => text().Contains("END MESSAGE"));
                return text();
            }

            public void Dispose()
            {
                if (!process.HasExited) process.Kill();
                process.WaitForExit(5000);
                process.Dispose();
            }
        }

        [Fact]
        public void AnHtmlMailSentThroughTheSettingsSmtpServerArrives()
        {
            using (LocalSmtpServer server = new LocalSmtpServer())
            {
                SMTPServer smtp = new SMTPServer() { Host = "127.0.0.1", Port = server.Port };
                string subject = "Notify " + Guid.NewGuid().ToString("N");

                Assert.True(X.Mail.SendHtmlMail(smtp, "kiosk@example.org", "Kiosk", "sender@example.org", subject, "<p>Kiosk started</p>"));

                string received = server.Received();
                Assert.Contains("Subject: " + subject, received);
                Assert.Contains("kiosk@example.org", received);
                Assert.Contains("sender@example.org", received);
                Assert.Contains("Kiosk started", received);
            }
        }

        [Fact]
        public void AWatchDogImageGoesInlineInTheMail()
        {
            using (LocalSmtpServer server = new LocalSmtpServer())
            {
                SMTPServer smtp = new SMTPServer() { Host = "127.0.0.1", Port = server.Port };

                Assert.True(smtp.SendMailWithImage("admin@example.org", "Kiosk", "sender@example.org", "Capture", "screen", new byte[] { 1, 2, 3 }));

                string received = server.Received();
                Assert.Contains("cid:picture.jpg", received);
                Assert.Contains("Content-Id: <picture.jpg>", received);
                Assert.Contains("AQID", received);
            }
        }

        [Theory]
        [InlineData("kiosk@example.org", true)]
        [InlineData("kiosk@example", false)]
        [InlineData(" ", false)]
        public void OnlyAWellFormedAddressIsTakenForANotifyMail(string address, bool valid)
        {
            Assert.Equal(valid, X.Mail.IsValideEmailUrl(address));
        }
    }
}

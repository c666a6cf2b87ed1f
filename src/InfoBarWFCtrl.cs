/*
 * Hosts an ActiveX scrolling-text control in a Windows Forms user control. Run picks a mode. In
 * App mode it styles the control from the info bar settings and loads every enabled item with
 * non-blank text. Otherwise it loads one demo text with fixed styling. Either path raises
 * TextsCountChangedEvent once and starts the control and a one-second timer. In App mode, each
 * tick re-checks every item's schedule, adds or removes texts by item Id, and raises the event
 * again only when the control's text count changed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LorroTra
{
    public class InfoBarWFCtrl : UserControl
    {
        private IContainer components = null;
        private AxLorroTraAX.AxLorroTraMText axInfoBar;
        private System.Windows.Forms.Timer timerRefresh;
        /// <summary>
        /// Defaults to App and is replaced on every Run.
        /// </summary>
        private InfoBarType infoBarType;

        public event TextsCountChangedDelegate TextsCountChangedEvent;

        public InfoBarWFCtrl()
        {
            infoBarType = InfoBarType.App;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InfoBarWFCtrl));
            this.axInfoBar = new AxLorroTraAX.AxLorroTraMText();
            this.timerRefresh = new System.Windows.Forms.Timer(this.components);
            ((ISupportInitialize)(this.axInfoBar)).BeginInit();
            this.SuspendLayout();
            // 
            // axInfoBar
            // 
            this.axInfoBar.Dock = DockStyle.Fill;
            this.axInfoBar.Location = new System.Drawing.Point(0, 0);
            this.axInfoBar.Name = "axInfoBar";
            this.axInfoBar.OcxState = ((AxHost.State)(resources.GetObject("axInfoBar.OcxState")));
            this.axInfoBar.Size = new System.Drawing.Size(487, 282);
            this.axInfoBar.TabIndex = 0;
            // 
            // timerRefresh
            // 
            this.timerRefresh.Interval = 1000;
            this.timerRefresh.Tick += new EventHandler(this.timerRefresh_Tick);
            // 
            // InfoBarWFCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.axInfoBar);
            this.Name = "InfoBarWFCtrl";
            this.Size = new System.Drawing.Size(487, 282);
            ((ISupportInitialize)(this.axInfoBar)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Asks the ActiveX control each time, so the value reflects texts added or removed since
        /// the last read.
        /// </summary>
        public int TextCount
        {
            get
            {
                return axInfoBar.TextsCount();
            }
        }

        public InfoBarType InfoBarType
        {
            get
            {
                return infoBarType;
            }
            set
            {
                infoBarType = value;
            }
        }

        public void SetBackgroundColor(System.Windows.Media.Color color)
        {
            axInfoBar.SetBackgroundColor((sbyte)color.R, (sbyte)color.G, (sbyte)color.B);
        }

        public void Run(InfoBarType type)
        {
            this.InfoBarType = type;
            if (this.InfoBarType == InfoBarType.App)
            {
                // Either early return leaves the timer off and raises no count event, so nothing
                // is shown or refreshed.
                if (!App.CanShowInfoBar) return;
                if (!App.Settings.InfoBar.Enabled) return;

                axInfoBar.SetBackgroundColor((sbyte)App.Settings.InfoBar.BackgroundColor.R, (sbyte)App.Settings.InfoBar.BackgroundColor.G, (sbyte)App.Settings.InfoBar.BackgroundColor.B);
                axInfoBar.SetFontColor((sbyte)App.Settings.InfoBar.FontColor.R, (sbyte)App.Settings.InfoBar.FontColor.G, (sbyte)App.Settings.InfoBar.FontColor.B);
                axInfoBar.SetFontName(App.Settings.InfoBar.FontName);
                axInfoBar.SetFontSize(App.Settings.InfoBar.FontSize);
                axInfoBar.SetInterval(App.Settings.InfoBar.Interval);
                axInfoBar.SetLoopSpacing(App.Settings.InfoBar.LoopSpacing);
                axInfoBar.SetSpacing(App.Settings.InfoBar.Spacing);
                axInfoBar.Height = App.Settings.InfoBar.Height;
                this.Height = App.Settings.InfoBar.Height;
                axInfoBar.SetInterval(App.Settings.InfoBar.Interval);
                axInfoBar.SetSpacing(App.Settings.InfoBar.Spacing);
                axInfoBar.SetLoopSpacing(App.Settings.InfoBar.LoopSpacing);
                axInfoBar.SetFontBold(App.Settings.InfoBar.FontBold);
                axInfoBar.SetFontItalic(App.Settings.InfoBar.FontItalic);
                axInfoBar.SetFontUnderline(App.Settings.InfoBar.FontUnderline);

                // Ids are set to list positions so the control's texts can be matched back to
                // items. The timer's add and remove calls rely on these same Ids.
                for (int i = 0; i < App.Settings.InfoBar.Items.Count; i++) App.Settings.InfoBar.Items[i].Id = i;

                DateTime now = DateTime.Now;
                foreach (InfoBarItem item in App.Settings.InfoBar.Items)
                {
                    // Items without text are skipped here. The timer's add branch does not test
                    // the text.
                    if (item.IsEnabled(now) && !string.IsNullOrWhiteSpace(item.Text.Value))
                    {
                        axInfoBar.AddText(item.Text.Value, item.IsHtml, item.IsCenter, item.Id);
                    }
                }

                // The event is raised before Start, with the count of texts just added, which may
                // be zero.
                if (TextsCountChangedEvent != null) TextsCountChangedEvent(this, TextCount);
                axInfoBar.Start();
                timerRefresh.Enabled = true;
            }
            else
            {
                axInfoBar.SetBackgroundColor((sbyte)127, (sbyte)0, (sbyte)0);
                axInfoBar.SetFontColor((sbyte)(-127), (sbyte)(-127), (sbyte)(-127));
                axInfoBar.SetFontName("Arial");
                axInfoBar.SetFontSize(12);
                axInfoBar.SetInterval(20);
                axInfoBar.SetLoopSpacing(10);
                axInfoBar.SetSpacing(10);
                axInfoBar.Height = 50;
                axInfoBar.SetFontBold(true);
                axInfoBar.SetFontItalic(false);
                axInfoBar.SetFontUnderline(false);
                this.Height = 50;

                string text = string.Format("{0}", string.Format(App.AppText("#LorroTra.InfoBar.Demo"), App.Title));
                axInfoBar.AddText(text, true, true, 0);

                if (TextsCountChangedEvent != null) TextsCountChangedEvent(this, TextCount);
                axInfoBar.Start();
                timerRefresh.Enabled = true;
            }
        }

        /// <summary>
        /// The timer is off while items are processed, and re-enabling it restarts the 1000 ms
        /// interval. The next tick therefore comes a full second after this one finishes.
        /// </summary>
        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            timerRefresh.Enabled = false;
            // In demo mode the tick does nothing but restart the timer.
            if (this.InfoBarType == InfoBarType.App)
            {
                // Taking the count before the loop lets the event fire only on a net change. For
                // example, one item added and one removed leaves the count equal, and no event is
                // raised.
                int count = TextCount;
                DateTime now = DateTime.Now;
                foreach (InfoBarItem item in App.Settings.InfoBar.Items)
                {
                    if (item.IsEnabled(now))
                    {
                        axInfoBar.AddText(item.Text.Value, item.IsHtml, item.IsCenter, item.Id);
                    }
                    else
                    {
                        axInfoBar.RemoveText(item.Id);
                    }
                }
                if (TextCount != count)
                {
                    if (TextsCountChangedEvent != null) TextsCountChangedEvent(this, TextCount);
                }
            }
            timerRefresh.Enabled = true;
        }
    }
}

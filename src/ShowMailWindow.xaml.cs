/*
 * Shows one mail message in a modal dialog and lets the user switch between an HTML pane and a
 * plain-text pane, scroll, and print. The pane is a WinForms WebBrowser hosted in wfHost. The
 * constructor only stores the bodies. The Loaded handler fills both panes, prefers HTML, and
 * decides which buttons appear. Every assignment to Mode runs UpdateMode to swap pane visibility.
 * Printing may switch the default printer to the module's printer for the duration of the job,
 * then prints through the browser or page by page from TextBody, with printCharIndex carrying the
 * position between pages.
 */
using LorroTra.mshtml;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace LorroTra
{
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public partial class ShowMailWindow : AppDialog
	{
		/// <summary>
		/// The setter always reapplies visibility through UpdateMode, even when the value is
		/// unchanged.
		/// </summary>
		public ShowMailMode Mode
		{
			get { return _Mode; }
			set { _Mode = value; UpdateMode(); }
		}
		public bool IsHtmlDocumentReady = false;

		string TextBody = null;
		string HtmlBody = null;
		string From = null;
		string Subject = null;
		/// <summary>
		/// Created for every window, even one with no HTML body, and disposed in
		/// BaseAppDialog_Closed.
		/// </summary>
		System.Windows.Forms.WebBrowser htmlBrowser = new System.Windows.Forms.WebBrowser();
		
		/// <summary>
		/// Distance added to or subtracted from the HTML element's scroll position per button
		/// press.
		/// </summary>
		int ScrollOffset = 100;
		/// <summary>
		/// Index in TextBody of the next character to print; p_PrintPage advances it and
		/// btnPrint_Click resets it to 0 before each job.
		/// </summary>
		int printCharIndex = 0;
		bool IsTextEnabled = false;
		bool IsHtmlEnabled = false;
		ModuleDefinition _ModuleDefinition = null;
		ShowMailMode _Mode = ShowMailMode.None;

		/// <summary>
		/// Runs once per type before the first instance; LicenseManager.Validate throws if no valid
		/// license is granted, so no window can be built.
		/// </summary>
		static ShowMailWindow()
		{
			LicenseManager.Validate(typeof(ShowMailWindow));
		}

		public ShowMailWindow()
		{
			InitializeComponent();
		}

		public ShowMailWindow(string html_body, string text_body, string from, string subject, ModuleDefinition moduleDefinition)
			:this()
		{
			TextBody = text_body ;
			// A whitespace-only body counts as absent, the same test the Loaded handler uses.
			IsTextEnabled = !string.IsNullOrWhiteSpace(text_body);
			HtmlBody = html_body;
			IsHtmlEnabled = !string.IsNullOrWhiteSpace(html_body);
			From = from;
			Subject = subject;
			_ModuleDefinition = moduleDefinition;

		}

		public static void Execute(Window owner, string html_body, string text_body, string from, string subject, ModuleDefinition moduleDefinition)
		{
			ShowMailWindow window = new ShowMailWindow(html_body,text_body,from,subject,moduleDefinition);
			window.Owner = owner;
			window.SizeToContent = System.Windows.SizeToContent.Manual; //da se upošteva owner window resolucija pri scaliranju in sredinjenju dialoga
			window.ScaleAndCenterOverOwner(0.8, 0.8);
			window.ShowDialog();
		}

		/// <summary>
		/// Each mode hides the other pane and its own switch button, and shows the other switch
		/// button only if that body exists. With Mode None nothing changes.
		/// </summary>
		void UpdateMode()
		{
			if (Mode == ShowMailMode.Html)
			{
				this.txtBox.Visibility = Visibility.Hidden;
				this.wfHost.Visibility = Visibility.Visible;
				this.btnHtmlBody.Visibility = Visibility.Collapsed;
				if(this.IsTextEnabled)
					this.btnTextBody.Visibility = Visibility.Visible;
			}
			else if (Mode == ShowMailMode.Text)
			{
				this.txtBox.Visibility = Visibility.Visible;
				this.wfHost.Visibility = Visibility.Hidden;
				this.btnTextBody.Visibility = Visibility.Collapsed;
				if (this.IsHtmlEnabled)
					this.btnHtmlBody.Visibility = Visibility.Visible;
			}
		}

		public void ScrollBrowser(ScrollDirect direct)
		{
			if (htmlBrowser == null)
				return;
			try
			{
				if (htmlBrowser.Document == null || htmlBrowser.Document.Body == null)
					return;
				// Returns quietly while the document or body is not yet available, e.g. before the
				// written HTML is parsed.
				IHTMLElement2 docBody = htmlBrowser.Document.Body.DomElement as IHTMLElement2;
				if (docBody == null)
					return;
				// Scrolling is applied to the root html element, not the body.
				IHTMLElement2 elHtml = (htmlBrowser.Document.DomDocument as IHTMLDocument3).documentElement as IHTMLElement2;
				if (elHtml == null)
					return;
				
				switch (direct)
				{
					case ScrollDirect.Down:
						// Example: with scrollTop 250, Down sets 350 and Up sets 150.
						elHtml.scrollTop = elHtml.scrollTop + this.ScrollOffset;
						break;
					case ScrollDirect.Up:
						elHtml.scrollTop = elHtml.scrollTop - this.ScrollOffset;
						break;
					case ScrollDirect.Left:
						elHtml.scrollLeft = elHtml.scrollLeft - this.ScrollOffset;
						break;
					case ScrollDirect.Right:
						elHtml.scrollLeft = elHtml.scrollLeft + this.ScrollOffset;
						break;
				}
			}
			catch (Exception x)
			{
				App.ReportException(x);
			}
		}

		private void BaseAppDialog_Loaded(object sender, RoutedEventArgs e)
		{
			this.tbTitle.Text = String.Format(
				"Od: {0} Predmet: {1}",
				From,
				Subject);

			if (string.IsNullOrWhiteSpace(HtmlBody))
			{
				this.btnHtmlBody.Visibility = Visibility.Collapsed;
			}
			else
			{
				this.btnHtmlBody.Visibility = Visibility.Visible;
				// HTML takes priority; text mode is chosen below only when Mode is still None.
				this.Mode = ShowMailMode.Html;
				this.wfHost.Child = htmlBrowser;
				htmlBrowser.Navigate("about:blank");
				// Document stays null until the about:blank navigation is processed, so messages
				// are pumped until Write has a document to write into.
				while (htmlBrowser.Document == null)
				{ System.Windows.Forms.Application.DoEvents(); }
				htmlBrowser.Document.Write(HtmlBody);
				// Handlers are attached only after the about:blank navigation, so the Navigating
				// handler cannot cancel that initial load.
				htmlBrowser.DocumentCompleted += htmlBrowser_DocumentCompleted;
				htmlBrowser.Navigating += htmlBrowser_Navigating;
			}
			if (string.IsNullOrWhiteSpace(TextBody))
			{
				this.btnTextBody.Visibility = Visibility.Collapsed;
			}
			else
			{
				this.btnTextBody.Visibility = Visibility.Visible;
				this.txtBox.Text = this.TextBody;
				if (Mode == ShowMailMode.None)
					this.Mode = ShowMailMode.Text;
			}

			// The switch buttons appear only when both bodies exist; with one body the dialog
			// stays in that mode. If both are empty, Mode stays None.
			if (string.IsNullOrWhiteSpace(HtmlBody) || string.IsNullOrWhiteSpace(TextBody))
			{
				this.btnHtmlBody.Visibility = Visibility.Collapsed;
				this.btnTextBody.Visibility = Visibility.Collapsed;
			}

			// Print is offered only when the module's printer is enabled, the mail print setting
			// is on, and at least one printer is installed.
			btnPrint.Visibility = _ModuleDefinition.Printer.Enabled == true && App.Settings.Mail.ShowMailPrintEnabled == true && PrinterSettings.InstalledPrinters.Count > 0? Visibility.Visible : Visibility.Collapsed;
		}

		private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.DragMove();
		}

		private void btnExit_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
		}

		void BaseAppDialog_Closed(object sender, EventArgs e)
		{
			htmlBrowser.Dispose();
		}

		private void btnTextMail_Click(object sender, RoutedEventArgs e)
		{
			Mode = ShowMailMode.Text;
		}

		private void btnHtmlMail_Click(object sender, RoutedEventArgs e)
		{
			Mode = ShowMailMode.Html;
		}

		private void btnPrint_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (Mode == ShowMailMode.Text)
				{
					// The current default printer name is kept so it can be restored after the job
					// when the module names a different printer.
					string current = LorroTra.X.Printing.GetDefaultPrinterName();
					bool wasChanged = false;

					//ce je printer navedem v module.xml, ga popravim
					if (false == LorroTra.X.String.IsEmpty(_ModuleDefinition.Printer.Printer))
						if (false == LorroTra.X.String.AreEqual(current, _ModuleDefinition.Printer.Printer, true))
						{
							LorroTra.X.Printing.SetDefaultPrinter(_ModuleDefinition.Printer.Printer);
							wasChanged = true;
						}

					PrintDocument p = new PrintDocument();
					p.PrintPage += new PrintPageEventHandler(p_PrintPage);
					// Reset so a second print job starts again from the first character.
					printCharIndex = 0;
					p.Print();

					if (wasChanged)
						LorroTra.X.Printing.SetDefaultPrinter(current);

				}
				if (Mode == ShowMailMode.Html)
				{
					string current = LorroTra.X.Printing.GetDefaultPrinterName();
					bool wasChanged = false;

					//ce je printer navedem v module.xml, ga popravim
					if (false == LorroTra.X.String.IsEmpty(_ModuleDefinition.Printer.Printer))
						if (false == LorroTra.X.String.AreEqual(current, _ModuleDefinition.Printer.Printer, true))
						{
							X.Printing.SetDefaultPrinter(_ModuleDefinition.Printer.Printer);
							wasChanged = true;
						}

					htmlBrowser.Print();
					if (wasChanged)
						X.Printing.SetDefaultPrinter(current);
				}
			}
			catch (Exception x)
			{
				App.ReportException(x);
				MessageBoxWindow.Show(
					App.AppText(AppText.PrintingFailed),
					String.Format(App.AppText(AppText.PrintingFailedWithData), App.Title),
					true,
					this);
			}
		}

		/// <summary>
		/// Called once per page. It draws as much of the remaining text as fits in the margin area
		/// and records how many characters that was.
		/// </summary>
		void p_PrintPage(object sender, PrintPageEventArgs e)
		{
			int yPos;
			System.Drawing.Font printFont = new System.Drawing.Font("Arial", 15, System.Drawing.FontStyle.Regular);

			yPos = e.MarginBounds.Y;

			string remaining = this.TextBody.Substring(printCharIndex);
			RectangleF area = new RectangleF(e.MarginBounds.X, yPos, e.MarginBounds.Width, e.MarginBounds.Height);
			StringFormat format = new StringFormat();
			int chars, lines;
			// chars reports how many characters of remaining fit in the area, and it drives
			// paging.
			e.Graphics.MeasureString(remaining, printFont, area.Size, format, out chars, out lines);
			e.Graphics.DrawString(remaining, printFont, System.Drawing.Brushes.Black,
			   area, format);
			printCharIndex += chars;
			// Example: for a 5000-character body where 1800 fit per page, the index goes 1800,
			// 3600, 5000 and printing stops on page three. If nothing fits (chars 0), it stops to
			// avoid endless pages.
			e.HasMorePages = chars > 0 && printCharIndex < this.TextBody.Length;

		}

		private void button_click(object sender, RoutedEventArgs e)
		{
			try
			{
				// The visible pane decides the target: the browser is scrolled by ScrollOffset,
				// the text box by lines. A sender that is not one of the four scroll buttons does
				// nothing.
				if (this.wfHost.Visibility == System.Windows.Visibility.Visible)
				{
					if (sender == btnScrollDown)
						ScrollBrowser(ScrollDirect.Down);
					else if (sender == btnScrollLeft)
						ScrollBrowser(ScrollDirect.Left);
					else if (sender == btnScrollRight)
						ScrollBrowser(ScrollDirect.Right);
					else if (sender == btnScrollUp)
						ScrollBrowser(ScrollDirect.Up);
				}
				else if (this.txtBox.Visibility == System.Windows.Visibility.Visible)
				{
					if (sender == btnScrollDown)
						this.txtBox.LineDown();
					else if (sender == btnScrollLeft)
						this.txtBox.LineLeft();
					else if (sender == btnScrollRight)
						this.txtBox.LineRight();
					else if (sender == btnScrollUp)
						this.txtBox.LineUp();
				}
			}
			catch (Exception x)
			{
				App.ReportException(x);
			}
		}

		void htmlBrowser_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
		{
			// Set when the browser reports the document complete.
			IsHtmlDocumentReady = true;
		}

		void htmlBrowser_Navigating(object sender, System.Windows.Forms.WebBrowserNavigatingEventArgs e)
		{
			e.Cancel = true; //prepreci klike na linke v outlook mailih
		}
	}
}

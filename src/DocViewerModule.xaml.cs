/*
 * Shows one configured document in whichever viewer control suits its extension, and enables only
 * the toolbar buttons that viewer supports. ShowDocument resets every viewer, resolves the
 * configured path and hands it to one Show method; a false result reveals the message text.
 * Scrolling, fitting and printing later find the active viewer by checking which control is
 * Visible, so the visibility set while loading is the state these methods share. CreateModule
 * trims the toolbar, InitModule and UpdateLanguage both reload the document, and the HTML viewer's
 * navigation guard lets only the load started here through.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Resources;
using System.Printing;
using System.Windows.Xps.Packaging;
using LorroTra.X;
using System.IO.Packaging;
namespace LorroTra
{
	/// <summary>
	/// Interaction logic for DocViewerModule.xaml
	/// </summary>
	public partial class DocViewerModule : Module
	{
		public override ToolButtonCtrl MuteButton { get { return btnMute; } }

		public DocViewerModule()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Mode is assigned after InitializeComponent, and every later design-mode branch reads it;
		/// in design mode the four scroll buttons have repeating turned off.
		/// </summary>
		public DocViewerModule(ModuleMode mode)
			: this()
		{
			Mode = mode;

			if (mode == ModuleMode.Design)
			{
				this.btnScrollDown.RepeatEnabled = false;
				this.btnScrollLeft.RepeatEnabled = false;
				this.btnScrollRight.RepeatEnabled = false;
				this.btnScrollUp.RepeatEnabled = false;
			}
		}

		/// <summary>
		/// Puts the module back to a state where no viewer is visible and the fit and scroll
		/// buttons are disabled. This must run before loading, because PrintDocument,
		/// ScrollDocument and the fit buttons pick their target by visibility; a viewer left
		/// visible from an earlier load would be chosen instead.
		/// </summary>
		public void HideViewers()
		{
			docTxt.Visibility =  Visibility.Hidden;
			docRich.Visibility =  Visibility.Hidden;

			docHtml.Visibility =  Visibility.Hidden;
			docXps.Visibility =  Visibility.Hidden;
			docDocs.Visibility =  Visibility.Hidden;

			scrollViewer.Visibility =  Visibility.Hidden;
			
			this.btnFitHeight.IsEnabled = false;
			this.btnFitWidth.IsEnabled = false;
			this.btnScrollUp.IsEnabled = false;
			this.btnScrollDown.IsEnabled = false;
			this.btnScrollLeft.IsEnabled = false;
			this.btnScrollRight.IsEnabled = false;
		}

		/// <summary>
		/// Picks the viewer by the path's extension. .txt, .rtf, .xps or .oxps, and .htm or .html
		/// go to their own viewers, while .lorrotra, .inftch and image files all go to
		/// ShowPdfDocument. Any other extension leaves result false, so the message is shown.
		/// </summary>
		public void ShowDocument()
		{
			this.HideViewers();
			this.InitializeStrings();

			var filePath = this.ModuleDefinition.DocViewer.FilePath.Value;
			filePath = App.GetAbsoluteFilePath(filePath);
			var extension = LorroTra.X.IO.GetExtension(filePath);

			bool result = false;

			try
			{
				if (X.String.AreEqual(extension, ".txt", true)) result = ShowTxtDocument(filePath);
				else if (X.String.AreEqual(extension, ".rtf", true)) result = ShowRtfDocument(filePath);
				else if (X.String.AreEqual(extension, ".xps", true) || X.String.AreEqual(extension, ".oxps", true)) result = ShowXpsDocument(filePath);
				else if (X.String.AreEqual(extension, ".htm", true) || X.String.AreEqual(extension, ".html", true)) result = ShowHtmlDocument(filePath);
				else if (X.String.AreEqual(extension, ".lorrotra", true) || X.String.AreEqual(extension, ".inftch", true) || X.Imaging.IsImageFile_String(filePath)) result = ShowPdfDocument(filePath);
			}
			catch (Exception ex)
			{
				App.ReportException(ex);
				result = false;
			}

			// Failures inside each Show method are already reported there and only surface here as
			// false.
			if (!result) tbMessage.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// A null or whitespace path returns false without reporting anything. Text is placed in
		/// docTxt inside scrollViewer, and no scroll or fit buttons are enabled for it.
		/// </summary>
		public bool ShowTxtDocument(string filePath)
		{
			if (string.IsNullOrWhiteSpace(filePath)) return false;

			try
			{
				string data = null;

				if (filePath.ToLower().StartsWith(@"http://") || filePath.ToLower().StartsWith(@"https://") || filePath.ToLower().StartsWith(@"ftp://") || filePath.ToLower().StartsWith(@"ftps://"))
				{
					var client = new System.Net.WebClient();

					var stream = client.OpenRead(filePath);
					var reader = new System.IO.StreamReader(stream);

					data = reader.ReadToEnd();
				}
				else
				{
					data = System.IO.File.ReadAllText(filePath);
				}

				docTxt.Text = data;
				this.scrollViewer.Visibility = Visibility.Visible;
				this.docTxt.Visibility =  Visibility.Visible;

				return true;
			}
			catch (Exception ex)
			{
				App.ReportException(ex);
				return false;
			}
		}

		/// <summary>
		/// Loading through a TextRange spanning the whole FlowDocument replaces whatever docRich
		/// held before. A missing local file makes FileMode.Open throw, which is reported and
		/// returns false.
		/// </summary>
		private bool ShowRtfDocument(string filePath)
		{
			try
			{
				if (filePath.ToLower().StartsWith(@"http://") || filePath.ToLower().StartsWith(@"https://") || filePath.ToLower().StartsWith(@"ftp://") || filePath.ToLower().StartsWith(@"ftps://"))
				{
					var client = new System.Net.WebClient();

					var stream = client.OpenRead(filePath);
					var textRange = new TextRange(docRich.Document.ContentStart, docRich.Document.ContentEnd);
					textRange.Load(stream, System.Windows.DataFormats.Rtf);
					this.scrollViewer.Visibility = Visibility.Visible;
					docRich.Visibility =   Visibility.Visible;
				}
				else
				{
					var textRange = new TextRange(docRich.Document.ContentStart, docRich.Document.ContentEnd);
					using (System.IO.FileStream fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Open))
					{
						textRange.Load(fileStream, System.Windows.DataFormats.Rtf);
					}
					this.scrollViewer.Visibility = Visibility.Visible;
					this.docRich.Visibility =  Visibility.Visible;
				}
				return true;
			}
			catch (Exception ex)
			{
				App.ReportException(ex);
				return false;
			}
		}

		/// <summary>
		/// The flag is reset before Navigate so that docHtml_Navigating lets this navigation
		/// through and cancels every one after it. True is returned as soon as Navigate returns,
		/// before the page has finished loading.
		/// </summary>
		private bool ShowHtmlDocument(string filePath)
		{
			try
			{
				_IsFirstNavigation = true;
				this.docHtml.Navigate(filePath);
				this.docHtml.Visibility =  Visibility.Visible;
				
				this.btnScrollDown.IsEnabled = true;
				this.btnScrollUp.IsEnabled = true;
				this.btnScrollLeft.IsEnabled = true;
				this.btnScrollRight.IsEnabled = true;
				return true;
			}
			catch (Exception ex)
			{
				App.ReportException(ex);
				return false;
			}
		}

		/// <summary>
		/// Remote XPS content is downloaded completely into a MemoryStream and opened as a package
		/// registered in PackageStore, while local files open directly in read mode. Afterward the
		/// fit buttons are enabled and the configured initial size is applied.
		/// </summary>
		private bool ShowXpsDocument(string filePath)
		{
			try
			{
				XpsDocument xpsDocument = null;

				if (filePath.ToLower().StartsWith(@"http://") || filePath.ToLower().StartsWith(@"https://") || filePath.ToLower().StartsWith(@"ftp://") || filePath.ToLower().StartsWith(@"ftps://"))
				{
					var client = new System.Net.WebClient();

					var stream = client.OpenRead(filePath);
					var stream2 = new System.IO.MemoryStream();

					stream.CopyTo(stream2);

					var package = Package.Open(stream2, System.IO.FileMode.Open, System.IO.FileAccess.Read);											
					// The same URI is reused for each load, so any package left from an earlier
					// remote XPS load is removed from PackageStore before registering.
					var packageUri = new Uri(@"memorystream://LorroTraMemoryStream");
					if (PackageStore.GetPackage(packageUri) != null) PackageStore.RemovePackage(packageUri);
					PackageStore.AddPackage(packageUri, package);
					// The URI string given here must match packageUri as registered above, so the
					// document's parts resolve through PackageStore.
					xpsDocument = new XpsDocument(package, System.IO.Packaging.CompressionOption.Maximum, @"memorystream://LorroTraMemoryStream");				
				}
				else
				{
					xpsDocument = new XpsDocument(filePath, System.IO.FileAccess.Read);				
				}

				docXps.Document = xpsDocument.GetFixedDocumentSequence();
				this.scrollViewer.Visibility = Visibility.Visible;
				this.docXps.Visibility =  Visibility.Visible;

				this.btnFitHeight.IsEnabled = true;
				this.btnFitWidth.IsEnabled = true;

				// Only FitPage and FitWidth change the zoom; any other value, such as the
				// ActualSize default, leaves the viewer as loaded.
				switch (this.ModuleDefinition.DocViewer.InitSize)
				{
					case DocInitSize.FitPage: docXps.FitToHeight(); break;
					case DocInitSize.FitWidth: docXps.FitToWidth(); break;
				}

				return true;
			}
			catch (Exception ex)
			{
				App.ReportException(ex);
				return false;
			}
		}

		/// <summary>
		/// The previous document is closed first, and the navigation flag is reset as in
		/// ShowHtmlDocument. A path that is not an existing file is treated as a URL. Both the
		/// scroll and fit buttons are enabled, because docDocs supports both.
		/// </summary>
		private bool ShowPdfDocument(string filePath)
		{
			try
			{
				this._IsFirstNavigation = true;
				this.docDocs.Close();

				if (!X.IO.FileExists(filePath))
				{
					this.docDocs.LoadDocFromUrl(filePath, this.ModuleDefinition.DocViewer.InitSize);
				}
				else
				{
					var data = System.IO.File.ReadAllText(filePath);
					this.docDocs.LoadDoc(filePath, this.ModuleDefinition.DocViewer.InitSize);
				}

				this.docDocs.Visibility =  Visibility.Visible;

				this.btnScrollDown.IsEnabled = true;
				this.btnScrollUp.IsEnabled = true;
				this.btnScrollLeft.IsEnabled = true;
				this.btnScrollRight.IsEnabled = true;

				this.btnFitHeight.IsEnabled = true;
				this.btnFitWidth.IsEnabled = true;
				return true;
			}
			catch (Exception ex)
			{
				App.ReportException(ex);
				return false;
			}
		}

		/// <summary>
		/// A non-empty configured title is used unchanged. Otherwise app text 283 is used, with the
		/// file name appended. For example, FilePath "docs/manual.xps" gives "&lt;text 283&gt; -
		/// manual.xps".
		/// </summary>
		public void InitializeStrings()
		{
			string value = this.ModuleDefinition.DocViewer.Title.Value;
			
			if (X.String.IsEmpty(value))
			{
				value = App.AppText(283);							

				try
				{
					var text = System.IO.Path.GetFileName(this.ModuleDefinition.DocViewer.FilePath.Value);
					if (!X.String.IsEmpty(text)) value = value + " - " + text;
				}
				catch (Exception ex)
				{
					// If the file name cannot be extracted, the error is reported and the caption
					// keeps the plain app text.
					App.ReportException(ex);
				}			
			}

			this.title.Caption = value;			
		}

		/// <summary>
		/// Only the HTML and docDocs viewers scroll here; for text, RTF and XPS the call does
		/// nothing.
		/// </summary>
		private void ScrollDocument(ScrollDirect direct)
		{
			if (this.docHtml.Visibility == Visibility.Visible)
			{
				this.docHtml.ScrollContent(direct);
			}
			else if (this.docDocs.Visibility == Visibility.Visible)
			{
				this.docDocs.ScrollDoc(direct);
			}
		}

		/// <summary>
		/// Only one viewer should be visible, and the order of checks decides which print method
		/// runs if more than one is.
		/// </summary>
		private void PrintDocument()
		{
			if (!this.ModuleDefinition.Printer.Enabled) return;

			if (this.docDocs.Visibility == Visibility.Visible) PrintPdfDocument();
			else if (this.docHtml.Visibility == Visibility.Visible) PrintHtmlDocument();
			else if (this.docTxt.Visibility == Visibility.Visible) PrintTxtDocument();
			else if (this.docXps.Visibility == Visibility.Visible) PrintXpsDocument();
			else if (this.docRich.Visibility == Visibility.Visible ) PrintRtfDocument();
		}

		/// <summary>
		/// The current default printer name is captured first so it can be restored. Windows'
		/// default is switched to the configured printer only when one is set and its name differs,
		/// and it is restored after printing and logging. The same pattern is repeated in the XPS,
		/// text and HTML print methods.
		/// </summary>
		private void PrintRtfDocument()
		{
			if (!this.ModuleDefinition.Printer.Enabled) return;

			var dp = LorroTra.X.Printing.GetDefaultPrinterName();
			bool isDefaultChanged = false;

			if (!X.String.IsEmpty(this.ModuleDefinition.Printer.Printer))
			{
				if (!X.String.AreEqual(dp, this.ModuleDefinition.Printer.Printer, true))
				{
					X.Printing.SetDefaultPrinter(this.ModuleDefinition.Printer.Printer);
					isDefaultChanged = true;
				}
			}

			X.Printing.PrintRtf(this.docRich);

			LorroTra.App.Logger.Report(AppLoggerEventType.Print, this.ModuleDefinition.Printer.Printer, true);

			if (isDefaultChanged) X.Printing.SetDefaultPrinter(dp);
		}

		/// <summary>
		/// Prints from the resolved file path again, not from the loaded docXps content.
		/// </summary>
		private void PrintXpsDocument()
		{
			if (!this.ModuleDefinition.Printer.Enabled) return;

			var dp = LorroTra.X.Printing.GetDefaultPrinterName();
			bool isDefaultChanged = false;

			if (!X.String.IsEmpty(this.ModuleDefinition.Printer.Printer))
			{
				if (!X.String.AreEqual(dp, this.ModuleDefinition.Printer.Printer, true))
				{
					X.Printing.SetDefaultPrinter(this.ModuleDefinition.Printer.Printer);
					isDefaultChanged = true;
				}
			}

			X.Printing.PrintXps(App.GetAbsoluteFilePath(this.ModuleDefinition.DocViewer.FilePath.Value));

			LorroTra.App.Logger.Report(AppLoggerEventType.Print, this.ModuleDefinition.Printer.Printer, true);

			if (isDefaultChanged) X.Printing.SetDefaultPrinter(dp);
		}

		/// <summary>
		/// Reprints the source file as plain text, using the font name and size from the printer
		/// settings instead of docTxt's display.
		/// </summary>
		private void PrintTxtDocument()
		{
			if (!this.ModuleDefinition.Printer.Enabled) return;

			var dp = LorroTra.X.Printing.GetDefaultPrinterName();
			bool isDefaultChanged = false;

			if (!X.String.IsEmpty(this.ModuleDefinition.Printer.Printer))
			{
				if (!X.String.AreEqual(dp, this.ModuleDefinition.Printer.Printer, true))
				{
					X.Printing.SetDefaultPrinter(this.ModuleDefinition.Printer.Printer);
					isDefaultChanged = true;
				}
			}

			X.Printing.PrintText(
				App.GetAbsoluteFilePath(this.ModuleDefinition.DocViewer.FilePath.Value),
				this.ModuleDefinition.Printer.TextPrintingFontName,
				this.ModuleDefinition.Printer.TextPrintingFontSize);

			LorroTra.App.Logger.Report(AppLoggerEventType.Print, this.ModuleDefinition.Printer.Printer, true);

			if (isDefaultChanged) X.Printing.SetDefaultPrinter(dp);
		}

		/// <summary>
		/// Prints through the browser control, so it prints the page as currently loaded.
		/// </summary>
		private void PrintHtmlDocument()
		{
			if (!this.ModuleDefinition.Printer.Enabled) return;

			var dp = LorroTra.X.Printing.GetDefaultPrinterName();
			bool isDefaultChanged = false;

			if (!X.String.IsEmpty(this.ModuleDefinition.Printer.Printer))
			{
				if (!X.String.AreEqual(dp, this.ModuleDefinition.Printer.Printer, true))
				{
					X.Printing.SetDefaultPrinter(this.ModuleDefinition.Printer.Printer);
					isDefaultChanged = true;
				}
			}

			this.docHtml.Print();

			LorroTra.App.Logger.Report(AppLoggerEventType.Print, this.ModuleDefinition.Printer.Printer, true);

			if (isDefaultChanged) X.Printing.SetDefaultPrinter(dp);
		}

		/// <summary>
		/// The default printer is not switched here; the whole ModuleDefinition is passed to
		/// docDocs.Print instead.
		/// </summary>
		private void PrintPdfDocument()
		{
			if (this.ModuleDefinition.Printer.Enabled)
			{
				this.docDocs.Print(this.ModuleDefinition);
				
				LorroTra.App.Logger.Report(AppLoggerEventType.Print, this.ModuleDefinition.Printer.Printer, true);
			}
		}

		/// <summary>
		/// Reloading rebuilds the caption through InitializeStrings and reloads the document after
		/// the base language update.
		/// </summary>
		public override void UpdateLanguage()
		{
			base.UpdateLanguage();
			this.ShowDocument();
		}

		/// <summary>
		/// Outside design mode, buttons are hidden according to app settings and the printer
		/// configuration. The keyboard button, however, is removed from the panel whenever the
		/// virtual keyboard is off, in either mode.
		/// </summary>
		public override bool CreateModule(ModuleDefinition moduleDefinition, ModuleSettings moduleSettings, bool canGoBack)
		{
			if (!base.CreateModule(moduleDefinition, moduleSettings, canGoBack)) return false;

			if (Mode != ModuleMode.Design)
			{
				if (!this.CanGoBack) btnExit.Visibility = System.Windows.Visibility.Hidden;
			}

			if (!App.VirtualKeyboardEnabled)
			{
				this.pnlButtons.Children.Remove(this.btnKeyboard);
			}
			else
			{
				if (Mode != ModuleMode.Design)
				{
					if (this.btnKeyboard.Visibility == System.Windows.Visibility.Visible)
					{
						if (!App.Settings.Keyboard.Enabled) this.btnKeyboard.Visibility = System.Windows.Visibility.Hidden;
					}
				}
			}

			if (Mode != ModuleMode.Design)
			{
				if (!App.IsPrinterInstalled)
				{
					btnPrint.Visibility = System.Windows.Visibility.Hidden;
				}
				else
				{
					if (btnPrint.Visibility == System.Windows.Visibility.Visible)
					{
						// Print stays visible only when a printer is installed, printing is
						// enabled and a printer name is set.
						if (!moduleDefinition.Printer.Enabled || X.String.IsEmpty(moduleDefinition.Printer.Printer)) btnPrint.Visibility = Visibility.Hidden;
					}
				}

				if (!App.Settings.Languages.CanShowLanguageButton)
				{
					btnLanguage.Visibility = System.Windows.Visibility.Hidden;
				}

				if (!App.Skins.CanUseContrastSkin)
				{
					btnEye.Visibility = System.Windows.Visibility.Hidden;
				}
			}

			return true;
		}

		public override void InitModule()
		{
			base.InitModule();
			
			this.ShowDocument();
		}

		/// <summary>
		/// Closes docDocs and disposes the browser control after the base teardown.
		/// </summary>
		public override void DestroyModule()
		{
			base.DestroyModule();

			this.docDocs.Close();
			this.docHtml.Dispose();
		}

		/// <summary>
		/// The selection is remembered so that button_Click can tell a second click on the already
		/// selected control from a first one.
		/// </summary>
		public override void DesignerSelectUserControl(IControl control)
		{
			base.DesignerSelectUserControl(control);
			this._SelectedControl = control;
		}

		/// <summary>
		/// In design mode, a click on the selected control is raised with true; a click on any
		/// other control selects it and is raised with false. At run time, the sender is matched
		/// against the named buttons in order, and the fit buttons act on docXps first, then on
		/// docDocs.
		/// </summary>
		private void button_Click(object sender, RoutedEventArgs e)
		{
			if (Mode == ModuleMode.Design)
			{
				if (sender is IControl) // Sender can be title control (handled by mouse down)
				{
					if (sender == this._SelectedControl)
					{
						RaiseDesignModeControlClick(sender as Control, true);
					}
					else
					{
						this._SelectedControl = sender as IControl;
						RaiseDesignModeControlClick(sender as Control, false);
					}
				}
			}
			else
			{
				if (sender == this.btnConfig) ExecuteConfig();
				else if (sender == this.btnExit) ExecuteExit();
				else if (sender == this.btnLanguage) ExecuteLanguage();
				else if (sender == this.btnEye) SetContrastOrNoContrastSkin();
				else if (sender == this.btnKeyboard) ShowOrHideKeyboard();
				else if (sender == this.btnPrint) PrintDocument();
				else if (sender == this.btnFitHeight)
				{
					if (this.docXps.Visibility == Visibility.Visible) this.docXps.FitToHeight();
					else if (this.docDocs.Visibility == Visibility.Visible) this.docDocs.FitPage();
				}
				else if (sender == this.btnFitWidth)
				{
					if (this.docXps.Visibility == Visibility.Visible) this.docXps.FitToWidth();
					else if (this.docDocs.Visibility == Visibility.Visible) this.docDocs.FitWidth();
				}
				else if (sender == this.btnScrollDown) this.ScrollDocument(ScrollDirect.Down);
				else if (sender == this.btnScrollLeft) this.ScrollDocument(ScrollDirect.Left);
				else if (sender == this.btnScrollRight) this.ScrollDocument(ScrollDirect.Right);
				else if (sender == this.btnScrollUp) this.ScrollDocument(ScrollDirect.Up);
				else if (sender is MenuButtonCtrl)
				{
					// MenuButtonCtrl is tested last, so the named buttons above take precedence
					// over it.
					RaiseAppAction((sender as MenuButtonCtrl).UserSettings.Action);
				}
			}
		}

		/// <summary>
		/// In design mode a mouse-down always selects the element and raises the click with false,
		/// which also covers the title control that button_Click never sees.
		/// </summary>
		private void Element_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (Mode == ModuleMode.Design)
			{
				this._SelectedControl = sender as IControl;
				RaiseDesignModeControlClick(sender as FrameworkElement, false);
			}
		}

		/// <summary>
		/// This flag is set to true by ShowHtmlDocument and ShowPdfDocument and cleared by the
		/// first Navigating event.
		/// </summary>
		bool _IsFirstNavigation = true;

		/// <summary>
		/// The first navigation after a load is allowed and clears the flag; every later
		/// navigation, such as a link click, is cancelled until the next load sets the flag again.
		/// </summary>
		private void docHtml_Navigating(object sender, System.Windows.Forms.WebBrowserNavigatingEventArgs e)
		{
			if (_IsFirstNavigation)
			{
				_IsFirstNavigation = false;
			}
			else
			{
				e.Cancel = true;
			}
		}

	}
}

/*
 * Wraps the docViewer control for loading, zooming, scrolling, printing and closing a document. A
 * document comes from a local path or is downloaded from a URL into a new temp .pdf file, and
 * m_FileCreated records that file for Print to reopen. Each load method clears the other source's
 * field and applies the requested initial zoom. Failures go to App.ReportException and the method
 * returns false.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LorroTra;
using Gnostice.Documents.Controls.WPF;
using System.ComponentModel;
using Gnostice.Documents.Controls.WinForms;
using Gnostice.Documents;

namespace LorroTra
{
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public partial class DocsCtrl : UserControl
	{
		#region Variables
		/// <summary>
		/// Cached by FindScroller after its first successful lookup.
		/// </summary>
		private ScrollViewer m_sv = null;
		private String m_Url = null;
		private String m_FilePath = null;
		/// <summary>
		/// Path of the last loaded file, local or downloaded, which Print reads from.
		/// </summary>
		private String m_FileCreated = null;
		#endregion

		#region C'tors
		static DocsCtrl()
		{
			LicenseManager.Validate(typeof(DocsCtrl));
		}

		public DocsCtrl()
		{
			InitializeComponent();
		}
		#endregion

		#region Fit Width
		/// <summary>
		/// If loading throws, returns false and clears m_FilePath. m_FileCreated keeps its earlier
		/// value, because it is set only after a successful load.
		/// </summary>
		public bool LoadDoc(String filePath, DocInitSize initSize)
		{
			m_Url = null;
			try
			{
				docViewer.LoadDocument(filePath, "");
				m_FilePath = filePath;
				m_FileCreated = filePath;
				// Any DocInitSize other than FitPage or FitWidth falls back to actual size.
				switch (initSize)
				{
					case DocInitSize.FitPage:
						docViewer.ZoomType = Gnostice.Documents.Controls.WPF.StandardZoomType.FitPage;
						break;
					case DocInitSize.FitWidth:
						docViewer.ZoomType = Gnostice.Documents.Controls.WPF.StandardZoomType.FitWidth;
						break;
					default:
						docViewer.ZoomType = Gnostice.Documents.Controls.WPF.StandardZoomType.ActualSize;
						break;
				}

				return true;
			}
			catch (Exception ex)
			{
				m_FilePath = null;
				App.ReportException(ex);
				return false;
			}
		}

		/// <summary>
		/// Downloads the whole response into a temp file before loading, so the viewer always opens
		/// a local file.
		/// </summary>
		public bool LoadDocFromUrl(String url, DocInitSize initSize)
		{
			m_FilePath = null;
			try
			{
				System.Net.WebRequest req = System.Net.WebRequest.Create(url);
				System.Net.WebResponse resp = req.GetResponse();
				System.IO.Stream stream = resp.GetResponseStream();

				// Tries names until one is free: the suffix goes from "(.pdf)" to "(1).pdf",
				// "(2).pdf" and so on. If the first two names exist, "(2).pdf" is used. CreateNew
				// throws if the chosen name appears in the meantime.
				int i = 1;
				m_FileCreated = App.Folders.GetTempFilePath("(.pdf)");
				while (System.IO.File.Exists(m_FileCreated))
				{
					m_FileCreated = App.Folders.GetTempFilePath(String.Format("({0}).pdf", i));
					i = i + 1;
				}

				System.IO.FileStream outputStream = new System.IO.FileStream(m_FileCreated, System.IO.FileMode.CreateNew);
				stream.CopyTo(outputStream);
				outputStream.Flush();
				outputStream.Close();
				outputStream.Dispose();
				stream.Close();
				stream.Dispose();

				docViewer.LoadDocument(m_FileCreated, "");
				// m_Url is set only after the viewer has accepted the file.
				m_Url = url;
				resp.Close();

				switch (initSize)
				{
					case DocInitSize.FitPage:
						docViewer.ZoomType = Gnostice.Documents.Controls.WPF.StandardZoomType.FitPage;
						break;
					case DocInitSize.FitWidth:
						docViewer.ZoomType = Gnostice.Documents.Controls.WPF.StandardZoomType.FitWidth;
						break;
					default:
						docViewer.ZoomType = Gnostice.Documents.Controls.WPF.StandardZoomType.ActualSize;
						break;
				}

				return true;
			}
			catch (Exception ex)
			{
				m_Url = null;
				App.ReportException(ex);
				return false;
			}
		}

		public void FitWidth()
		{
			docViewer.ZoomType = Gnostice.Documents.Controls.WPF.StandardZoomType.FitWidth;;
		}

		public void FitPage()
		{
			docViewer.ZoomType = Gnostice.Documents.Controls.WPF.StandardZoomType.FitPage;			
		}

		#endregion

		/// <summary>
		/// Each step moves by one fifth of the viewer's current size. For example, with
		/// ActualHeight 500, Down adds 100 to VerticalOffset. Returns silently if no scroller is
		/// found.
		/// </summary>
		public void ScrollDoc(ScrollDirect scrollDirect)
		{
			ScrollViewer sv = FindScroller();
			if (sv == null) return;

			double value = 0;
			switch (scrollDirect)
			{
				case ScrollDirect.Down:
					value = sv.VerticalOffset + this.docViewer.ActualHeight / 5;
					sv.ScrollToVerticalOffset(value);
					break;
				case ScrollDirect.Up:
					value = sv.VerticalOffset - this.docViewer.ActualHeight / 5;
					sv.ScrollToVerticalOffset(value);
					break;
				case ScrollDirect.Right:
					value = sv.HorizontalOffset + this.docViewer.ActualWidth / 5;
					sv.ScrollToHorizontalOffset(value);
					break;
				case ScrollDirect.Left:
					value = sv.HorizontalOffset - this.docViewer.ActualWidth / 5;
					sv.ScrollToHorizontalOffset(value);
					break;
			}
		}

		/// <summary>
		/// Applies the module's printer settings when a module is given. Its printer name is used
		/// only if the helper comparison matches an installed printer; otherwise PrinterName is set
		/// to null.
		/// </summary>
		public void Print(ModuleDefinition moduleDefinition)
		{
			try
			{
				DocumentPrinter printer = new DocumentPrinter();
				String printerName = null;
				if (moduleDefinition != null)
				{
					printer.AutoRotate = moduleDefinition.Printer.Autorotate;
					if (moduleDefinition.Printer.FitToPage) printer.PageScaling = PageScalingOptions.FitToPrintableArea;
					else printer.PageScaling = PageScalingOptions.ActualSize;

					foreach (String s in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
					{
						if (LorroTra.X.String.AreEqual(s, moduleDefinition.Printer.Printer, true))
						{
							printerName = moduleDefinition.Printer.Printer;
							break;
						}
					}
				}
				printer.PrintDocument.PrinterSettings.PrinterName = printerName;

				System.IO.Stream stream = null;
				// Prints nothing if no file was recorded or the file no longer exists.
				if (!String.IsNullOrWhiteSpace(m_FileCreated) && System.IO.File.Exists(m_FileCreated))
				{
					stream = new System.IO.FileStream(m_FileCreated, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
				}

				if (stream != null) printer.Print(stream, "");
			}
			catch (Exception ex)
			{
				App.ReportException(ex);
			}
		}

		#region Private functions
		/// <summary>
		/// A null result is not cached, so a failed lookup is tried again on the next call.
		/// </summary>
		private ScrollViewer FindScroller()
		{
			if (m_sv == null)
			{
				m_sv = LorroTra.X.UI.FindChild<ScrollViewer>(this.docViewer, "PART_ScrollViewer");
			}
			return m_sv;
		}

		#endregion

		/// <summary>
		/// Errors while closing are reported, not thrown.
		/// </summary>
		public void Close()
		{
			try
			{
				this.docViewer.CloseDocument();
			}
			catch (Exception ex)
			{
				App.ReportException(ex);
			}
		}
	}
}

/*
 * Printing helpers built around the Windows default printer: one sets it by name through WMI, one
 * reads its name, and four send output to it. Plain text is printed either through WPF, as a
 * FlowDocument written with an XpsDocumentWriter, or through System.Drawing's PrintDocument, with
 * TextPagePrinter paging the text. XPS files are queued directly, and a RichTextBox's content is
 * copied into a new FlowDocument and laid out like the WPF text path. A missing file or a null box
 * returns quietly, and every method but SetDefaultPrinter passes its exceptions to
 * App.ReportException instead of throwing.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Printing;
using System.Windows.Xps;

namespace LorroTra.X
{
    // https://msdn.microsoft.com/en-us/library/windows/desktop/dd162517%28v=vs.85%29.aspx
    public static class Printing
    {
        // http://stackoverflow.com/questions/693803/c-sharp-change-default-printer
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetDefaultPrinter(string printerName)
        {
            // A null or empty name returns before any WMI query is made.
            if (string.IsNullOrEmpty(printerName)) return;

            // Every Win32_Printer instance is fetched and compared by name.
            var objectSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_Printer");

            ManagementObjectCollection printerCollection = objectSearcher.Get();
            foreach (ManagementObject printer in printerCollection)
            {
                // The match is ordinal and case-sensitive; a name that matches no printer leaves
                // the default unchanged and reports nothing.
                if (printer["Name"].ToString() == printerName.ToString())
                {
                    printer.InvokeMethod("SetDefaultPrinter", new object[] {printerName});
                }
            }
        }

        // http://stackoverflow.com/questions/44110/default-printer-in-windows
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetDefaultPrinterName()
        {
            try
            {
                // On any exception the error is reported and null is returned, so callers must
                // allow for a null name.
                return LocalPrintServer.GetDefaultPrintQueue().FullName;
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return null;
            }
        }

#pragma warning disable 1587
        /// <summary>
        /// http://stackoverflow.com/questions/2255318/print-plain-text-with-wpf
        /// http://stackoverflow.com/questions/2828463/wpf-print-document-in-c-sharp
        /// http://social.msdn.microsoft.com/Forums/apps/en-US/b027ddfc-5ada-43c0-ac67-799e5c777888/net-xps-document-was-not-created?forum=xpsdevelopment
        /// </summary>
        /// <param name="filePath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void PrintTextWithXps(string filePath)
        {
            // A missing file returns without reporting anything.
            if (!IO.FileExists(filePath)) return;

            try
            {
                var doc = new FlowDocument();
                // Each line of the file becomes its own zero-margin paragraph, so the printout
                // keeps the file's line breaks without the usual spacing between paragraphs.
                string[] TextLines = File.ReadAllLines(filePath);
                foreach (string TextLine in TextLines)
                {
                    var p = new Paragraph();
                    p.Margin = new System.Windows.Thickness(0);
                    p.Inlines.Add(new Run(TextLine));
                    doc.Blocks.Add(p);
                }

                var server = new LocalPrintServer();
                PrintQueue queue = LocalPrintServer.GetDefaultPrintQueue();
                // The writer targets the default queue directly, so no print dialog is shown.
                XpsDocumentWriter writer = PrintQueue.CreateXpsDocumentWriter(queue);

                // If the writer or the imageable area is null, nothing is printed and nothing is
                // reported.
                PageImageableArea ia = queue.GetPrintCapabilities().PageImageableArea;
                if (writer != null && ia != null)
                {
                    DocumentPaginator paginator = ((IDocumentPaginatorSource) doc).DocumentPaginator;
                    // The page size is the printable extent reported by the printer.
                    paginator.PageSize =
                        new System.Windows.Size(ia.ExtentWidth, ia.ExtentHeight);
                    Thickness t = doc.PagePadding;
                    // Each side keeps whichever is larger, the document's own padding or the
                    // printer offset. For example, with OriginWidth 20 and ExtentWidth 800, the
                    // right side becomes at least 20.
                    doc.PagePadding = new Thickness(
                        Math.Max(ia.OriginWidth, t.Left),
                        Math.Max(ia.OriginHeight, t.Top),
                        Math.Max(ia.OriginWidth, t.Right),
                        Math.Max(ia.OriginHeight, t.Bottom));
                    // An infinite column width keeps the text in one column across the page
                    // instead of FlowDocument's automatic columns.
                    doc.ColumnWidth = double.PositiveInfinity;
                    // Write is synchronous and returns once the paginated document has been handed
                    // to the queue.
                    writer.Write(paginator);
                }
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }

        /// <summary>
        /// http://social.msdn.microsoft.com/Forums/en-US/b81680e6-3274-4bcd-9f92-9518dd952ec4/printing-an-xps-file
        /// http://stackoverflow.com/questions/7879867/print-xps-without-opening-a-dialog-c-sharp-wpf-xps
        /// </summary>
        /// <param name="filePath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void PrintXps(string filePath)
        {
            if (!IO.FileExists(filePath)) return;

            try
            {
                var server = new LocalPrintServer();
                PrintQueue queue = LocalPrintServer.GetDefaultPrintQueue();
                // Submits the file as a job named after its file name, so a file at out\report.xps
                // becomes the job report.xps.
                PrintSystemJobInfo job = queue.AddJob(Path.GetFileName(filePath), filePath, false);
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }

        /// <summary>
        /// http://stackoverflow.com/questions/8079817/richtextbox-and-printing-in-wpf
        /// </summary>
        /// <param name="richTextBox"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void PrintRtf(RichTextBox richTextBox)
        {
            // A null box returns before anything is copied.
            if (richTextBox == null) return;

            try
            {
                // The content is copied through XAML in a MemoryStream, so the printer paginates a
                // separate document and the control's own document is left untouched.
                var source = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
                var stream = new MemoryStream();
                source.Save(stream, System.Windows.DataFormats.Xaml);
                // Rewinds the stream because Save leaves the position at the end and Load reads
                // from the current position.
                stream.Position = 0;

                var doc = new FlowDocument();
                var target = new TextRange(doc.ContentStart, doc.ContentEnd);
                target.Load(stream, System.Windows.DataFormats.Xaml);

                var server = new LocalPrintServer();
                PrintQueue queue = LocalPrintServer.GetDefaultPrintQueue();
                XpsDocumentWriter writer = PrintQueue.CreateXpsDocumentWriter(queue);

                // From here the layout matches PrintTextWithXps: printable extent as page size,
                // padding at least the printer offset, and a single column.
                PageImageableArea ia = queue.GetPrintCapabilities().PageImageableArea;
                if (writer != null && ia != null)
                {
                    DocumentPaginator paginator = ((IDocumentPaginatorSource) doc).DocumentPaginator;
                    paginator.PageSize =
                        new System.Windows.Size(ia.ExtentWidth, ia.ExtentHeight);
                    Thickness t = doc.PagePadding;
                    doc.PagePadding = new Thickness(
                        Math.Max(ia.OriginWidth, t.Left),
                        Math.Max(ia.OriginHeight, t.Top),
                        Math.Max(ia.OriginWidth, t.Right),
                        Math.Max(ia.OriginHeight, t.Bottom));
                    doc.ColumnWidth = double.PositiveInfinity;
                    writer.Write(paginator);
                }
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }
#pragma warning restore 1587

        /// <summary>
        /// http://stackoverflow.com/questions/4063265/no-paging-when-printing-multiline-string-using-graphics-drawstring
        /// http://www.codeproject.com/Articles/19234/Four-Different-Ways-to-send-an-RDLC-report-to-aut
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="fontName"></param>
        /// <param name="fontSize"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void PrintText(string filePath, string fontName, float fontSize)
        {
            if (!IO.FileExists(filePath)) return;

            try
            {
                // PrintDocument uses its default printer settings and raises PrintPage once per
                // page until HasMorePages is false.
                var pd = new PrintDocument();
                // The whole file is read here, so a read error is reported before printing starts.
                var printer = new TextPagePrinter(filePath, fontName, fontSize);
                pd.DocumentName = Path.GetFileName(filePath);
                pd.PrintPage += printer.PrintPage;
                // Print runs synchronously, raising PrintPage for each page in turn.
                pd.Print();
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
            }
        }

        /// <summary>
        /// Holds the text not yet printed; each PrintPage call prints what fits and drops it, so
        /// one instance serves a single print run.
        /// </summary>
        private sealed class TextPagePrinter
        {
            public string stringToPrint;
            public System.Drawing.Font font;
            public TextPagePrinter(string filePath, string fontName, float fontSize)
            {
                stringToPrint = File.ReadAllText(filePath);
                font = new System.Drawing.Font(fontName, fontSize);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void PrintPage(object sender, PrintPageEventArgs e)
            {
                int charactersOnPage = 0;
                int linesPerPage = 0;

                // Measures how many characters fit in the margin box; if 1800 of 5000 fit, the
                // 3200 after them carry over to the next page.
                e.Graphics.MeasureString(stringToPrint, font,
                    e.MarginBounds.Size, System.Drawing.StringFormat.GenericTypographic,
                    out charactersOnPage, out linesPerPage);

                // Draws with the same box and format as the measurement, so the drawn part matches
                // charactersOnPage.
                e.Graphics.DrawString(stringToPrint, font, System.Drawing.Brushes.Black,
                    e.MarginBounds, System.Drawing.StringFormat.GenericTypographic);

                stringToPrint = stringToPrint.Substring(charactersOnPage);

                // Printing stops once nothing remains, so an empty file prints a single blank
                // page.
                e.HasMorePages = stringToPrint.Length > 0;
            }
        }
    }
}

// Stand-in for the Gnostice document printer (a document renderer): it takes the print settings
// the program sets and prints nothing.
using System.Drawing.Printing;
using System.IO;

namespace Gnostice.Documents
{
    public enum PageScalingOptions
    {
        ActualSize,
        FitToPrintableArea
    }
}

namespace Gnostice.Documents.Controls.WinForms
{
    public class DocumentPrinter
    {
        public DocumentPrinter()
        {
            PrintDocument = new PrintDocument();
        }

        public bool AutoRotate { get; set; }

        public Gnostice.Documents.PageScalingOptions PageScaling { get; set; }

        public PrintDocument PrintDocument { get; private set; }

        /// <summary>Renders nothing, so nothing goes to the printer.</summary>
        public void Print(Stream document, string password)
        {
        }
    }
}

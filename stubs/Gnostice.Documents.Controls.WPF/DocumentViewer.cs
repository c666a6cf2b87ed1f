// Stand-in for the Gnostice WPF document viewer (a document renderer). It renders nothing: it
// holds an empty scroll area, named as the viewer's own, keeps the zoom it is given and refuses
// a file that does not exist, as the viewer does.
using System.IO;
using System.Windows.Controls;

namespace Gnostice.Documents.Controls.WPF
{
    public enum StandardZoomType
    {
        ActualSize,
        FitPage,
        FitWidth
    }

    public class DocumentViewer : ContentControl
    {
        public DocumentViewer()
        {
            Content = new ScrollViewer
            {
                Name = "PART_ScrollViewer",
                HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto
            };
        }

        public StandardZoomType ZoomType { get; set; }

        public void LoadDocument(string filePath, string password)
        {
            if (!File.Exists(filePath)) throw new FileNotFoundException(null, filePath);
        }

        public void CloseDocument()
        {
        }
    }
}

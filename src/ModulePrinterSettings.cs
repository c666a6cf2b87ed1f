/*
 * Printer options for one module; the constructor copies the text font name and size from
 * C.Printing and turns Autorotate on, while Enabled and FitToPage start false and Printer null.
 */
namespace LorroTra
{
    public class ModulePrinterSettings
    {
        public bool Enabled { get; set; }
        public string Printer { get; set; }
        public string TextPrintingFontName { get; set; }
        public float TextPrintingFontSize { get; set; }
        public bool Autorotate { get; set; }
        public bool FitToPage { get; set; }

        public ModulePrinterSettings()
        {
            TextPrintingFontName = C.Printing.DefaultTextFileFontName;
            TextPrintingFontSize = C.Printing.DefaultTextFileFontSize;
            Autorotate = true;
        }
    }
}

/*
 * Holds the options for printing a job offer: page margins, optional header and footer text, one
 * on/off flag per offer field, whether lines are printed, and the fonts. Each Margins, text and
 * Font getter creates a default on first read and caches it, so those properties never return
 * null. A null assignment only means the next read builds a fresh default. The flags are plain
 * bools and start false, and the FontSettings properties are plain auto-properties with no
 * default.
 */
using System.Xml.Serialization;

namespace LorroTra
{
    public class JobOfferPrintingSettings
    {
        private Margins margins;
        /// <summary>
        /// Lazily created, so callers can set margin values without constructing a Margins first.
        /// </summary>
        public Margins Margins { get { return margins ?? (margins = new Margins()); } set { margins = value; } }

        private bool footerEnabled;
        public bool FooterEnabled { get { return footerEnabled; } set { footerEnabled = value; } }

        private TextDictionary footerText;
        /// <summary>
        /// Footer text is kept independently of FooterEnabled, so turning the footer off and on
        /// again keeps its text.
        /// </summary>
        public TextDictionary FooterText { get { return footerText ?? (footerText = new TextDictionary()); } set { footerText = value; } }

        private bool headerEnabled;
        public bool HeaderEnabled { get { return headerEnabled; } set { headerEnabled = value; } }

        private TextDictionary headerText;
        public TextDictionary HeaderText { get { return headerText ?? (headerText = new TextDictionary()); } set { headerText = value; } }

        private bool offeredPositionEnabled;
        /// <summary>
        /// Like every field flag below, this starts false, so a new settings object prints none of
        /// these sections until enabled.
        /// </summary>
        public bool OfferedPositionEnabled { get { return offeredPositionEnabled; } set { offeredPositionEnabled = value; } }

        private bool responsibilitiesEnabled;
        public bool ResponsibilitiesEnabled { get { return responsibilitiesEnabled; } set { responsibilitiesEnabled = value; } }

        private bool dateOfCommencementEnabled;
        public bool DateOfCommencementEnabled { get { return dateOfCommencementEnabled; } set { dateOfCommencementEnabled = value; } }

        private bool purposeEnabled;
        public bool PurposeEnabled { get { return purposeEnabled; } set { purposeEnabled = value; } }

        private bool employmentTypeEnabled;
        public bool EmploymentTypeEnabled { get { return employmentTypeEnabled; } set { employmentTypeEnabled = value; } }

        private bool salaryEnabled;
        public bool SalaryEnabled { get { return salaryEnabled; } set { salaryEnabled = value; } }

        private bool employerEnabled;
        public bool EmployerEnabled { get { return employerEnabled; } set { employerEnabled = value; } }

        private bool placeOfWorkEnabled;
        public bool PlaceOfWorkEnabled { get { return placeOfWorkEnabled; } set { placeOfWorkEnabled = value; } }

        private bool educationEnabled;
        public bool EducationEnabled { get { return educationEnabled; } set { educationEnabled = value; } }

        private bool applyingEnabled;
        public bool ApplyingEnabled { get { return applyingEnabled; } set { applyingEnabled = value; } }

        private bool contactPUPEnabled;
        public bool ContactPUPEnabled { get { return contactPUPEnabled; } set { contactPUPEnabled = value; } }

        private bool contactEmployerEnabled;
        public bool ContactEmployerEnabled { get { return contactEmployerEnabled; } set { contactEmployerEnabled = value; } }

        private bool iDEnabled;
        public bool IDEnabled { get { return iDEnabled; } set { iDEnabled = value; } }

        private bool positionIDEnabled;
        public bool PositionIDEnabled { get { return positionIDEnabled; } set { positionIDEnabled = value; } }

        /// <summary>
        /// Plain flag with no default other than false.
        /// </summary>
        private bool printLines;
        public bool PrintLines { get { return printLines; } set { printLines = value; } }

        private System.Drawing.Font footerFont;
        /// <summary>
        /// The first read builds Verdana 10 pt regular and stores it, so later reads return that
        /// same Font instance to every caller.
        /// </summary>
        public System.Drawing.Font FooterFont { get { return footerFont ?? (footerFont = new System.Drawing.Font("Verdana", 10, System.Drawing.FontStyle.Regular)); } set { footerFont = value; } }

        private System.Drawing.Font headerFont;
        public System.Drawing.Font HeaderFont { get { return headerFont ?? (headerFont = new System.Drawing.Font("Verdana", 10, System.Drawing.FontStyle.Regular)); } set { headerFont = value; } }

        private System.Drawing.Font captionFont;
        public System.Drawing.Font CaptionFont { get { return captionFont ?? (captionFont = new System.Drawing.Font("Verdana", 10, System.Drawing.FontStyle.Regular)); } set { captionFont = value; } }

        private System.Drawing.Font itemFont;
        public System.Drawing.Font ItemFont { get { return itemFont ?? (itemFont = new System.Drawing.Font("Verdana", 10, System.Drawing.FontStyle.Regular)); } set { itemFont = value; } }

        /// <summary>
        /// Unlike the Font properties above, these have no lazy default and stay null until
        /// assigned.
        /// </summary>
        public GDIFontSettings FooterFontSettings { get; set; }
        public int HeaderFontSettings { get; set; }
        public GDIFontSettings ItemFontSettings { get; set; }
        public GDIFontSettings LabelFontSettings { get; set; }
    }
}

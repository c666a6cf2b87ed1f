/*
 * Holds the settings of a job offers module: a multilingual URL, printing settings, a switch for
 * sending mail, flags that pick which offer details are shown on a button, and the settings for
 * which fields are shown. The three object-valued settings are created lazily, so readers always
 * get an instance, while the flags are plain fields with fixed defaults. The static constructor
 * validates the license once, before the type is first used.
 */
using System.Xml.Schema;
using System.Xml.Serialization;


namespace LorroTra
{
	[System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
  public class JobOffersModuleDefinition
  {
    private TextDictionary url = null;
    private JobOfferPrintingSettings printing = null;
    private bool sendMailEnabled = false;
    /// <summary>
    /// By default only the offered position and the offer description are shown on a button;
    /// salary, place of work and ID start hidden.
    /// </summary>
    private bool showOfferedPositionOnButton = true;
    private bool showOfferDescriptionOnButton = true;
    private bool showSalaryOnButton = false;
    private bool showPlaceOfWorkOnButton = false;
    private bool showIDOnButton = false;
    private JobOfferShowingFieldsSettings showingFields = null;

    public TextDictionary Url
    {
      // Assigning null through the setter does not stick: the next read creates and stores a fresh
      // empty dictionary.
      get
      {
        if (url == null) url = new TextDictionary();
        return url;
      }
      set { url = value; }
    }

    public JobOfferPrintingSettings Printing
    {
      get
      {
        if (printing == null) printing = new JobOfferPrintingSettings();
        return printing;
      }
      set { printing = value; }
    }

    public bool SendMailEnabled
    {
      get { return sendMailEnabled; }
      set { sendMailEnabled = value; }
    }

    public bool ShowOfferedPositionOnButton
    {
      get { return showOfferedPositionOnButton; }
      set { showOfferedPositionOnButton = value; }
    }

    public bool ShowOfferDescriptionOnButton
    {
      get { return showOfferDescriptionOnButton; }
      set { showOfferDescriptionOnButton = value; }
    }

    public bool ShowSalaryOnButton
    {
      get { return showSalaryOnButton; }
      set { showSalaryOnButton = value; }
    }

    public bool ShowPlaceOfWorkOnButton
    {
      get { return showPlaceOfWorkOnButton; }
      set { showPlaceOfWorkOnButton = value; }
    }

    public bool ShowIDOnButton
    {
      get { return showIDOnButton; }
      set { showIDOnButton = value; }
    }

    public JobOfferShowingFieldsSettings ShowingFields
    {
      get
      {
        if (showingFields == null) showingFields = new JobOfferShowingFieldsSettings();
        return showingFields;
      }
      set { showingFields = value; }
    }

    /// <summary>
    /// LicenseManager.Validate throws a LicenseException if the license provider grants no valid
    /// license, so the type cannot be constructed without one.
    /// </summary>
    static JobOffersModuleDefinition()
    {
      System.ComponentModel.LicenseManager.Validate(typeof(JobOffersModuleDefinition));
    }

    public JobOffersModuleDefinition()
      : base()
    {
    }
  }
}

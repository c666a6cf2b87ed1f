/*
 * Observable MailInfo list whose static constructor validates the license once; failure makes
 * every use of the type throw.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net.Mail;

namespace LorroTra
{
  [LicenseProvider(typeof(Protection.LicenseProvider))]
  public class MailInfoCollection : ObservableCollection<MailInfo>
  {
    static MailInfoCollection()
    {
      LicenseManager.Validate(typeof(MailInfoCollection));
    }

    public MailInfoCollection() : base()
    {
    }
  }
}

/*
 * Pairs an SMTPServer with an email string as read-write properties. Loading the type runs
 * LicenseManager.Validate in the static constructor, so the type cannot be used without a license.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class SendJobOfferModuleDefinition
    {
        SMTPServer smtp;
        /// <summary>
        /// Starts empty, but the setter stores null as given.
        /// </summary>
        string email = "";

        #region Accessors
        public SMTPServer Smtp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Created on first read, so Smtp never returns null; after null is assigned, the
                // next read creates a fresh SMTPServer.
                if (smtp == null) smtp = new SMTPServer();
                return smtp;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                smtp = value;
            }
        }
        public string Email
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return email;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                email = value;
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        static SendJobOfferModuleDefinition()
        {
            LicenseManager.Validate(typeof(SendJobOfferModuleDefinition));
        }
    }
}

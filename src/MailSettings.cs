using System.Collections.Generic;

namespace LorroTra
{
    /// <summary>
    /// The mail part of the settings: the SMTP server mail goes out by, what every sent mail
    /// carries (an additional message and attachments), the camera and countdown of the photo
    /// modules, the postcards, and the mail providers of the read-mail module.
    /// </summary>
    public class MailSettings
    {
        private SMTPServer smtpServer = null;
        private TextDictionary additionalMessage = null;
        private List<string> attachments = null;
        private PostcardsSettings postcards = null;
        private List<MailProvider> mailProviders = null;

        public SMTPServer SMTPServer
        {
            get { if (smtpServer == null) smtpServer = new SMTPServer(); return smtpServer; }
            set { smtpServer = value; }
        }

        public TextDictionary AdditionalMessage
        {
            get { if (additionalMessage == null) additionalMessage = new TextDictionary(); return additionalMessage; }
            set { additionalMessage = value; }
        }

        public List<string> Attachments
        {
            get { if (attachments == null) attachments = new List<string>(); return attachments; }
            set { attachments = value; }
        }

        public PostcardsSettings Postcards
        {
            get { if (postcards == null) postcards = new PostcardsSettings(); return postcards; }
            set { postcards = value; }
        }

        public List<MailProvider> MailProviders
        {
            get { if (mailProviders == null) mailProviders = new List<MailProvider>(); return mailProviders; }
            set { mailProviders = value; }
        }

        public bool UserPOP3ServerEnabled { get; set; }

        public bool ShowMailPrintEnabled { get; set; }

        public bool CameraEnabled { get; set; }

        public int CameraDeviceIndex { get; set; }

        public bool CountdownEnabled { get; set; }

        public int CountdownSeconds { get; set; }

        public bool CountdownBeep { get; set; }

        /// <summary>
        /// The files of the user area the mail settings name: the attachments.
        /// </summary>
        public List<string> GetUserFiles()
        {
            List<string> result = new List<string>();
            foreach (string file in Attachments)
            {
                if (App.IsUserFilePath(file)) result.Add(App.GetAbsoluteFilePath(file));
            }
            return result;
        }
    }
}

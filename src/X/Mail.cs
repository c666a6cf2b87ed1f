/*
 * Handles the application's outgoing mail. It parses mailto links, validates address lists and
 * sends HTML mail over SMTP through Chilkat's MailMan. It also has a deferred path: messages are
 * written as .eml files into App.Folders.Mails, and SendEml sends one of them later. The direct
 * senders take an SMTPServer argument, while SendEml reads App.Settings.Mail.SMTPServer, so queued
 * mail uses whatever server is configured at send time. Each sender unlocks the Chilkat component
 * first and decrypts the stored SMTP password just before connecting.
 */
using System;

namespace LorroTra.X
{
    public static class Mail
    {

        public static bool GetMailParts(string url, ref string from, ref string to, ref string subject, ref string body)
        {
            if (string.IsNullOrWhiteSpace(url))
                return false;
            try
            {
                Uri u = new Uri(url);

                if (!u.Scheme.Equals("mailto"))
                    return false;
                // GetLeftPart(Query) drops any fragment, and Substring(7) removes the seven
                // characters of "mailto:".
                string s = u.GetLeftPart(System.UriPartial.Query);
                //mailto:address?subject=voici%20le%20subject%20de%20l'email&body=voici%20le%20corps%20de%20l'email 
                s = s.Substring(7);

                string[] sa = s.Split('?');
                // The address before the first '?' is kept as written and is not unescaped, unlike
                // the query values.
                if (0 < sa.Length)
                    to = sa[0];

                if (1 < sa.Length)
                {
                    sa = sa[1].Split('&');

                    foreach (string p in sa)
                    {
                        // A pair must split into exactly two pieces, so a value containing a raw
                        // '=' is skipped. Keys are matched case-sensitively, and unknown keys are
                        // ignored.
                        string[] sp = p.Split('=');
                        if (2 == sp.Length)
                        {
                            if (sp[0].Equals("from"))
                                from = Uri.UnescapeDataString(sp[1]);
                            else if (sp[0].Equals("subject"))
                                subject = Uri.UnescapeDataString(sp[1]);
                            else if (sp[0].Equals("body"))
                                body = Uri.UnescapeDataString(sp[1]);
                        }
                    }

                }
                return true;
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return false;
            }
        }

        /// <summary>
        /// Embeds the bytes as a related part named picture.jpg, which the HTML body shows through
        /// cid:picture.jpg, so the two names must stay equal. The message goes after a fixed French
        /// preamble.
        /// </summary>
        public static bool SendMailWithImage(SMTPServer smtp, string address, string fromName, string fromAddress,
            string subject, string message, byte[] bytes)
        {
            Chilkat.MailMan sender;
            Chilkat.Email email;

            try
            {
                sender = new Chilkat.MailMan();

                // If unlocking fails, the method returns false before any connection is made.
                bool success = sender.UnlockComponent(C.ChilkatCode.Mail);

                if (!success)
                    return false;

                sender.SmtpHost = smtp.Host;
                sender.SmtpUsername = smtp.User;
                sender.SmtpPassword = X.String.Decrypt(smtp.Password, C.A1.SMTPServer);
                sender.SmtpPort = smtp.Port;
                sender.SmtpSsl = smtp.SSL;
                email = new Chilkat.Email();


                // Set RelatedPart to work with the image:
                email.AddRelatedData2(bytes, "picture.jpg");

                string body = string.Format("<html><head>Montage automatique de la promotion du jour<p>Cette notification est généré automatiquement<p>{0}<body><br> <img src=\"cid:picture.jpg\" /></html></body>", message);

                email.SetHtmlBody(body);
                email.Subject = subject;
                // The address serves as both display name and address, and it is not split into
                // several recipients.
                email.AddTo(address, address);
                email.FromName = fromName;
                email.FromAddress = fromAddress;

                success = sender.SendEmail(email);

                return success;
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return false;
            }
        }

        /// <summary>
        /// Uses the same SMTP setup as SendMailWithImage but sends htmlBody unchanged, with no
        /// image.
        /// </summary>
        public static bool SendHtmlMail(SMTPServer smtp, string address, string fromName, string fromAddress, string subject, string htmlBody)
        {
            Chilkat.MailMan sender;
            Chilkat.Email email;

            try
            {
                sender = new Chilkat.MailMan();

                bool success = sender.UnlockComponent(C.ChilkatCode.Mail);

                if (!success)
                    return false;

                sender.SmtpHost = smtp.Host;
                sender.SmtpUsername = smtp.User;
                sender.SmtpPassword = X.String.Decrypt(smtp.Password, C.A1.SMTPServer);
                sender.SmtpPort = smtp.Port;
                sender.SmtpSsl = smtp.SSL;
                email = new Chilkat.Email();

                email.SetHtmlBody(htmlBody);
                email.Subject = subject;
                email.AddTo(address, address);
                email.FromName = fromName;
                email.FromAddress = fromAddress;

                success = sender.SendEmail(email);

                return success;
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return false;
            }
        }  

        public static bool IsValidEmailsList(string strIn)
        {
            if (String.IsEmpty(strIn))
                return false;

            bool b = true;

            string[] sa = strIn.Split(new char[] { ' ', ',', ';' });

            foreach (string s in sa)
            {
                if (String.IsEmpty(s))
                    continue;

                if (!IsValideEmailUrl(s))
                {
                    b = false;
                    break;
                }
            }

            return b;
        }

        public static bool IsValideEmailUrl(string url)
        {
            if (String.IsEmpty(url))
                return false;
            try
            {

                // Expression régulière en dur
                return System.Text.RegularExpressions.Regex.IsMatch(url, @"^([a-zA-Z0-9_\-])([a-zA-Z0-9_\-\.]*)@(\[((25[0-5]|2[0-4][0-9]|1[0-9][0-9]|[1-9][0-9]|[0-9])\.){3}|((([a-zA-Z0-9\-]+)\.)+))([a-zA-Z]{2,}|(25[0-5]|2[0-4][0-9]|1[0-9][0-9]|[1-9][0-9]|[0-9])\])$");
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return false;
            }
        }

        /// <summary>
        /// Writes the mail as an .eml file in the mails folder for later sending by SendEml, rather
        /// than sending it now. It returns false when the folder could not be created.
        /// </summary>
        public static bool SaveMail(string address, string fromName, string fromAddress, string subject, string message)
        {
            Chilkat.Email email;

            email = new Chilkat.Email();

            email.Subject = subject;
            email.FromName = fromName;
            email.FromAddress = fromAddress;
            email.Body = message;

            // The extra text is appended after a newline, only when allowed and not empty.
            if (App.CanAddToMailAdditionalMessage)
            {
                string extraMessage = App.Settings.Mail.AdditionalMessage.Value;
                if (!String.IsEmpty(extraMessage))
                    email.Body = email.Body + "\n" + extraMessage;
            }

            // Each piece of the list becomes a recipient with an empty display name.
            string[] sa = address.Split(new char[] { ' ', ',', ';' });

            foreach (string s in sa)
                email.AddTo("", s);

            // Each configured attachment is added by file path.
            if (App.CanAddToMailAttachments)
            {
                foreach (string s in App.Settings.Mail.Attachments)
                {
                    email.AddFileAttachment(s);
                }
            }
          
            DateTime dt = DateTime.Now;

            // The file name uses local time with unpadded fields, down to milliseconds.
            string sdt = string.Format("{0}-{1}-{2}-{3}-{4}-{5}-{6}"
                , dt.Year
                , dt.Month
                , dt.Day
                , dt.Hour
                , dt.Minute
                , dt.Second
                , dt.Millisecond
                );

            string subFolder = string.Format(@"{0}.eml", sdt);

            string pathfile = System.IO.Path.Combine(App.Folders.Mails, subFolder);

            // A SaveEml exception is reported and yields false.
            if (IO.CreateDirectoryForFile(App.Folders.Mails, subFolder, false))
            {
                try
                {
                    email.SaveEml(pathfile);
                }
                catch (Exception ex)
                {
                    App.ReportException(ex);
                    return false;
                }
            }
            else
                return false;

            return true;
        }


        /// <summary>
        /// Works like SaveMail, but stores an HTML body and adds neither the additional message nor
        /// the attachments.
        /// </summary>
        public static bool SaveHtmlMail(string address, string fromName, string fromAddress, string subject, string message)
        {
            Chilkat.Email email;

            email = new Chilkat.Email();

            email.Subject = subject;
            email.FromName = fromName;
            email.FromAddress = fromAddress;
            email.SetHtmlBody (message);


            string[] sa = address.Split(new char[] { ' ', ',', ';' });

            foreach (string s in sa)
                email.AddTo("", s);

            DateTime dt = DateTime.Now;

            string sdt = string.Format("{0}-{1}-{2}-{3}-{4}-{5}-{6}"
                , dt.Year
                , dt.Month
                , dt.Day
                , dt.Hour
                , dt.Minute
                , dt.Second
                , dt.Millisecond
                );

            string subFolder = string.Format(@"{0}.eml", sdt);

            string pathfile = System.IO.Path.Combine(App.Folders.Mails, subFolder);

            if (IO.CreateDirectoryForFile(App.Folders.Mails, subFolder, false))
            {
                try
                {
                    email.SaveEml(pathfile);
                }
                catch (Exception ex)
                {
                    App.ReportException(ex);
                    return false;
                }
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Returns false when the file is missing, the component stays locked, or sending fails.
        /// </summary>
        public static bool SendEml(string filePath)
        {
            if (!IO.FileExists(filePath))
                return false;

            Chilkat.MailMan sender;
            Chilkat.Email email;

            sender = new Chilkat.MailMan();

            bool success = sender.UnlockComponent(C.ChilkatCode.Mail);

            if (!success)
                return false;

            sender.SmtpHost = App.Settings.Mail.SMTPServer.Host;
            sender.SmtpPort = App.Settings.Mail.SMTPServer.Port;
            sender.SmtpSsl = App.Settings.Mail.SMTPServer.SSL;

            // Credentials are set only when the configured server requires login.
            if (App.Settings.Mail.SMTPServer.LoginRequired)
            {
                sender.SmtpUsername = App.Settings.Mail.SMTPServer.User;
                sender.SmtpPassword = X.String.Decrypt(App.Settings.Mail.SMTPServer.Password, C.A1.SMTPServer);
            }

            email = new Chilkat.Email();

            success = email.LoadEml(filePath);

            success = sender.SendEmail(email);

            if (!success)
                return false;

            // The connection is closed only after a successful send, and the .eml file is left in
            // place.
            sender.CloseSmtpConnection();

            return true;
        }
    }
}

// Stand-in for Chilkat's MailMan: sends an Email through an SMTP server and reads a POP3 mailbox,
// handing on to MailKit (SmtpClient, Pop3Client). Only the members LorroTra calls. Like the
// library, its calls report failure by returning false or null rather than by throwing.
using System;
using System.Collections.Generic;
using MailKit.Net.Pop3;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;

namespace Chilkat
{
    public class MailMan
    {
        SmtpClient smtp;

        public string SmtpHost { get; set; }

        public int SmtpPort { get; set; } = 25;

        /// <summary>
        /// True: the connection is encrypted from the start (as on port 465).
        /// </summary>
        public bool SmtpSsl { get; set; }

        public string SmtpUsername { get; set; }

        public string SmtpPassword { get; set; }

        public string MailHost { get; set; }

        public int MailPort { get; set; } = 110;

        public bool PopSsl { get; set; }

        public string PopUsername { get; set; }

        public string PopPassword { get; set; }

        /// <summary>
        /// The stand-in needs no unlock code: any code unlocks it.
        /// </summary>
        public bool UnlockComponent(string unlockCode)
        {
            return true;
        }

        /// <summary>
        /// Connects (and logs in when a user name is set) on first use; the connection stays
        /// open until CloseSmtpConnection.
        /// </summary>
        public bool SendEmail(Email email)
        {
            if (email == null || string.IsNullOrEmpty(SmtpHost)) return false;
            try
            {
                if (smtp == null || !smtp.IsConnected)
                {
                    smtp = new SmtpClient();
                    smtp.Connect(SmtpHost, SmtpPort, SmtpSsl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTlsWhenAvailable);
                    if (!string.IsNullOrEmpty(SmtpUsername))
                        smtp.Authenticate(SmtpUsername, SmtpPassword ?? "");
                }
                smtp.Send(email.ToMimeMessage());
                return true;
            }
            catch (Exception)
            {
                CloseSmtpConnection();
                return false;
            }
        }

        public bool CloseSmtpConnection()
        {
            if (smtp == null) return true;
            try
            {
                if (smtp.IsConnected) smtp.Disconnect(true);
            }
            catch (Exception)
            {
            }
            smtp.Dispose();
            smtp = null;
            return true;
        }

        /// <summary>
        /// The headers of every message in the mailbox (bodies are not read), or null on failure.
        /// </summary>
        public EmailBundle GetAllHeaders(int numBodyLines)
        {
            try
            {
                using (Pop3Client pop = ConnectPop())
                {
                    EmailBundle bundle = new EmailBundle();
                    IList<string> uids = pop.GetMessageUids();
                    for (int i = 0; i < pop.Count; i++)
                    {
                        MimeMessage headers = new MimeMessage();
                        headers.Headers.Clear();
                        foreach (Header header in pop.GetMessageHeaders(i))
                            headers.Headers.Add(header);
                        bundle.Add(new Email(headers, i < uids.Count ? uids[i] : null));
                    }
                    pop.Disconnect(true);
                    return bundle;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The whole message with this UIDL, or null when it is not on the server.
        /// </summary>
        public Email FetchEmail(string uidl)
        {
            try
            {
                using (Pop3Client pop = ConnectPop())
                {
                    IList<string> uids = pop.GetMessageUids();
                    int index = uids.IndexOf(uidl);
                    Email email = index < 0 ? null : new Email(pop.GetMessage(index), uidl);
                    pop.Disconnect(true);
                    return email;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        Pop3Client ConnectPop()
        {
            Pop3Client pop = new Pop3Client();
            pop.Connect(MailHost, MailPort, PopSsl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTlsWhenAvailable);
            pop.Authenticate(PopUsername ?? "", PopPassword ?? "");
            return pop;
        }
    }
}

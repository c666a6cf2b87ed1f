// Stand-in for Chilkat's Email class: one mail message, built from its parts or read from an .eml
// file or a POP3 server. The MIME work hands on to MimeKit. Only the members LorroTra calls.
using System;
using System.Collections.Generic;
using System.IO;
using MimeKit;

namespace Chilkat
{
    public class Email
    {
        readonly List<MailboxAddress> to = new List<MailboxAddress>();
        readonly List<string> attachments = new List<string>();
        readonly List<KeyValuePair<string, byte[]>> related = new List<KeyValuePair<string, byte[]>>();
        string htmlBody;
        // A message read from a file or a server is sent and saved as it was read.
        MimeMessage loaded;

        public Email()
        {
        }

        internal Email(MimeMessage message, string uidl)
        {
            Read(message);
            Uidl = uidl;
        }

        public string Subject { get; set; }

        public string FromName { get; set; }

        public string FromAddress { get; set; }

        /// <summary>
        /// The whole From field, as "Name &lt;address&gt;".
        /// </summary>
        public string From
        {
            get { return new MailboxAddress(FromName ?? "", FromAddress ?? "").ToString(); }
        }

        /// <summary>
        /// The plain-text body.
        /// </summary>
        public string Body { get; set; }

        public DateTime EmailDate { get; private set; } = DateTime.Now;

        public string Uidl { get; private set; }

        public bool AddTo(string friendlyName, string emailAddress)
        {
            if (string.IsNullOrWhiteSpace(emailAddress)) return false;
            to.Add(new MailboxAddress(friendlyName ?? "", emailAddress.Trim()));
            loaded = null;
            return true;
        }

        /// <summary>
        /// Returns the attachment's content type, or null when the file does not exist.
        /// </summary>
        public string AddFileAttachment(string path)
        {
            if (!File.Exists(path)) return null;
            attachments.Add(path);
            loaded = null;
            return MimeTypes.GetMimeType(path);
        }

        /// <summary>
        /// Adds data the HTML body shows inline as cid:fileName.
        /// </summary>
        public string AddRelatedData2(byte[] data, string fileName)
        {
            related.Add(new KeyValuePair<string, byte[]>(fileName, data));
            loaded = null;
            return fileName;
        }

        public void SetHtmlBody(string html)
        {
            htmlBody = html;
            loaded = null;
        }

        public bool HasHtmlBody()
        {
            return htmlBody != null;
        }

        public string GetHtmlBody()
        {
            return htmlBody;
        }

        public bool HasPlainTextBody()
        {
            return Body != null;
        }

        public string GetPlainTextBody()
        {
            return Body;
        }

        public bool SaveEml(string path)
        {
            ToMimeMessage().WriteTo(path);
            return true;
        }

        public bool LoadEml(string path)
        {
            if (!File.Exists(path)) return false;
            try
            {
                Read(MimeMessage.Load(path));
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        internal MimeMessage ToMimeMessage()
        {
            if (loaded != null) return loaded;

            MimeMessage message = new MimeMessage();
            message.From.Add(new MailboxAddress(FromName ?? "", FromAddress ?? ""));
            message.To.AddRange(to);
            message.Subject = Subject ?? "";
            message.Date = EmailDate;

            BodyBuilder builder = new BodyBuilder();
            builder.TextBody = Body;
            builder.HtmlBody = htmlBody;
            foreach (KeyValuePair<string, byte[]> r in related)
                builder.LinkedResources.Add(r.Key, r.Value).ContentId = r.Key;
            foreach (string path in attachments)
                builder.Attachments.Add(path);
            message.Body = builder.ToMessageBody();
            return message;
        }

        void Read(MimeMessage message)
        {
            loaded = message;
            Subject = message.Subject;
            MailboxAddress from = null;
            foreach (MailboxAddress m in message.From.Mailboxes) { from = m; break; }
            FromName = from == null ? "" : from.Name;
            FromAddress = from == null ? "" : from.Address;
            to.Clear();
            to.AddRange(message.To.Mailboxes);
            Body = message.TextBody;
            htmlBody = message.HtmlBody;
            EmailDate = message.Date.LocalDateTime;
        }
    }
}

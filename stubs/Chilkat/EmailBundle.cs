// Stand-in for Chilkat's EmailBundle: the messages (or headers) MailMan read from a POP3 server.
using System.Collections.Generic;

namespace Chilkat
{
    public class EmailBundle
    {
        readonly List<Email> emails = new List<Email>();

        internal void Add(Email email)
        {
            emails.Add(email);
        }

        public int MessageCount
        {
            get { return emails.Count; }
        }

        public Email GetEmail(int index)
        {
            return index >= 0 && index < emails.Count ? emails[index] : null;
        }

        public void SortByDate(bool ascending)
        {
            emails.Sort((a, b) => ascending ? a.EmailDate.CompareTo(b.EmailDate) : b.EmailDate.CompareTo(a.EmailDate));
        }
    }
}

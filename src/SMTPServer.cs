/*
 * Holds the outgoing mail server settings and the mail address used with them. IsValid checks only
 * that address and the host name, and SendMailWithImage hands this whole object, along with the
 * message data, to X.Mail.SendMailWithImage and returns that call's result.
 */
namespace LorroTra
{
    public class SMTPServer
    {
        private string mHost = null;
        public string Host
        {
            get
            {
                return mHost;
            }

            set
            {
                mHost = value;
            }
        }

        /// <summary>
        /// Defaults to 25 when nothing else is assigned.
        /// </summary>
        private int mPort = 25;
        public int Port
        {
            get
            {
                return mPort;
            }

            set
            {
                mPort = value;
            }
        }
        
        private bool mSSL = false;
        public bool SSL
        {
            get
            {
                return mSSL;
            }

            set
            {
                mSSL = value;
            }
        }
        
        private string mUser = null;
        public string User
        {
            get
            {
                return mUser;
            }

            set
            {
                mUser = value;
            }
        }
        
        private string mPassword = null;
        public string Password
        {
            get
            {
                // Unlike the other string settings, Password never reads as null: it reads as an
                // empty string when unset or when null has been assigned.
                if (mPassword == null) mPassword = "";
                return mPassword;
            }

            set
            {
                mPassword = value;
            }
        }
        
        private string mAddress = null;
        public string Address
        {
            get
            {
                return mAddress;
            }

            set
            {
                mAddress = value;
            }
        }

        private bool mLoginRequired = false;
        public bool LoginRequired
        {
            get
            {
                return mLoginRequired;
            }

            set
            {
                mLoginRequired = value;
            }
        }

        /// <summary>
        /// Computed from other properties, so it is excluded from Json.NET serialization and is not
        /// stored with the settings.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsValid
        {
            get
            {
                // Only Address and Host are checked; Port, SSL, User, Password and LoginRequired
                // have no effect on the result.
                if (!X.Mail.IsValideEmailUrl(Address) || !X.Internet.IsValidHostName(Host)) return false;

                return true;
            }
        }

        public bool SendMailWithImage(string address, string fromName, string fromAddress, string subject, string message, byte[] bytes)
        {
            return X.Mail.SendMailWithImage(this, address, fromName, fromAddress, subject, message, bytes);
        }

        
    }
}

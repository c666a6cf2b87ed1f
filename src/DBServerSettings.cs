/*
 * Groups four optional overrides (server, database name, user and password), each a
 * ServerSettingsItem, and reports whether any of them is switched on. Every getter creates its
 * item on first read, so callers can set Enabled or Text straight away without checking for null.
 */
using System.Xml.Serialization;

namespace LorroTra
{
    public class DBServerSettings
    {
        private ServerSettingsItem _server = null;
        private ServerSettingsItem _dbname = null;
        private ServerSettingsItem _user = null;
        private ServerSettingsItem _password = null;
        /// <summary>
        /// Assigning null is allowed; the next read then replaces it with a fresh, disabled item,
        /// as with the other three properties.
        /// </summary>
        public ServerSettingsItem Server
        {
            get
            {
                if (_server == null) _server = new ServerSettingsItem();

                return _server;
            }
            set { _server = value; }
        }
        public ServerSettingsItem DBName
        {
            get
            {
                if (_dbname == null) _dbname = new ServerSettingsItem();

                return _dbname;
            }
            set { _dbname = value; }
        }
        public ServerSettingsItem User
        {
            get
            {
                if (_user == null) _user = new ServerSettingsItem();

                return _user;
            }
            set { _user = value; }
        }
        public ServerSettingsItem Password
        {
            get
            {
                if (_password == null) _password = new ServerSettingsItem();

                return _password;
            }
            set { _password = value; }
        }

        /// <summary>
        /// True when at least one item is enabled; reading it also creates any item still missing,
        /// since it goes through the lazy getters.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return (Server.Enabled || DBName.Enabled || User.Enabled || Password.Enabled);
            }
        }
        

    }
}

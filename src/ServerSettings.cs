/*
 * Root settings object that holds the database and FTP server settings; each getter lazily creates
 * its part, so neither getter ever returns null, even right after null was assigned.
 */
namespace LorroTra
{
    public class ServerSettings
    {
        private DBServerSettings _db = null;
        private FTPServerSettings _ssuploader = null;
        public DBServerSettings DBServer
        {
            get
            {
                if (_db == null) _db = new DBServerSettings();

                return _db;
            }
            set { _db = value; }
        }
        public FTPServerSettings FTPServer
        {
            get
            {
                if (_ssuploader == null) _ssuploader = new FTPServerSettings();

                return _ssuploader;
            }
            set
            {
                _ssuploader = value;
            }
        }
    }

}

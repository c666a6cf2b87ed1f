using System.IO;

namespace LorroTra
{
    public class FTPSettings
    {
        private string _host;
        private string _userName;
        private string _password;
        private bool _passive;
        private int _port;
        private string _path;
        #region Public Properties
        /// <summary>
        /// Adresse du serveur
        /// </summary>
        public string Host
        {
            get
            {
                return _host;
            }
            set
            {
                _host = value;
            }
        }
        /// <summary>
        /// Nom d'utilisateur
        /// </summary>
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
            }
        }
        /// <summary>
        /// Mot de passe
        /// </summary>
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }
        /// <summary>
        /// Si cette valeur est à true, le mode de connexion est en Passive. Sinon, le mode de connexion est en Active
        /// </summary>
        public bool Passive
        {
            get
            {
                return _passive;
            }
            set
            {
                _passive = value;
            }
        }
        /// <summary>
        /// Port utilisé pour la communication
        /// </summary>
        public int Port
        {
            get
            {
                return _port;
            }
            set
            {
                _port = value;
            }
        }
        /// <summary>
        /// Répertoire racine du serveur
        /// </summary>
        public string Path
        {
            get
            {
                return _path;
            }
            set
            {
                _path = value;
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Port starts at 21, the standard FTP control port; the other fields stay at their
        /// defaults (null strings, active mode) until set.
        /// </summary>
        public FTPSettings()
        {
            Port = 21;
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Envoie un tableau de butes sur l'emplacement FTP distant
        /// </summary>
        /// <param name="remoteFileName">Nom du fichier stocké sur le serveur FTP</param>
        /// <param name="bytes"></param>
        public bool Send(string remoteFileName, byte[] bytes)
        {
            // Sending is delegated with this whole settings object, so host, credentials, mode,
            // port and path must be set before calling; the returned flag is passed back
            // unchanged.
            return X.Ftp.SendToFtp(this, remoteFileName, bytes);
        }
        #endregion
    }
}

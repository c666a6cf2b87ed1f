using System.Collections.Generic;

namespace LorroTra
{
    /// <summary>
    /// Paramètres du navigateur
    /// </summary>
    public class WebExplorerSettings
    {
        bool showScriptErrors;
        /// <summary>
        /// Affichage des erreurs scripts
        /// </summary>
        public bool ShowScriptErrors
        {
            get { return this.showScriptErrors; }
            set { this.showScriptErrors = value; }
        }

        bool showContextMenu;
        /// <summary>
        /// Affichage du menu contextuel
        /// </summary>
        public bool ShowContextMenu
        {
            get { return this.showContextMenu; }
            set { this.showContextMenu = value; }
        }

        int maxTabs;
        /// <summary>
        /// Nombre maximum d'onglets
        /// </summary>
        public int MaxTabs
        {
            get
            {
                // Reads never return less than 1; a stored value below 1 is raised to 1 and kept.
                if (this.maxTabs < 1) this.maxTabs = 1;
                return this.maxTabs;
            }
            set
            {
                if (this.maxTabs < 1) this.maxTabs = 1;
                this.maxTabs = value;
            }
        }

        bool lastTabClose;
        /// <summary>
        /// La dernière page peut-elle être fermée ?
        /// </summary>
        public bool LastTabClose
        {
            get { return lastTabClose; }
            set { lastTabClose = value; }
        }

        WebExplorerNewWindowPolicy newWindowPolicy;
        /// <summary>
        /// Si le explorateur doit autoriser des fenêtres volantes
        /// </summary>
        public WebExplorerNewWindowPolicy NewWindowPolicy
        {
            get { return newWindowPolicy; }
            set { newWindowPolicy = value; }
        }

        List<string> newWindowPolicyExceptions;
        /// <summary>
        /// Liste des exceptions de la politique d'ouverture de nouvelles fenêtres
        /// </summary>
        public List<string> NewWindowPolicyExceptions
        {
            get
            {
                // The getter never returns null: a null field, including one set through the
                // setter, is replaced by an empty list on the next read.
                if (newWindowPolicyExceptions == null) newWindowPolicyExceptions = new List<string>(); 
                return newWindowPolicyExceptions;
            }
            set
            {
                // The caller's list is stored by reference, so later changes to that list show up
                // here.
                newWindowPolicyExceptions = value;
            }
        }

        bool refreshAfterZoom;
        /// <summary>
        /// Si la page doit etre rafraichie apre sun zoom avant ou arrière.
        /// </summary>
        public bool RefreshAfterZoom
        {
            get { return refreshAfterZoom; }
            set { refreshAfterZoom = value; }
        }

        bool browserTextBarVisible;
        /// <summary>
        /// Afficher ou non la barre de réduction.
        /// </summary>
        public bool BrowserTextBarVisible
        {
            get { return browserTextBarVisible; }
            set { browserTextBarVisible = value; }
        }

        bool browserAddressBarVisible;
        /// <summary>
        /// Afficher ou non la barre d'adresse.
        /// </summary>
        public bool BrowserAddressBarVisible
        {
            get { return browserAddressBarVisible; }
            set { browserAddressBarVisible = value; }
        }

        bool browserSearchBarVisible;
        /// <summary>
        /// Afficher ou non la barre de recherche.
        /// </summary>
        public bool BrowserSearchBarVisible
        {
            get { return browserSearchBarVisible; }
            set { browserSearchBarVisible = value; }
        }


        WebSearchProvider searchProvider;
        /// <summary>
        /// Fournisseur du moteur de recherche.
        /// </summary>
        public WebSearchProvider SearchProvider
        {
            get { return this.searchProvider; }
            set { this.searchProvider = value; }
        }


        WebFilter filter;
        /// <summary>
        /// Paramétrage des filtres d'url
        /// </summary>
        public WebFilter Filter
        {
            get
            {
                // Same lazy rule as the exceptions list: assigning null gives a fresh default
                // WebFilter on the next read.
                if (filter == null) filter = new WebFilter(); 
                return filter;
            }
            set
            {
                filter = value;
            }
        }

        WebFavorites favorites;
        /// <summary>
        /// Liste des fichiers de favoris
        /// </summary>
        public WebFavorites Favorites
        {
            get
            {
                // Never null on read; an empty instance is created on first access.
                if (favorites == null) favorites = new WebFavorites();
                return favorites;
            }
            set
            {
                this.favorites = value;
            }
        }

        bool canSendMail;
        /// <summary>
        /// Affichage du menu d'envoi par mail.
        /// </summary>
        public bool CanSendMail
        {
            get { return canSendMail; }
            set { canSendMail = value; }
        }

        bool disableEditMailAddress;
        /// <summary>
        /// Editer l'adresse du mail est-elle autorisé ?
        /// </summary>
        public bool DisableEditMailAddress
        {
            get { return this.disableEditMailAddress; }
            set { this.disableEditMailAddress = value; }
        }

        bool showPdfPopup;
        /// <summary>
        /// Affichage du popup d'information lorsqu'on télécharge une page pdf, nombre de pages, etc...
        /// </summary>
        public bool ShowPdfPopup
        {
            get { return this.showPdfPopup; }
            set { this.showPdfPopup = value; }
        }

        bool hideTabs;
        /// <summary>
        /// Masquer la barre des onglets lorsqu'il n'y a qu'un seul onglets visible ?
        /// </summary>
        public bool HideTabs
        {
            get { return hideTabs; }
            set { hideTabs = value; }
        }

        WebExplorerApplications apps;
        /// <summary>
        /// Applications html
        /// </summary>
        public WebExplorerApplications Apps
        {
            get
            {
                // Never null on read, which GetUserFiles relies on.
                if (apps == null) apps = new WebExplorerApplications();
                return apps;
            }
            set
            {
                apps = value;
            }
        }

        /// <summary>
        /// Collects favorites files first, then app files, keeping duplicates; reading Favorites
        /// and Apps creates them if unset.
        /// </summary>
        public List<string> GetUserFiles()
        {
            List<string> filelist = new List<string>();
            filelist.AddRange(this.Favorites.GetUserFiles());
            filelist.AddRange(this.Apps.GetUserFiles());
            return filelist;
        }

        /// <summary>
        /// Defaults: five tabs, all three browser bars shown, refresh after zoom, PDF popup on, new
        /// windows allowed, search with Google.
        /// </summary>
        public WebExplorerSettings()
        {
            showScriptErrors = false;
            showContextMenu = false;
            // Five tabs by default; MaxTabs still raises anything below 1 when read.
            maxTabs = 5;
            lastTabClose = false;
            newWindowPolicy = WebExplorerNewWindowPolicy.Enabled;
            // The exceptions list, filter, favorites and apps stay null until first read, when
            // their getters create empty defaults.
            newWindowPolicyExceptions = null;
            refreshAfterZoom = true;
            browserTextBarVisible = true;
            browserAddressBarVisible = true;
            browserSearchBarVisible = true;
            searchProvider = WebSearchProvider.Google;
            filter = null;
            favorites = null;
            canSendMail = false;
            disableEditMailAddress = false;
            showPdfPopup = true;
            hideTabs = false;
            apps = null;
        }
    }
}

/*
 * Loads job offers from a configured URL on a worker thread and shows each one as a list button,
 * filtered either by a name prefix or by an advanced search form. OnModuleLoaded calls
 * UpdateOffersListAsync, which shows the wait indicator and starts a thread running
 * UpdateOffersList. UpdateOffers parses the offers, gathers distinct values into four option lists
 * and queues the combo-box fills and the collection swap on the Dispatcher. RefreshShowOffersList
 * is queued after them, so it runs on the UI thread once the new collection is in place. The
 * option lists are written by the worker thread and read as combo-box sources on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Xml;
using System.Threading;

namespace LorroTra
{
    public partial class JobOffersModule : Module
    {
        #region Fields

        /// <summary>
        /// Distinct option values for the advanced-search combo boxes; built through the mode
        /// constructor, each of these four lists starts with one entry, which index 0 of its combo
        /// box treats as "no filter".
        /// </summary>
        private List<String> employmentTypes;
        private List<String> trades;
        private List<String> salarySystems;
        private List<String> educationLevels;

        #endregion

        #region Properties

        /// <summary>
        /// Created on first read, so the getter returns an empty list rather than null, even after
        /// the setter has been given null.
        /// </summary>
        private List<JobOfferXmlDefinition> jobOfferCollection = null;
        public List<JobOfferXmlDefinition> JobOfferCollection
        {
            get
            {
                if (jobOfferCollection == null)
                    jobOfferCollection = new List<JobOfferXmlDefinition>();
                return jobOfferCollection;
            }
            set { jobOfferCollection = value; }
        }

        public override ToolButtonCtrl MuteButton
        {
            get { return btnMute; }
        }

        public bool IsTradeEnabled
        {
            get
            {
                return (Boolean)GetValue(IsTradeEnabledProperty);
            }
            set { SetValue(IsTradeEnabledProperty, value); }
        }

        /// <summary>
        /// Defaults to false and is set to true by UpdateOffers when any loaded offer has a trade
        /// defined; it gates the trade criterion in AdvancedSearchOffersList and is passed on to
        /// the details window.
        /// </summary>
        public static readonly DependencyProperty IsTradeEnabledProperty =
            DependencyProperty.Register("IsTradeEnabled", typeof(Boolean), typeof(JobOffersModule), new PropertyMetadata(false));
        
        #endregion

        #region Ctor

        /// <summary>
        /// Creates the option lists before InitializeComponent and subscribes to language changes;
        /// DestroyModule removes that subscription.
        /// </summary>
        public JobOffersModule()
            : base()
        {
            employmentTypes = new List<String>();
            trades = new List<String>();
            salarySystems = new List<String>();
            educationLevels = new List<String>();

            InitializeComponent();

            App.AppLangChanged += AppLangChanged;
        }

        /// <summary>
        /// Seeds every option list with the same first text, which becomes the index-0 "no filter"
        /// choice selected by the Fill methods and by btnClear_Click.
        /// </summary>
        public JobOffersModule(ModuleMode mode)
            : this()
        {
            this.Mode = mode;
            tbMessage.Text = App.AppText(145524);
            employmentTypes.Add(App.AppText(145596));
            trades.Add(App.AppText(145596));
            salarySystems.Add(App.AppText(145596));
            educationLevels.Add(App.AppText(145596));
        }

        #endregion

        #region Module

        public override void UpdateLanguage()
        {
            base.UpdateLanguage();
        }

        public override bool CreateModule(ModuleDefinition moduleDefinition, ModuleSettings moduleSettings, bool canGoBack)
        {
            if (!base.CreateModule(moduleDefinition, moduleSettings, canGoBack))
                return false;

            // Outside design mode, the exit button is hidden when the module cannot navigate back.
            if (Mode != ModuleMode.Design && !CanGoBack)
                btnExit.Visibility = System.Windows.Visibility.Collapsed;

            // With the virtual keyboard off, the button is removed from the panel entirely;
            // otherwise it is only collapsed at runtime when the keyboard settings disable it.
            if (App.VirtualKeyboardEnabled == false)
            {
                pnlButtons.Children.Remove(btnKeyboard);
            }
            else
            {
                if (Mode != ModuleMode.Design)
                {
                    if (btnKeyboard.Visibility == System.Windows.Visibility.Visible)
                    {
                        if (App.Settings.Keyboard.Enabled == false)
                            btnKeyboard.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }

            // Design mode keeps the language and contrast buttons visible so they can still be
            // selected and edited.
            if (Mode != ModuleMode.Design)
            {
                if (App.Settings.Languages.CanShowLanguageButton == false)
                {
                    btnLanguage.Visibility = System.Windows.Visibility.Collapsed;
                }

                if (App.Skins.CanUseContrastSkin == false)
                {
                    btnEye.Visibility = System.Windows.Visibility.Collapsed;
                }
            }

            return true;
        }

        public override void InitModule()
        {
            base.InitModule();
        }

        public override void DestroyModule()
        {
            base.DestroyModule();
            App.AppLangChanged -= AppLangChanged;
        }

        public override void DesignerSelectUserControl(IControl control)
        {
            base.DesignerSelectUserControl(control);
            this._SelectedControl = control;
        }

        /// <summary>
        /// The offer list is loaded only once the module is loaded, and the loading itself runs off
        /// the UI thread.
        /// </summary>
        public override void OnModuleLoaded()
        {
            base.OnModuleLoaded();
            App.DoEvents();
            UpdateOffersListAsync();
        }

        #endregion

        /// <summary>
        /// In design mode, a click selects a control, and a second click on the already-selected
        /// control is raised with true. At runtime, the handler dispatches on which button sent the
        /// click, and menu buttons raise their configured action.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            if (Mode == ModuleMode.Design)
            {
                if (sender is IControl)
                {
                    if (sender == _SelectedControl)
                    { 
                        RaiseDesignModeControlClick(sender as Control, true);
                    }
                    else
                    {
                        _SelectedControl = sender as IControl;
                        RaiseDesignModeControlClick(sender as Control, false);
                    }
                }
            }
            else
            {
                if (sender == btnConfig)
                {
                    ExecuteConfig();
                }
                else if (sender == btnExit)
                {
                    ExecuteExit();
                }
                else if (sender == btnLanguage)
                {
                    ExecuteLanguage();
                }
                else if (sender == btnEye)
                {
                    SetContrastOrNoContrastSkin();
                }
                else if (sender == btnKeyboard)
                {
                    ShowOrHideKeyboard();
                }
                else if (sender is MenuButtonCtrl)
                {
                    RaiseAppAction((sender as MenuButtonCtrl).UserSettings.Action);
                }
            }
        }

        /// <summary>
        /// Tag holds the offer's Xml text set when the list was built; it is passed with the
        /// offer's job ID and module settings to the details window, parented to this module's
        /// window.
        /// </summary>
        private void ListButton_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as ListButtonCtrl;
            JobOfferDetailsWindow.ShowWindow((string)button.Tag, X.UI.GetParentWindow(this), ModuleDefinition.JobOffers, ModuleDefinition.Printer.Enabled, IsTradeEnabled, button.JobID);
        }

        /// <summary>
        /// Runs on the UI thread through the Dispatcher and selects the first entry, the "no
        /// filter" choice.
        /// </summary>
        private void FillEmploymentTypes()
        {
            cbAdvancedSearchRodzajZatrudnienia.ItemsSource = this.employmentTypes;
            cbAdvancedSearchRodzajZatrudnienia.SelectedIndex = 0;
        }

        private void FillTrades()
        {
            cbAdvancedSearchBranza.ItemsSource = this.trades;
            cbAdvancedSearchBranza.SelectedIndex = 0;
        }

        private void FillSalarySystems()
        {
            cbAdvancedSearchWynagrodzenie.ItemsSource = this.salarySystems;
            cbAdvancedSearchWynagrodzenie.SelectedIndex = 0;
        }

        private void FillEducationLevels()
        {
            cbAdvancedSearchWyksztalcenie.ItemsSource = this.educationLevels;
            cbAdvancedSearchWyksztalcenie.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows the wait indicator before the worker thread starts; RefreshShowOffersList or
        /// AdvancedSearchOffersList hides it again.
        /// </summary>
        private void UpdateOffersListAsync()
        {
            tbMessage.Visibility = Visibility.Collapsed;
            wait.Visibility = Visibility.Visible;
            App.DoEvents();
            Thread thread = new Thread(UpdateOffersList);
            thread.Start();
        }

        /// <summary>
        /// Runs on the worker thread, so it touches no controls directly and hands the list rebuild
        /// to the Dispatcher. At the same Normal priority, this rebuild runs after the Fill and
        /// collection-swap work that UpdateOffers queued earlier.
        /// </summary>
        private void UpdateOffersList()
        {
            UpdateOffers();
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
            {
                RefreshShowOffersList();
                tbMessage.Visibility = Visibility.Collapsed;
            }
                    ));
        }

        /// <summary>
        /// Rebuilds all buttons from JobOfferCollection for the simple search. Names are kept when
        /// they start with the find text, ignoring case under the invariant culture; for example,
        /// "dri" keeps "Driver". Empty find text keeps every offer.
        /// </summary>
        private void RefreshShowOffersList()
        {
            spList.Children.Clear();

            string name = txtFind.Text;

            foreach (JobOfferXmlDefinition node in JobOfferCollection)
            {
                if (!X.String.IsEmpty(name) && !node.Name.StartsWith(name, true, System.Globalization.CultureInfo.InvariantCulture))
                    continue;

                ListItemDefinition listDef = ListItemDefinition.CreateObject(node.Name, node.Description);
                // Offers for which no list item can be created get no button.
                if (listDef == null)
                    continue;

                ListButtonCtrl btn = new ListButtonCtrl(listDef, node, ModuleDefinition);
                btn.SetResourceReference(StyleProperty, "LorroTra.Module.JobOffer.Resource.Style.ListButton");
                // ListButton_Click reads this Tag to open the details window.
                btn.Tag = node.Xml;
                btn.SubCaptionVisible = ModuleDefinition.JobOffers.ShowOfferDescriptionOnButton;
                btn.Click += new RoutedEventHandler(ListButton_Click);

                spList.Children.Add(btn);
            }

            wait.Visibility = Visibility.Collapsed;
            // The "no offers" message appears only when no button was added.
            tbMessage.Visibility = spList.Children.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Applies each filled-in criterion in turn, and the first mismatch skips the offer. A
        /// combo box at index 0, empty text, or a None enum value means that criterion is ignored.
        /// </summary>
        private void AdvancedSearchOffersList()
        {
            spList.Children.Clear();

            foreach (JobOfferXmlDefinition node in JobOfferCollection)
            {
                if (!X.String.IsEmpty(txtAdvancedSearchStanowisko.Text) && !node.Name.StartsWith(txtAdvancedSearchStanowisko.Text, true, System.Globalization.CultureInfo.InvariantCulture))
                    continue;
                // The trade criterion applies only when some offer defines a trade, and it matches
                // by prefix, ignoring case.
                if (IsTradeEnabled && cbAdvancedSearchBranza.SelectedIndex != 0 && !node.JobOffer.Trade.StartsWith(cbAdvancedSearchBranza.Text, true, System.Globalization.CultureInfo.InvariantCulture))
                    continue;
                // A place text is given, so offers with no place are excluded. The place field is
                // split on semicolons and each part is trimmed; for example, in "A; Bx", "B"
                // matches the second part.
                if (!X.String.IsEmpty(txtAdvancedSearchLokalizacja.Text))
                {
                    if (String.IsNullOrWhiteSpace(node.JobOffer.MiejsceWykonywaniaPracy))
                        continue;
                    String[] lMiejsce = node.JobOffer.MiejsceWykonywaniaPracy.Split(";".ToCharArray());
                    Boolean isMiejsce = false;
                    foreach (String wMiejsce in lMiejsce)
                    {
                        if (wMiejsce.Trim().StartsWith(txtAdvancedSearchLokalizacja.Text, true, System.Globalization.CultureInfo.InvariantCulture))
                            isMiejsce = true;
                    }
                    if (!isMiejsce)
                        continue;
                }
                // The offer is kept if any of its required education entries equals the selected
                // level, ignoring case.
                if (cbAdvancedSearchWyksztalcenie.SelectedIndex != 0)
                {
                    Boolean isWyksztalcenie = false;
                    foreach (JobOfferDefinition_Wymagania_WymaganeWyksztalcenie item in node.JobOffer.Wymagania.WymaganeWyksztalcenieList)
                    {
                        if (X.String.AreEqual(cbAdvancedSearchWyksztalcenie.Text, item.PoziomWyksztalcenia, true))
                            isWyksztalcenie = true;
                    }
                    if (!isWyksztalcenie)
                        continue;
                }
                if (cbAdvancedSearchRodzajZatrudnienia.SelectedIndex != 0)
                {
                    if (String.IsNullOrWhiteSpace(node.JobOffer.RodzajZatrudnienia))
                        continue;
                    if (!X.String.AreEqual(node.JobOffer.RodzajZatrudnienia,cbAdvancedSearchRodzajZatrudnienia.Text, true))
                        continue;      
                }
                // The salary system must equal the selected one. Both amounts are parsed with a
                // fallback of 0 and truncated to int, and offers with neither amount above zero
                // are excluded. The larger amount must reach the entered value: with 3000 and
                // 4500, an entry of 4000 keeps the offer and 5000 drops it.
                if (cbAdvancedSearchWynagrodzenie.SelectedIndex != 0)
                {
                    if (!X.String.AreEqual(node.JobOffer.Wynagrodzenie.SystemWynagrodzenia, cbAdvancedSearchWynagrodzenie.Text, true))
                        continue;
                    int od = (int)Conv.ToDouble(node.JobOffer.Wynagrodzenie.KwotaWynagrodzeniaOd, 0);
                    int to = (int)Conv.ToDouble(node.JobOffer.Wynagrodzenie.KwotaWynagrodzeniaDo, 0);
                    if (od <= 0 && to <= 0)
                        continue;
                    int kwota = Math.Max(to, od);
                    if (txtAdvancedSearchWynagrodzenie.Value > kwota)
                        continue;
                }
                // Full keeps offers whose value is blank or starts with "Cały". Any other choice
                // keeps only non-blank values that do not start with it. This StartsWith uses the
                // current culture and is case-sensitive.
                if (cbAdvancedSearchWymiarEtatu.SelectedEnumValue != WymiarZatrudnienia.None)
                {
                    if (cbAdvancedSearchWymiarEtatu.SelectedEnumValue == WymiarZatrudnienia.Full)
                    {
                        if (!String.IsNullOrWhiteSpace(node.JobOffer.WymiarZatrudn) && !node.JobOffer.WymiarZatrudn.StartsWith("Cały"))
                            continue;
                    }
                    else
                    {
                        if (String.IsNullOrWhiteSpace(node.JobOffer.WymiarZatrudn) || node.JobOffer.WymiarZatrudn.StartsWith("Cały"))
                            continue;
                    }
                }

                ListItemDefinition listDef = ListItemDefinition.CreateObject(node.Name, node.Description);
                if (listDef == null)
                    continue;

                ListButtonCtrl btn = new ListButtonCtrl(listDef, node, ModuleDefinition);
                btn.SetResourceReference(StyleProperty, "LorroTra.Module.JobOffer.Resource.Style.ListButton");
                btn.Tag = node.Xml;
                btn.SubCaptionVisible = ModuleDefinition.JobOffers.ShowOfferDescriptionOnButton;
                btn.Click += new RoutedEventHandler(ListButton_Click);

                spList.Children.Add(btn);
            }

            wait.Visibility = Visibility.Collapsed;
            tbMessage.Visibility = spList.Children.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Runs on the worker thread. Every control or dependency-property change is queued through
        /// the Dispatcher, and the new collection is built separately, then swapped in whole.
        /// </summary>
        private void UpdateOffers()
        {
            String offersUrl = App.GetUrl(this.ModuleDefinition.JobOffers.Url.Value);

            XmlDoc doc = new XmlDoc();
            doc.LoadFromUrl(offersUrl);

            // When the document has no root, nothing is queued from here, and UpdateOffersList
            // still rebuilds the list from the existing collection.
            if (doc.Root == null)
                return;

            XmlNodeList nodes = doc.Root.SelectNodes("Page");
            // Starts from a copy of the current collection, so the UI thread keeps reading the old
            // list until the queued assignment replaces it.
            List<JobOfferXmlDefinition> loaded = new List<JobOfferXmlDefinition>(JobOfferCollection);
            foreach (XmlNode node in nodes)
            {
                Boolean found;

                // Each "Page" node becomes an offer; nodes for which CreateObject returns null are
                // skipped.
                JobOfferXmlDefinition offer = JobOfferXmlDefinition.CreateObject(node, null);

                if (offer != null)
                {
                    loaded.Add(offer);

                    // Each option list gains a value only if no case-insensitive equal is already
                    // present, so the first spelling seen is the one shown.
                    foreach (JobOfferDefinition_Wymagania_WymaganeWyksztalcenie item in offer.JobOffer.Wymagania.WymaganeWyksztalcenieList)
                    {
                        if (!String.IsNullOrWhiteSpace(item.PoziomWyksztalcenia))
                        {
                            found = false;
                            foreach (String existing in educationLevels)
                            {
                                if (X.String.AreEqual(existing, item.PoziomWyksztalcenia, true))
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                                educationLevels.Add(item.PoziomWyksztalcenia);
                        }
                    }
                    
                    if (!String.IsNullOrWhiteSpace(offer.JobOffer.Trade))
                    {
                        found = false;
                        foreach (String existing in trades)
                        {
                            if (X.String.AreEqual(existing, offer.JobOffer.Trade, true))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                            trades.Add(offer.JobOffer.Trade);
                    }

                    // IsTradeEnabled is a dependency property, so it is set on the UI thread. It
                    // is only ever raised to true here, never reset.
                    if (offer.JobOffer.IsTradeDefined)
                        this.Dispatcher.BeginInvoke(new Action(() => { IsTradeEnabled = offer.JobOffer.IsTradeDefined; }));

                    if (!String.IsNullOrWhiteSpace(offer.JobOffer.RodzajZatrudnienia))
                    {
                        found = false;
                        foreach (String existing in employmentTypes)
                        {
                            if (X.String.AreEqual(existing, offer.JobOffer.RodzajZatrudnienia, true))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                            employmentTypes.Add(offer.JobOffer.RodzajZatrudnienia);
                    }

                    if (!String.IsNullOrWhiteSpace(offer.JobOffer.Wynagrodzenie.SystemWynagrodzenia))
                    {
                        found = false;
                        foreach (string existing in salarySystems)
                        {
                            if (X.String.AreEqual(existing, offer.JobOffer.Wynagrodzenie.SystemWynagrodzenia, true))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                            salarySystems.Add(offer.JobOffer.Wynagrodzenie.SystemWynagrodzenia);
                    }


                }
            }

            this.Dispatcher.BeginInvoke(new Action(FillEmploymentTypes));

            this.Dispatcher.BeginInvoke(new Action(FillTrades));

            this.Dispatcher.BeginInvoke(new Action(FillSalarySystems));

            this.Dispatcher.BeginInvoke(new Action(FillEducationLevels));

            // Sorted by Name on the worker thread before the swap, using culture-sensitive,
            // case-sensitive string.Compare.
            loaded.Sort(delegate(JobOfferXmlDefinition o1, JobOfferXmlDefinition o2) { return string.Compare(o1.Name, o2.Name); });
            this.Dispatcher.BeginInvoke(new Action(() => { JobOfferCollection = loaded; }));
        }

        /// <summary>
        /// Marking the event handled stops the default mouse handling, so focus is then given
        /// explicitly after the on-screen keyboard is set up for the edit box.
        /// </summary>
        private void txt_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            InitKeyboardFromEditBox();

            (sender as Control).Focus();
        }

        /// <summary>
        /// Rebuilds the simple-search list, so the buttons are created again after a language
        /// change.
        /// </summary>
        private void AppLangChanged(Lang currentLang)
        {
            RefreshShowOffersList();
        }

        private void txtFind_TextChanged(object sender, TextChangedEventArgs e)
        {
            RefreshShowOffersList();
        }

        /// <summary>
        /// Checking the box hides the results until Search is pressed; unchecking it returns to the
        /// simple name filter over the full collection.
        /// </summary>
        private void chbAdvancedSearch_Click(object sender, RoutedEventArgs e)
        {
            if (chbAdvancedSearch.IsChecked == true)
            {
                svList.Visibility = Visibility.Hidden;
            }
            else
            {
                RefreshShowOffersList();
                svList.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The results appear only after an explicit search, not as criteria change.
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            AdvancedSearchOffersList();
            svList.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Resets every advanced criterion to its "no filter" value. The arguments are unused,
        /// which lets chbAdvancedSearch_Checked call it with nulls.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            cbAdvancedSearchBranza.SelectedIndex = 0;
            txtAdvancedSearchLokalizacja.Text = null;
            cbAdvancedSearchRodzajZatrudnienia.SelectedIndex = 0;
            txtAdvancedSearchStanowisko.Text = null;
            cbAdvancedSearchWyksztalcenie.SelectedIndex = 0;
            cbAdvancedSearchWymiarEtatu.SelectedEnumValue = WymiarZatrudnienia.None;
            cbAdvancedSearchWynagrodzenie.SelectedIndex = 0;
            txtAdvancedSearchWynagrodzenie.Value = 0;
        }

        /// <summary>
        /// While advanced search is on, editing a criterion hides the earlier results, so they are
        /// never shown against changed criteria.
        /// </summary>
        private void cbAdvancedSearch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (chbAdvancedSearch.IsChecked == true)
            {
                svList.Visibility = Visibility.Hidden;
            }
        }

        private void txtAdvancedSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (chbAdvancedSearch.IsChecked == true)
            {
                svList.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Each time advanced search is switched on, it starts from cleared criteria.
        /// </summary>
        private void chbAdvancedSearch_Checked(object sender, RoutedEventArgs e)
        {
            btnClear_Click(null, null);
        }

   } 



}

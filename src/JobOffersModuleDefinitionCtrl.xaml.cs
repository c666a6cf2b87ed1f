/*
 * Binds the job-offers part of a ModuleDefinition to this editor control in both directions.
 * InitializeControl copies the URL text dictionary and the button and detail flags from
 * moduleDefinition.JobOffers into a textbox and checkboxes. UpdateDefinition writes the same
 * values back from those controls. InitializeStrings fills the title, group headers and checkbox
 * captions from App.ConfigText, and the constructor runs it once. The two transfer methods mirror
 * each other, so a flag added to one needs the same checkbox added to the other, or it will be
 * shown but never saved, or saved without being shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    /// <summary>
    /// Interaction logic for JobOffersModuleDefinitionCtrl.xaml
    /// </summary>
    public partial class JobOffersModuleDefinitionCtrl : UserControl
    {
        #region Constructors

        public JobOffersModuleDefinitionCtrl()
        {
            // InitializeComponent must come first because it creates the named elements from the
            // XAML, and InitializeStrings dereferences them; swapping these two calls would throw
            // a NullReferenceException.
            InitializeComponent();
            InitializeStrings();
        }

        #endregion
        
        #region Public methods

        /// <summary>
        /// Inicjalizuje wartości w kontrolkach na podstawie konfiguracji XML
        /// </summary>
        public void InitializeControl(ModuleDefinition moduleDefinition)
        {
            // A null definition leaves every control unchanged. JobOffers and
            // JobOffers.ShowingFields are not checked here and must be non-null, or the lines
            // below throw.
            if (moduleDefinition == null)
                return;

            // The textbox receives the result of X.Json.Clone, not the definition's own Url
            // object, and UpdateDefinition does the same in the other direction.
            btxtUrl.TextDictionary = X.Json.Clone<TextDictionary>(moduleDefinition.JobOffers.Url);
            // The checkboxes in this group correspond to the Show...OnButton flags and
            // SendMailEnabled; the group further down maps ShowingFields.
            chbOfferedPositionEnabled.IsChecked = moduleDefinition.JobOffers.ShowOfferedPositionOnButton;
            chbResponsibilitiesEnabled.IsChecked = moduleDefinition.JobOffers.ShowOfferDescriptionOnButton;
            // chbIDEnabled and chbIdentyfikator are separate settings: ShowIDOnButton and
            // ShowingFields.Identyfikator are stored independently, even though both checkboxes
            // take their caption from the same text key.
            chbIDEnabled.IsChecked = moduleDefinition.JobOffers.ShowIDOnButton;
            chbPlaceOfWorkEnabled.IsChecked = moduleDefinition.JobOffers.ShowPlaceOfWorkOnButton;
            chbSalaryEnabled.IsChecked = moduleDefinition.JobOffers.ShowSalaryOnButton;
            chbSendMail.IsChecked = moduleDefinition.JobOffers.SendMailEnabled;

            // Each ShowingFields flag has a checkbox of the same name with a chb prefix, so this
            // list and its counterpart in UpdateDefinition can be matched line by line.
            chbAplikowanie.IsChecked = moduleDefinition.JobOffers.ShowingFields.Aplikowanie;
            chbBranza.IsChecked = moduleDefinition.JobOffers.ShowingFields.Branza; 
            chbDataRozpoczecia.IsChecked = moduleDefinition.JobOffers.ShowingFields.DataRozpoczecia; 
            chbDataWygasniecia.IsChecked = moduleDefinition.JobOffers.ShowingFields.DataWygasniecia; 
            chbDataWykonania.IsChecked = moduleDefinition.JobOffers.ShowingFields.DataWykonania; 
            chbIdentyfikator.IsChecked = moduleDefinition.JobOffers.ShowingFields.Identyfikator; 
            chbInneWymagania.IsChecked = moduleDefinition.JobOffers.ShowingFields.InneWymagania; 
            chbKontaktPracodawca.IsChecked = moduleDefinition.JobOffers.ShowingFields.KontaktPracodawca; 
            chbKontaktPUP.IsChecked = moduleDefinition.JobOffers.ShowingFields.KontaktPUP; 
            chbMiejsceWykonywania.IsChecked = moduleDefinition.JobOffers.ShowingFields.MiejsceWykonywania; 
            chbPracodawca.IsChecked = moduleDefinition.JobOffers.ShowingFields.Pracodawca; 
            chbPrzeznaczenie.IsChecked = moduleDefinition.JobOffers.ShowingFields.Przeznaczenie; 
            chbRodzajZatrudnienia.IsChecked = moduleDefinition.JobOffers.ShowingFields.RodzajZatrudnienia;
            chbStanowiskoOferowane.IsChecked = moduleDefinition.JobOffers.ShowingFields.StanowiskoOferowane;
            chbWyksztalcenie.IsChecked = moduleDefinition.JobOffers.ShowingFields.Wyksztalcenie;
            chbWymaganeDokumenty.IsChecked = moduleDefinition.JobOffers.ShowingFields.WymaganeDokumenty;
            chbWymiarEtatu.IsChecked = moduleDefinition.JobOffers.ShowingFields.WymiarEtatu;
            chbWynagrodzenie.IsChecked = moduleDefinition.JobOffers.ShowingFields.Wynagrodzenie;
            chbZakresObowiazkow.IsChecked = moduleDefinition.JobOffers.ShowingFields.ZakresObowiazkow;
        }

        /// <summary>
        /// Aktualizuje definicję modułu na podstawie kontrolek
        /// </summary>
        public void UpdateDefinition(ModuleDefinition moduleDefinition)
        {
            // Uses the same guard as InitializeControl: a null definition is ignored, but a null
            // JobOffers or ShowingFields would throw.
            if (moduleDefinition == null)
                return;

            moduleDefinition.JobOffers.Url = X.Json.Clone<TextDictionary>(btxtUrl.TextDictionary);
            // IsChecked is a nullable bool, and .Value throws InvalidOperationException when it is
            // null. Every checkbox here must therefore be checked or unchecked, not indeterminate,
            // when this runs.
            moduleDefinition.JobOffers.ShowOfferedPositionOnButton = chbOfferedPositionEnabled.IsChecked.Value;
            moduleDefinition.JobOffers.ShowOfferDescriptionOnButton = chbResponsibilitiesEnabled.IsChecked.Value;
            moduleDefinition.JobOffers.ShowIDOnButton = chbIDEnabled.IsChecked.Value;
            moduleDefinition.JobOffers.ShowPlaceOfWorkOnButton = chbPlaceOfWorkEnabled.IsChecked.Value;
            moduleDefinition.JobOffers.ShowSalaryOnButton = chbSalaryEnabled.IsChecked.Value;
            moduleDefinition.JobOffers.SendMailEnabled = chbSendMail.IsChecked.Value;

            // These assignments match InitializeControl one for one, so loading a definition and
            // saving it straight back leaves every flag unchanged.
            moduleDefinition.JobOffers.ShowingFields.Aplikowanie = chbAplikowanie.IsChecked.Value;
            moduleDefinition.JobOffers.ShowingFields.Branza = chbBranza.IsChecked.Value;
            moduleDefinition.JobOffers.ShowingFields.DataRozpoczecia = chbDataRozpoczecia.IsChecked.Value;
            moduleDefinition.JobOffers.ShowingFields.DataWygasniecia = chbDataWygasniecia.IsChecked.Value;
            moduleDefinition.JobOffers.ShowingFields.DataWykonania = chbDataWykonania.IsChecked.Value;
            moduleDefinition.JobOffers.ShowingFields.Identyfikator = chbIdentyfikator.IsChecked.Value;
            moduleDefinition.JobOffers.ShowingFields.InneWymagania = chbInneWymagania.IsChecked.Value;
            moduleDefinition.JobOffers.ShowingFields.KontaktPracodawca = chbKontaktPracodawca.IsChecked.Value;
            moduleDefinition.JobOffers.ShowingFields.KontaktPUP = chbKontaktPUP.IsChecked.Value;
            moduleDefinition.JobOffers.ShowingFields.MiejsceWykonywania = chbMiejsceWykonywania.IsChecked.Value;
            moduleDefinition.JobOffers.ShowingFields.Pracodawca = chbPracodawca.IsChecked.Value;
            moduleDefinition.JobOffers.ShowingFields.Przeznaczenie = chbPrzeznaczenie.IsChecked.Value;
            moduleDefinition.JobOffers.ShowingFields.RodzajZatrudnienia = chbRodzajZatrudnienia.IsChecked.Value;
            moduleDefinition.JobOffers.ShowingFields.StanowiskoOferowane = chbStanowiskoOferowane.IsChecked.Value;
            moduleDefinition.JobOffers.ShowingFields.Wyksztalcenie = chbWyksztalcenie.IsChecked.Value;
            moduleDefinition.JobOffers.ShowingFields.WymaganeDokumenty = chbWymaganeDokumenty.IsChecked.Value;
            moduleDefinition.JobOffers.ShowingFields.WymiarEtatu=chbWymiarEtatu.IsChecked.Value;
            moduleDefinition.JobOffers.ShowingFields.Wynagrodzenie = chbWynagrodzenie.IsChecked.Value;
            moduleDefinition.JobOffers.ShowingFields.ZakresObowiazkow=chbZakresObowiazkow.IsChecked.Value;
        }

        /// <summary>
        /// Inicjalizuje teksty na kontrolkach
        /// </summary>
        public void InitializeStrings()
        {
            // Texts are fetched from App.ConfigText by numeric key, and each call assigns them
            // anew to the controls.
            tbTitle.Text = App.ConfigText(19700);
            tbUrl.Text = App.ConfigText(30010);
            gbButtonElements.Header = App.ConfigText(29964);
            // Button-element captions are lowercased and stripped of every colon, so a text such
            // as "Salary:" shows as "salary". ToLower follows the current culture.
            chbIDEnabled.Content = App.ConfigText(29414).ToLower().Replace(":", "");
            chbOfferedPositionEnabled.Content = App.ConfigText(30018).ToLower().Replace(":", "");
            chbPlaceOfWorkEnabled.Content = App.ConfigText(29668).ToLower().Replace(":", "");
            chbResponsibilitiesEnabled.Content = App.ConfigText(30282).ToLower().Replace(":", "");
            chbSalaryEnabled.Content = App.ConfigText(30198).ToLower().Replace(":", "");
            // The send-mail caption is used as it is, without lowercasing or removing colons.
            chbSendMail.Content = App.ConfigText(29528);

            gbDetails.Header = App.ConfigText(29394);
            // Here the colon is removed before lowercasing, the reverse of the button group.
            // Lowercasing leaves colons alone, so both orders give the same text. Keys 29414,
            // 30018, 29668, 30282 and 30198 also label the button checkboxes above, so each button
            // option reads the same as its matching detail field.
            chbAplikowanie.Content = App.ConfigText(29246).Replace(":", "").ToLower();
            chbBranza.Content = App.ConfigText(30636).Replace(":", "").ToLower();
            chbDataRozpoczecia.Content = App.ConfigText(29326).Replace(":", "").ToLower();
            chbDataWygasniecia.Content = App.ConfigText(30548).Replace(":", "").ToLower();
            chbDataWykonania.Content = App.ConfigText(29620).Replace(":", "").ToLower();
            chbIdentyfikator.Content = App.ConfigText(29414).Replace(":", "").ToLower();
            chbInneWymagania.Content = App.ConfigText(30372).Replace(":", "").ToLower();
            chbKontaktPracodawca.Content = App.ConfigText(29498).Replace(":", "").ToLower();
            chbKontaktPUP.Content = App.ConfigText(29590).Replace(":", "").ToLower();
            chbMiejsceWykonywania.Content = App.ConfigText(29668).Replace(":", "").ToLower();
            chbPracodawca.Content = App.ConfigText(29762).Replace(":", "").ToLower();
            chbPrzeznaczenie.Content = App.ConfigText(29840).Replace(":", "").ToLower();
            chbRodzajZatrudnienia.Content = App.ConfigText(29924).Replace(":", "").ToLower();
            chbStanowiskoOferowane.Content = App.ConfigText(30018).Replace(":", "").ToLower();
            chbWyksztalcenie.Content = App.ConfigText(30114).Replace(":", "").ToLower();
            chbWymaganeDokumenty.Content = App.ConfigText(30456).Replace(":", "").ToLower();
            chbWymiarEtatu.Content = App.ConfigText(30706).Replace(":", "").ToLower();
            chbWynagrodzenie.Content = App.ConfigText(30198).Replace(":", "").ToLower();
            chbZakresObowiazkow.Content = App.ConfigText(30282).Replace(":", "").ToLower();
        }
        #endregion
    }

}

/*
 * Holds one boolean switch for each field of a job offer, such as Branza or KontaktPUP, and every
 * switch starts as true. Callers clear the individual properties they want turned off, and the
 * object is otherwise just a plain settings holder.
 */
namespace LorroTra
{
    /// <summary>
    /// Each auto-property is independent; no property's value depends on or checks another's.
    /// </summary>
    public class JobOfferShowingFieldsSettings
    {
        public bool Branza { get; set; }
        public bool StanowiskoOferowane { get; set; }
        public bool ZakresObowiazkow { get; set; }
        public bool DataRozpoczecia { get; set; }
        public bool DataWygasniecia { get; set; }
        public bool Przeznaczenie { get; set; }
        public bool RodzajZatrudnienia { get; set; }
        public bool Wynagrodzenie { get; set; }
        public bool Pracodawca { get; set; }
        public bool MiejsceWykonywania { get; set; }
        public bool Wyksztalcenie { get; set; }
        public bool Aplikowanie { get; set; }
        public bool WymaganeDokumenty { get; set; }
        public bool KontaktPracodawca { get; set; }
        public bool KontaktPUP { get; set; }
        public bool Identyfikator { get; set; }
        public bool InneWymagania { get; set; }
        public bool WymiarEtatu { get; set; }
        public bool DataWykonania { get; set; }

        /// <summary>
        /// All nineteen switches are set to true, so a fresh instance leaves every field switched
        /// on until a caller turns some off.
        /// </summary>
        public JobOfferShowingFieldsSettings()
        {
            Branza = true;
            StanowiskoOferowane = true;
            ZakresObowiazkow = true;
            DataRozpoczecia = true;
            DataWygasniecia = true;
            Przeznaczenie = true;
            RodzajZatrudnienia = true;
            Wynagrodzenie = true;
            Pracodawca = true;
            MiejsceWykonywania = true;
            Wyksztalcenie = true;
            Aplikowanie = true;
            WymaganeDokumenty = true;
            KontaktPracodawca = true;
            KontaktPUP = true;
            Identyfikator = true;
            InneWymagania = true;
            WymiarEtatu = true;
            DataWykonania = true;
        }
    }
}

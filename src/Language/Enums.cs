namespace LorroTra.Language
{
    /// <summary>
    /// Texts named by enum values: Text gives the text of a value in the kiosk's language (its
    /// name when there is none).
    /// </summary>
    public static class Enums
    {
        /// <summary>
        /// The captions of a PlayerSyriuszItemCtrl.
        /// </summary>
        public enum PlayerSyriusz
        {
            Player_Uklad_Rzutnik_tytul,
            Player_Uklad_Rzutnik_podtytul
        }

        public static string Text<TEnum>(TEnum value)
        {
            return App.AppEnumText(value);
        }
    }
}

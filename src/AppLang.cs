namespace LorroTra
{
    /// <summary>
    /// One kiosk language as an item of a list (AppLanguages.AppLangList).
    /// </summary>
    public class AppLang
    {
        public Lang Lang { get; set; }

        public override string ToString()
        {
            return App.ConfigEnumText(Lang);
        }
    }
}

namespace LorroTra
{
    /// <summary>
    /// The languages of the texts (Dict keys by name); common is the text shared by every
    /// language, none is no language.
    /// </summary>
    public enum Lang
    {
        none,
        pl,
        en,
        ge,
        fr,
        es,
        it,
        ru,
        sk,
        cs,
        common
    }
}

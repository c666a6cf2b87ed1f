namespace LorroTra
{
    /// <summary>How WebFilter judges an address: not at all, by its block-list, or by its allow-list.</summary>
    public enum WebFilterMethod
    {
        None,
        BlackList,
        WhiteList
    }
}

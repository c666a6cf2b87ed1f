namespace LorroTra
{
    /// <summary>A favourite of the collection has changed.</summary>
    public delegate void WebFavoriteItemChangedDelegate(WebFavoriteItemCollection sender, WebFavoriteItem item);
}

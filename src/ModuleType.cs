namespace LorroTra
{
    /// <summary>
    /// The kinds of module a kiosk screen can be; saved by name in the settings.
    /// </summary>
    public enum ModuleType
    {
        None,
        Menu,
        GridMenu,
        List,
        WebPage,
        WebExplorer,
        DocViewer,
        VideoPlayer,
        FSVideoPlayer,
        PhotoGallery,
        PostCards,
        SendMail,
        ReadMail,
        JobOffers,
        SendJobOffer,
        URLButton
    }
}

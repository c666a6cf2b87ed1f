namespace LorroTra
{
    /// <summary>A page asks Chromium for a pop-up with url; returning true lets it open (ChromiumLifeSpanHandler).</summary>
    public delegate bool ChromiumBeforePopupDelegete(string url);
}

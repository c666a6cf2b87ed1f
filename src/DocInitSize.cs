namespace LorroTra
{
    /// <summary>
    /// The zoom a document opens with.
    /// </summary>
    public enum DocInitSize
    {
        ActualSize,
        FitPage,
        FitWidth
    }
}

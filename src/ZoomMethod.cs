namespace LorroTra
{
    /// <summary>One zoom step of a browser: larger, smaller, or back to actual size (None).</summary>
    public enum ZoomMethod
    {
        None,
        Increase,
        Decrease
    }
}

namespace LorroTra
{
    /// <summary>
    /// Working time of a job offer: any, full time or part time.
    /// </summary>
    public enum WymiarZatrudnienia
    {
        None,
        Full,
        Part
    }
}

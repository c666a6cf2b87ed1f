namespace LorroTra
{
    /// <summary>The direction of one scroll step of a page or document.</summary>
    public enum ScrollDirect
    {
        Up,
        Down,
        Left,
        Right
    }
}

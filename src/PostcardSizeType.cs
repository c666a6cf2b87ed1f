namespace LorroTra
{
    /// <summary>
    /// Where a postcard takes its size from: its own fixed width and height, or its background image.
    /// </summary>
    public enum PostcardSizeType
    {
        Fixed,
        Image
    }
}

namespace LorroTra
{
    /// <summary>
    /// The parts of a postcard that can be selected in the postcard designer.
    /// </summary>
    public enum PostcardElement
    {
        None,
        Photo,
        SubjectText,
        BodyText,
        FromText
    }
}

namespace LorroTra
{
    /// <summary>
    /// Text ids given as numbers (App.ConfigText(int)): ID.COUNT is the number they count from.
    /// </summary>
    public static class ConstStr
    {
        public static class ID
        {
            public const int COUNT = 0;
        }
    }
}

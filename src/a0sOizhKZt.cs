namespace LorroTra
{
    /// <summary>
    /// Hidden text keys of the code protector (named Lang.a0sOizhKZt by the callers, which the
    /// enum Lang cannot hold). Nothing is decoded: as with Protection.StringTable, each key is its
    /// own name and Text hands the key on unchanged.
    /// </summary>
    public static class a0sOizhKZt
    {
        public const string a04nzre8PB = "a04nzre8PB";
        public const string a0Alo5goAw = "a0Alo5goAw";
        public const string a0BS0hkOkt = "a0BS0hkOkt";
        public const string a0END1YlBH4 = "a0END1YlBH4";
        public const string a0EdI63T6i = "a0EdI63T6i";
        public const string a0PnvvpsS0 = "a0PnvvpsS0";
        public const string a0SP1UEeiM = "a0SP1UEeiM";
        public const string a0ZINRlNvv = "a0ZINRlNvv";
        public const string a0bdlgJoaS = "a0bdlgJoaS";
        public const string a0e9xpIwcx = "a0e9xpIwcx";
        public const string a0eyImBxdg = "a0eyImBxdg";
        public const string a0f52433b = "a0f52433b";
        public const string a0iY854O3a = "a0iY854O3a";
        public const string a0khfz5KFC = "a0khfz5KFC";
        public const string a0sKZ3EAmI = "a0sKZ3EAmI";
        public const string a0vzcb5yRi = "a0vzcb5yRi";

        public static string Text(string id)
        {
            return id;
        }
    }
}

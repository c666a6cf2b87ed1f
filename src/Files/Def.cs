namespace LorroTra.Files
{
    /// <summary>
    /// Names of the program's resource folders (see Res.Folder).
    /// </summary>
    public static class Def
    {
        public const string INI_FOLDER_RES_IMAGES = "Images";
    }
}

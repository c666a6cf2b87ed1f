using System.IO;

namespace LorroTra.Files
{
    /// <summary>
    /// The program's resource folders, under "Res" beside the executable.
    /// </summary>
    public static class Res
    {
        /// <summary>
        /// The full path of the resource folder with the given name, ending with a separator so a
        /// file name can be appended.
        /// </summary>
        public static string Folder(string name)
        {
            return Path.Combine(App.ExeDir ?? string.Empty, "Res", name) + Path.DirectorySeparatorChar;
        }
    }
}

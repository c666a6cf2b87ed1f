
/*
 * Holds a title and a folder TextDictionary, each created empty on first read so the getters never
 * return null.
 */
namespace LorroTra
{
    public class PhotoGalleryModuleDefinition
    {
        private TextDictionary title;
        private TextDictionary folder;

        public TextDictionary Title
        {
            get
            {
                if (title == null) title = new TextDictionary();
                return title;
            }
            set
            {
                // Assigning null is accepted; the next read of Title then replaces it with a new
                // empty dictionary.
                title = value;
            }
        }

        public TextDictionary Folder
        {
            get
            {
                if (folder == null) folder = new TextDictionary();
                return folder;
            }
            set
            {
                // Same as Title: a null set here is undone by the next read.
                folder = value;
            }
        }
    }
}

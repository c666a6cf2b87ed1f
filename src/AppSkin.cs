/*
 * Holds one skin entry: a name, a description key, an image name and a xmal name, all stored as
 * given with no checks.
 */
namespace LorroTra
{
    public class AppSkin
    {
        private string name;
        private string description;
        private string image;
        private string xmal;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string DescriptionDictionaryID
        {
            get { return description; }
            set { description = value; }
        }

        public string ImageName
        {
            get { return image; }
            set { image = value; }
        }

        public string XmalName
        {
            get { return xmal; }
            set { xmal = value; }
        }

        /// <summary>
        /// Shows the text App.ConfigText returns for the description key rather than the skin name.
        /// </summary>
        public override string ToString()
        {
            return App.ConfigText(DescriptionDictionaryID);
        }
    }
}

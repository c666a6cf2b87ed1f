/*
 * Holds the options of a web-filter message box: a timeout, a background-image flag and a sound
 * flag, each media option paired with a TextDictionary of file paths. The path getters create that
 * dictionary on demand, so they never return null.
 */
namespace LorroTra
{
    public class WebFilterMessageBoxSettings
    {
        private int timeout;
        public int Timeout
        {
            get { return this.timeout; }
            set { this.timeout = value; }
        }

        private bool useImageBackground;
        public bool UseImageBackground
        {
            get { return this.useImageBackground; }
            set { this.useImageBackground = value; }
        }

        private TextDictionary imageFilePath;
        public TextDictionary ImageFilePath
        {
            // Creating it on first read lets callers add entries directly; setting null only
            // resets it to a fresh empty dictionary on the next read.
            get { if (this.imageFilePath == null) this.imageFilePath = new TextDictionary(); return this.imageFilePath; }
            set { this.imageFilePath = value; }
        }

        private bool playSound;
        public bool PlaySound
        {
            get { return this.playSound; }
            set { this.playSound = value; }
        }

        private TextDictionary audioFilePath;
        public TextDictionary AudioFilePath
        {
            get { if (this.audioFilePath == null) this.audioFilePath = new TextDictionary(); return this.audioFilePath; }
            set { this.audioFilePath = value; }
        }

        public WebFilterMessageBoxSettings()
        {
            // Defaults: timeout 10, no image, no sound, and path dictionaries deferred to first
            // read.
            this.timeout = 10;
            this.useImageBackground = false;
            this.imageFilePath = null;
            this.playSound = false;
            this.audioFilePath = null;
        }
    }
}

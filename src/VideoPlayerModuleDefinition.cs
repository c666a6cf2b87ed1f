/*
 * Holds the settings of a video player module: two TextDictionary values for title and file path,
 * plus a panel auto-hide flag, an auto-hide interval and a flag for exiting when media ends. The
 * two TextDictionary properties are created lazily, so their getters never return null even though
 * the constructor leaves both fields null. The other three properties store plain values, and the
 * constructor sets their defaults.
 */
namespace LorroTra
{
    using System.Runtime.CompilerServices;
    using X;

    public class VideoPlayerModuleDefinition
    {
        /// <summary>
        /// Stays null until the Title getter first runs, which creates it.
        /// </summary>
        private TextDictionary title;
        private TextDictionary filePath;
        private bool autoHidePanels;
        private double autoHideInterval;
        private bool exitOnMediaEnded;

        public TextDictionary Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The first read creates an empty instance and keeps it, so later reads return
                // that same object and callers can fill it through the getter.
                if (this.title == null)
                {
                    this.title = new TextDictionary();
                }
                return this.title;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Null is accepted here; the next get then swaps in a fresh empty instance, so
                // assigning null resets it.
                this.title = value;
            }
        }

        public TextDictionary FilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Lazily created in the same way as Title.
                if (this.filePath == null)
                {
                    this.filePath = new TextDictionary();
                }
                return this.filePath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.filePath = value;
            }
        }

        public bool AutoHidePanels
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.autoHidePanels;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.autoHidePanels = value;
            }
        }

        public double AutoHideInterval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.autoHideInterval;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Not validated, so zero or negative values are stored as given.
                this.autoHideInterval = value;
            }
        }

        public bool ExitOnMediaEnded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.exitOnMediaEnded;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.exitOnMediaEnded = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VideoPlayerModuleDefinition()
        {
            // Both start null so that their getters create them on demand.
            this.title = null;
            this.filePath = null;
            // By default panels auto-hide with an interval of 5.0, and the module does not exit
            // when media ends.
            this.autoHidePanels = true;
            this.autoHideInterval = 5.0;
            this.exitOnMediaEnded = false;
        }
    }
}

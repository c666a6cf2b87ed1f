/*
 * Keeps one shared, static copy of border settings and text-block settings, so separate parts of
 * the app can copy and paste them. Each setter replaces the stored value.
 */
using LorroTra;

namespace LorroTra
{
    public class AppClipboard
	{
        private static BorderSettings _borderSettings;
        public static BorderSettings BorderSettings
		{
			get
			{
				return _borderSettings;
			}
			set
			{
                _borderSettings = value;
			}
		}

        private static TextBlockSettings _textBlockSettings;
        public static TextBlockSettings TextBlockSettings
		{
			get
			{
				return _textBlockSettings;
			}
			set
			{
                _textBlockSettings = value;
			}
		}
	}
}

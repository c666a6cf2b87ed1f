/*
 * A non-focusable TextBlock implementing IControl whose shown text comes from one of three sources
 * in a fixed order. UpdateTextValue prefers an explicit Caption, then
 * UserSettings.CaptionDictionary.Value, then the control's own CaptionDictionary.Value, and
 * otherwise leaves the text empty. Changes to the three dependency properties, template
 * application, language updates and settings updates all end in UpdateTextValue. Setting
 * CaptionDictionaryID fills the control's dictionary from the application dictionary for each
 * listed language before recomputing the text.
 */
namespace LorroTra
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media.Imaging;
	using LorroTra;
	using FieldInfo = System.Reflection.FieldInfo;
	using Licensing;

    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
	public class TextBlockCtrl : TextBlock, IControl
	{
		#region IControl
		/// <summary>
		/// Created on the first read of ControlDesignerIcon and then reused for every instance.
		/// </summary>
		private static BitmapImage _DesignerIcon = null;
        public static BitmapImage ControlDesignerIcon { get { if (_DesignerIcon == null) _DesignerIcon = new BitmapImage(new Uri(a0sOizhKZt.Text(a0sOizhKZt.a0f52433b))); return _DesignerIcon; } }
		
        private string _DesignerName = null;
        public string DesignerName 
		{ 
			get { return _DesignerName; }
			set { _DesignerName = value; }
		}

        private bool _DesignerVisible = false;
        public bool DesignerVisible
        {
            get { return _DesignerVisible; }
            set { _DesignerVisible = value; }
        }

        private bool _DesignerShowChildren = true;
        public bool DesignerShowChildren
        {
            get { return _DesignerShowChildren; }
            set { _DesignerShowChildren = value; }
        }

		/// <summary>
		/// The format string from App.ConfigText takes DesignerName as its first argument; a null
		/// name formats as an empty string.
		/// </summary>
		public string 	DesignerToolTip	{ get { return string.Format(App.ConfigText(a0sOizhKZt.a0ZINRlNvv), DesignerName); } }
		public BitmapImage DesignerIcon	{ get { return ControlDesignerIcon; } }
		/// <summary>
		/// Always one caption, matching the single Caption property.
		/// </summary>
		public int CaptionsCount { get { return 1; } }

		/// <summary>
		/// Created on first read, so UpdateTextValue never meets a null UserSettings; assigning
		/// null makes the next read create a fresh default.
		/// </summary>
		private UserControlSettings _UserSettings;
		public UserControlSettings UserSettings
		{ 
			get
			{
				if (_UserSettings == null) _UserSettings = new UserControlSettings();
				return _UserSettings;
			}
			set { _UserSettings = value; }
		}

        private bool _DesignerIsSelected = false;
        public bool DesignerIsSelected
        {
            get { return _DesignerIsSelected; }
            set { _DesignerIsSelected = value; }
        }

        private bool _DesignerEditCaptions = true;
        public bool DesignerEditCaptions
        {
            get { return _DesignerEditCaptions; }
            set { _DesignerEditCaptions = value; }
        }
		#endregion IControl
		#region Caption properties
		public string Caption
		{
			get { return (string)GetValue(CaptionProperty); }
			set { SetValue(CaptionProperty, value); }
		}

		/// <summary>
		/// Changing the caption re-arranges the control and, through OnCaptionChanged, recomputes
		/// Text.
		/// </summary>
		public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register
		(
			"Caption",
			typeof(string),
			typeof(TextBlockCtrl),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnCaptionChanged))
		);

		public TextDictionary CaptionDictionary
		{
			get { return (TextDictionary)GetValue(CaptionDictionaryProperty); }
			set { SetValue(CaptionDictionaryProperty, value); }
		}

		public static readonly DependencyProperty CaptionDictionaryProperty = DependencyProperty.Register
		(
			"CaptionDictionary",
			typeof(TextDictionary),
			typeof(TextBlockCtrl),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnCaptionDictionaryChanged))
		);

		public string CaptionDictionaryID
		{
			get { return (string)GetValue(CaptionDictionaryIDProperty); }
			set { SetValue(CaptionDictionaryIDProperty, value); }
		}

		public static readonly DependencyProperty CaptionDictionaryIDProperty = DependencyProperty.Register
		(
			"CaptionDictionaryID",
			typeof(string),
			typeof(TextBlockCtrl),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, new PropertyChangedCallback(OnCaptionDictionaryIDChanged))
		);
		#endregion Caption properties
		static TextBlockCtrl()
		{
			System.ComponentModel.LicenseManager.Validate(typeof(TextBlockCtrl));
		}

		public TextBlockCtrl() : base()
		{
			// The metadata default is null, so each instance gets its own dictionary here; the
			// assignment also runs OnCaptionDictionaryChanged.
			CaptionDictionary = new TextDictionary();
			this.Focusable = false;
		}

		public UIElement OwnerElement { get { return this; } }

		public void UpdateLanguage()
		{
			UpdateTextValue();
		}

		public void UpdateSettings()
		{
			// Visibility is taken from the user settings before the text is recomputed, because
			// those settings can also supply the caption.
			this.Visibility = UserSettings.Visibility;
			UpdateTextValue();
		}

		/// <summary>
		/// The property is registered on TextBlockCtrl, so d is always this type or a subclass.
		/// </summary>
		private static void OnCaptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((TextBlockCtrl)d).OnCaptionChanged();
		}

		private void OnCaptionChanged()
		{
			UpdateTextValue();
		}

		private static void OnCaptionDictionaryChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((TextBlockCtrl)d).OnCaptionDictionaryChanged();
		}

		private void OnCaptionDictionaryChanged()
		{
			UpdateTextValue();
		}

		private static void OnCaptionDictionaryIDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((TextBlockCtrl)d).OnCaptionDictionaryIDChanged();
		}

		private void OnCaptionDictionaryIDChanged()
		{
			// An empty ID leaves the dictionary and the current text untouched.
			if (LorroTra.X.String.IsEmpty(CaptionDictionaryID)) return;
			if (CaptionDictionary != null)
			{
				// One entry per language is added from the application dictionary under the same
				// ID, common first and cs last.
				CaptionDictionary.AddTextFromAppDictionary(Lang.common, CaptionDictionaryID);
				CaptionDictionary.AddTextFromAppDictionary(Lang.pl, CaptionDictionaryID);
				CaptionDictionary.AddTextFromAppDictionary(Lang.en, CaptionDictionaryID);
				CaptionDictionary.AddTextFromAppDictionary(Lang.ge, CaptionDictionaryID);
				CaptionDictionary.AddTextFromAppDictionary(Lang.fr, CaptionDictionaryID);
				CaptionDictionary.AddTextFromAppDictionary(Lang.it, CaptionDictionaryID);
				CaptionDictionary.AddTextFromAppDictionary(Lang.es, CaptionDictionaryID);
				CaptionDictionary.AddTextFromAppDictionary(Lang.ru, CaptionDictionaryID);
				CaptionDictionary.AddTextFromAppDictionary(Lang.sk, CaptionDictionaryID);
				CaptionDictionary.AddTextFromAppDictionary(Lang.cs, CaptionDictionaryID);
			}
			// The text is recomputed even when CaptionDictionary is null, so a Caption or user
			// caption still shows.
			UpdateTextValue();
		}

		/// <summary>
		/// Example: Caption "Hi" shows "Hi"; with Caption null and a user caption "Start" it shows
		/// "Start"; with both null it shows CaptionDictionary.Value, or "" when there is no
		/// dictionary. An empty Caption is not null, so it still wins and shows nothing.
		/// </summary>
		public void UpdateTextValue()
		{
			this.Text = "";
			if (Caption != null) this.Text = Caption;
			else
			{
				string capdict = UserSettings.CaptionDictionary.Value;
				if (capdict == null)
				{
					if (CaptionDictionary != null) this.Text = CaptionDictionary.Value;
				}
				else
				{
					this.Text = capdict;
				}
			}
		}
		
		public override void OnApplyTemplate()
		{
			// Recomputed after the template is applied, so text set before the control was loaded
			// is refreshed.
			base.OnApplyTemplate();
			UpdateTextValue();
		}
	}
}

/*
 * Implements a WPF check box that also carries designer state and a caption resolved from several
 * sources. Changes to Caption or CaptionDictionary, and calls to UpdateLanguage, UpdateSettings or
 * OnApplyTemplate, all end in UpdateTextValue, which rebuilds Content. The caption priority is an
 * explicit Caption, then the text from the user settings' dictionary, then the control's own
 * dictionary. Setting CaptionDictionaryID first loads entries for a fixed list of languages into
 * the control's dictionary and then refreshes the text. The designer properties are plain backing
 * fields with no change notification.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Media.Effects;
namespace LorroTra
{
    /// <summary>
    /// Attaches a custom license provider to the type; the LicenseManager.Validate call in the
    /// static constructor consults it.
    /// </summary>
    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public class CheckBoxCtrl : CheckBox, IControl
    {
        /// <summary>
        /// Shared by all instances and built on first read of ControlDesignerIcon, so the image URI
        /// is resolved only when something asks for the icon.
        /// </summary>
        private static BitmapImage controlDesignerIcon; 
        public static BitmapImage ControlDesignerIcon
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (controlDesignerIcon == null) controlDesignerIcon = new BitmapImage(new Uri(Protection.StringTable.Get(101780)));
                return controlDesignerIcon;
            }
        } 
        private string designerName;
        public string DesignerName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return designerName; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { designerName = value; }
        }
        private bool designerVisible;
        public bool DesignerVisible
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return designerVisible; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { designerVisible = value; }
        }
        private bool designerShowChildren;
        public bool DesignerShowChildren
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return designerShowChildren; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { designerShowChildren = value; }
        }
        /// <summary>
        /// Formats the configured text template with DesignerName as argument index 0; a null
        /// DesignerName is formatted as an empty string.
        /// </summary>
        public string DesignerToolTip
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return string.Format(App.ConfigText(Protection.StringTable.Get(147310)), DesignerName); }
        }
        /// <summary>
        /// Each instance returns the same shared image.
        /// </summary>
        public BitmapImage DesignerIcon
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ControlDesignerIcon; }
        }
        /// <summary>
        /// Fixed at one because this control exposes a single caption.
        /// </summary>
        public int CaptionsCount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return 1; }
        }
        private UserControlSettings userSettings;
        public UserControlSettings UserSettings
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Creating the settings on demand means UpdateTextValue and UpdateSettings never
                // read a null. If null is assigned later, the next read creates a fresh default
                // instance.
                if (userSettings == null) userSettings = new UserControlSettings();
                return userSettings;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { userSettings = value; }
        }
        private bool designerIsSelected;
        public bool DesignerIsSelected
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return designerIsSelected; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { designerIsSelected = value; }
        }
        private bool designerEditCaptions;
        public bool DesignerEditCaptions
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return designerEditCaptions; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { designerEditCaptions = value; }
        }
        /// <summary>
        /// Returns the control itself, so callers that work through the interface get the visual
        /// element directly.
        /// </summary>
        public UIElement OwnerElement
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this; }
        }  
        public string Caption
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return (string)GetValue(CaptionProperty); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { SetValue(CaptionProperty, value); }
        }
        public TextDictionary CaptionDictionary
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return (TextDictionary)GetValue(CaptionDictionaryProperty); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { SetValue(CaptionDictionaryProperty, value); }
        }
        public string CaptionDictionaryID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return (string)GetValue(CaptionDictionaryIDProperty); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { SetValue(CaptionDictionaryIDProperty, value); }
        }
        /// <summary>
        /// AffectsArrange requests a new arrange pass, and the change callback rebuilds Content
        /// from the new value.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(Protection.StringTable.Get(44868), typeof(string), typeof(CheckBoxCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange,
            (d, e) => ((CheckBoxCtrl)d).UpdateTextValue(), null));
        public static readonly DependencyProperty CaptionDictionaryProperty = DependencyProperty.Register(Protection.StringTable.Get(44928), typeof(TextDictionary), typeof(CheckBoxCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange,
            (d, e) => ((CheckBoxCtrl)d).UpdateTextValue(), null));
        /// <summary>
        /// Unlike the other two properties, a change here first loads dictionary entries for the ID
        /// and only then refreshes the text.
        /// </summary>
        public static readonly DependencyProperty CaptionDictionaryIDProperty = DependencyProperty.Register(Protection.StringTable.Get(44886), typeof(string), typeof(CheckBoxCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange,
            (d, e) => ((CheckBoxCtrl)d).LookForTextByCaptionDictionaryID(), null));

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static CheckBoxCtrl()
        {
            // Runs once, before the type is first used. If validation throws, the type initializer
            // fails and no instance can be created afterwards.
            System.ComponentModel.LicenseManager.Validate(typeof(CheckBoxCtrl));
            Protection.Runtime.Initialize();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CheckBoxCtrl()
        {
            Protection.Runtime.Initialize();
            // Explicit defaults: the designer starts hidden and unselected, with children shown
            // and captions editable.
            designerName = null;
            designerVisible = false;
            designerShowChildren = true;
            userSettings = null;
            designerIsSelected = false;
            designerEditCaptions = true;
            // Assigning the dependency property fires its change callback, so UpdateTextValue
            // already runs during construction. Each instance gets its own dictionary rather than
            // sharing a registered default.
            CaptionDictionary = new TextDictionary();
            this.Focusable = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateLanguage()
        {
            UpdateTextValue();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateSettings()
        {
            // Visibility is taken from the settings, and the caption is refreshed because the
            // settings dictionary can override the control's own text.
            this.Visibility = UserSettings.Visibility;
            UpdateTextValue();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateTextValue()
        {
            // Resetting first means that when no source supplies text, the check box shows an
            // empty string rather than a stale caption. For example, with a null Caption, a null
            // settings value and a null dictionary, Content stays "".
            this.Content = ""; 
            // An explicit Caption wins even when it is an empty string, because only null falls
            // through to the dictionaries.
            if (Caption != null) this.Content = Caption;
            else
            {
                // Settings text outranks the control's dictionary. For example, with a settings
                // value of "A" and a dictionary value of "B", the box shows "A".
                String TextFromUserSettings = this.UserSettings.CaptionDictionary.Value;
                if (TextFromUserSettings == null)
                {
                    // A null dictionary leaves Content as the empty string set above.
                    if (this.CaptionDictionary != null)
                        this.Content = this.CaptionDictionary.Value;
                }
                else
                {
                    this.Content = TextFromUserSettings;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LookForTextByCaptionDictionaryID()
        {
            // When this check passes, the method returns at once, without touching the dictionary
            // and without refreshing Content.
            if (X.String.IsEmpty(CaptionDictionaryID)) return;
            if (CaptionDictionary != null)
            {
                // Requests the application entry for this ID in each of the ten listed languages,
                // in this fixed order. Only these languages are loaded, and nothing is loaded when
                // CaptionDictionary is null.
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
            // Runs even when CaptionDictionary is null, so Content still reflects Caption or the
            // settings text.
            UpdateTextValue();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void OnApplyTemplate()
        {
            // Content is refreshed after the base template is applied, so the caption is in place
            // once the visual tree exists.
            base.OnApplyTemplate();
            UpdateTextValue();
        }
    }
}

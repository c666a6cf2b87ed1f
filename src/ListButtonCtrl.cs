/*
 * Shows a WPF button for list entries with a caption and a sub-caption, drawn in text blocks taken
 * from the control template. The text comes from plain strings, from text dictionaries or, when a
 * job offer and a module definition are both given, from offer fields picked by the module's
 * display flags. All four text properties share one change callback that rebuilds both text blocks
 * in UpdateTextValues. The layout properties instead copy their new value straight onto the
 * matching template text block. Template parts exist only after OnApplyTemplate, so every update
 * checks them for null and does nothing until then.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using LorroTra.X;

namespace LorroTra
{
	/// <summary>
	/// The license provider attribute is what LicenseManager.Validate in the static constructor
	/// checks. The template part attributes name the elements that OnApplyTemplate looks up by
	/// these same strings.
	/// </summary>
	[LicenseProvider(typeof(Protection.LicenseProvider)), TemplatePart(Name = "PART_Caption", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_Border", Type = typeof(Border))]
    [TemplatePart(Name = "PART_Icon", Type = typeof(Image))]
    [TemplatePart(Name = "PART_SubCaption", Type = typeof(TextBlock))]
	public class ListButtonCtrl : Button
	{
        /// <summary>
        /// Template elements are set in OnApplyTemplate and are null before that. Only the two text
        /// blocks are used after lookup; the border and the image are just stored.
        /// </summary>
        private Border border;
        private TextBlock txtCaption;
        private TextBlock txtSubCaption;
		private Image img;

        /// <summary>
        /// The offer and the module are set together only by the item constructor. When both are
        /// non-null, UpdateTextValues switches to building the texts from offer fields.
        /// </summary>
        private JobOfferXmlDefinition JobOffer;
        private ModuleDefinition module_;

        /// <summary>
        /// Stays null unless the job-offer branch of UpdateTextValues runs with ShowIDOnButton on.
        /// JobID exposes this value.
        /// </summary>
        private string id;

		/// <summary>
		/// CaptionTexts, Caption, SubCaptionTexts and SubCaption all use the CaptionText callback.
		/// So any change to one of them rebuilds both the caption and the sub-caption.
		/// </summary>
		public static readonly DependencyProperty CaptionTextsProperty = DependencyProperty.Register(
			"CaptionTexts",
			typeof(TextDictionary),
			typeof(ListButtonCtrl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, CaptionText)
		);

        public TextDictionary CaptionTexts
        {
            get { return (TextDictionary)GetValue(ListButtonCtrl.CaptionTextsProperty); }
			set { SetValue(ListButtonCtrl.CaptionTextsProperty, value); }
        }

        /// <summary>
        /// A non-null Caption wins over CaptionTexts, even when it is an empty string.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
			"Caption",
			typeof(string),
			typeof(ListButtonCtrl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, CaptionText)
		);

        public string Caption
        {
            get { return (string)GetValue(ListButtonCtrl.CaptionProperty); }
			set { SetValue(ListButtonCtrl.CaptionProperty, value); }
        }

        public static readonly DependencyProperty SubCaptionTextsProperty = DependencyProperty.Register(
            "SubCaptionTexts",
            typeof(TextDictionary),
            typeof(ListButtonCtrl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, CaptionText)
        );

		public TextDictionary SubCaptionTexts
        {
            get { return (TextDictionary)GetValue(ListButtonCtrl.SubCaptionTextsProperty); }
			set { SetValue(ListButtonCtrl.SubCaptionTextsProperty, value); }
        }

        public static readonly DependencyProperty SubCaptionProperty = DependencyProperty.Register(
            "SubCaption",
            typeof(string),
            typeof(ListButtonCtrl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, CaptionText)
        );

        public string SubCaption
        {
            get { return (string)GetValue(ListButtonCtrl.SubCaptionProperty); }
            set { SetValue(ListButtonCtrl.SubCaptionProperty, value); }
        }

		/// <summary>
		/// A plain field rather than a dependency property, so changing it does not trigger any
		/// update or binding notification.
		/// </summary>
		AppAction action_;

		public AppAction Action
        {
			get { return action_; }
			set { action_ = value; }
        }

        public static readonly DependencyProperty CaptionTextTrimmingProperty = DependencyProperty.Register(
			"CaptionTextTrimming",
			typeof(TextTrimming),
			typeof(ListButtonCtrl),
			new FrameworkPropertyMetadata(TextTrimming.None, FrameworkPropertyMetadataOptions.AffectsArrange, (DependencyObject a, DependencyPropertyChangedEventArgs b) => { ((ListButtonCtrl)a).CaptionTextTrimming_Changed(); })
		);

		public TextTrimming CaptionTextTrimming
		{
			get { return (TextTrimming)GetValue(ListButtonCtrl.CaptionTextTrimmingProperty); }
			set { SetValue(ListButtonCtrl.CaptionTextTrimmingProperty, value); }
		}

        /// <summary>
        /// Does nothing before the template supplies PART_Caption. OnApplyTemplate does not call
        /// this method, so it only has an effect once the template part already exists.
        /// </summary>
        private void CaptionTextTrimming_Changed()
		{
			if (this.txtCaption != null)
				this.txtCaption.TextTrimming = this.CaptionTextTrimming;
		}

        public static readonly DependencyProperty CaptionTextWrappingProperty = DependencyProperty.Register(
			"CaptionTextWrapping",
			typeof(TextWrapping),
			typeof(ListButtonCtrl),
			new FrameworkPropertyMetadata(TextWrapping.NoWrap, FrameworkPropertyMetadataOptions.AffectsArrange, (DependencyObject a, DependencyPropertyChangedEventArgs b) => { ((ListButtonCtrl)a).CaptionTextWrapping_Changed(); })
		);

		public TextWrapping CaptionTextWrapping
		{
			get { return (TextWrapping)GetValue(ListButtonCtrl.CaptionTextWrappingProperty); }
			set { SetValue(ListButtonCtrl.CaptionTextWrappingProperty, value); }
		}

		private void CaptionTextWrapping_Changed()
		{
			if (this.txtCaption != null)
				this.txtCaption.TextWrapping = this.CaptionTextWrapping;
		}

		public static readonly DependencyProperty CaptionHorizontalAlignmentProperty = DependencyProperty.Register(
			"CaptionHorizontalAlignment",
			typeof(HorizontalAlignment),
			typeof(ListButtonCtrl),
			new FrameworkPropertyMetadata(HorizontalAlignment.Center, FrameworkPropertyMetadataOptions.AffectsArrange, (DependencyObject a, DependencyPropertyChangedEventArgs b) => { ((ListButtonCtrl)a).CaptionHorizontalAlignment_Changed(); })
		);

        public HorizontalAlignment CaptionHorizontalAlignment
        {
			get { return (HorizontalAlignment)GetValue(ListButtonCtrl.CaptionHorizontalAlignmentProperty); }
			set { SetValue(ListButtonCtrl.CaptionHorizontalAlignmentProperty, value); }
        }

		private void CaptionHorizontalAlignment_Changed()
		{
			if (this.txtCaption != null)
				this.txtCaption.HorizontalAlignment = this.CaptionHorizontalAlignment;
		}


		public static readonly DependencyProperty CaptionMarginProperty = DependencyProperty.Register(
			"CaptionMargin",
			typeof(Thickness),
			typeof(ListButtonCtrl),
			new FrameworkPropertyMetadata(new Thickness(0, 0, 0, 0), FrameworkPropertyMetadataOptions.AffectsArrange, (DependencyObject a, DependencyPropertyChangedEventArgs b) => { ((ListButtonCtrl)a).CaptionMargin_Changed(); })
		);

		public Thickness CaptionMargin
        {
			get { return (Thickness)GetValue(ListButtonCtrl.CaptionMarginProperty); }
			set { SetValue(ListButtonCtrl.CaptionMarginProperty, value); }
        }

		private void CaptionMargin_Changed()
		{
			if (this.txtCaption != null)
				this.txtCaption.Margin = this.CaptionMargin;
		}

        public static readonly DependencyProperty SubCaptionTextTrimmingProperty = DependencyProperty.Register(
			"SubCaptionTextTrimming",
			typeof(TextTrimming),
			typeof(ListButtonCtrl),
			new FrameworkPropertyMetadata(TextTrimming.None, FrameworkPropertyMetadataOptions.AffectsArrange, (DependencyObject a, DependencyPropertyChangedEventArgs b) => { ((ListButtonCtrl)a).SubCaptionTextTrimming_Changed(); })
		);

        public TextTrimming SubCaptionTextTrimming
        {
			get { return (TextTrimming)GetValue(ListButtonCtrl.SubCaptionTextTrimmingProperty); }
			set { SetValue(ListButtonCtrl.SubCaptionTextTrimmingProperty, value); }
        }

		private void SubCaptionTextTrimming_Changed()
		{
			if (this.txtSubCaption != null)
				this.txtSubCaption.TextTrimming = this.SubCaptionTextTrimming;
		}

        public static readonly DependencyProperty SubCaptionTextWrappingProperty = DependencyProperty.Register(
			"SubCaptionTextWrapping",
			typeof(TextWrapping),
			typeof(ListButtonCtrl),
			new FrameworkPropertyMetadata(TextWrapping.NoWrap, FrameworkPropertyMetadataOptions.AffectsArrange, (DependencyObject a, DependencyPropertyChangedEventArgs b) => { ((ListButtonCtrl)a).SubCaptionTextWrapping_Changed(); })
		);

		public TextWrapping SubCaptionTextWrapping
        {
			get { return (TextWrapping)GetValue(ListButtonCtrl.SubCaptionTextWrappingProperty); }
			set { SetValue(ListButtonCtrl.SubCaptionTextWrappingProperty, value); }
        }

		private void SubCaptionTextWrapping_Changed()
		{
			if (this.txtSubCaption != null)
				this.txtSubCaption.TextWrapping = this.SubCaptionTextWrapping;
		}

        public static readonly DependencyProperty SubCaptionHorizontalAlignmentProperty = DependencyProperty.Register(
			"SubCaptionHorizontalAlignment",
			typeof(HorizontalAlignment),
			typeof(ListButtonCtrl),
			new FrameworkPropertyMetadata(HorizontalAlignment.Center, FrameworkPropertyMetadataOptions.AffectsArrange, (DependencyObject a, DependencyPropertyChangedEventArgs b) => { ((ListButtonCtrl)a).SubCaptionHorizontalAlignment_Changed(); })
		);

        public HorizontalAlignment SubCaptionHorizontalAlignment
        {
			get { return (HorizontalAlignment)GetValue(ListButtonCtrl.SubCaptionHorizontalAlignmentProperty); }
			set { SetValue(ListButtonCtrl.SubCaptionHorizontalAlignmentProperty, value); }
        }

		private void SubCaptionHorizontalAlignment_Changed()
		{
			if (this.txtSubCaption != null)
				this.txtSubCaption.HorizontalAlignment = this.SubCaptionHorizontalAlignment;
		}


		/// <summary>
		/// The default gives the sub-caption a top margin of 2, unlike the caption's default of
		/// zero.
		/// </summary>
		public static readonly DependencyProperty SubCaptionMarginProperty = DependencyProperty.Register(
			"SubCaptionMargin",
			typeof(Thickness),
			typeof(ListButtonCtrl),
            new FrameworkPropertyMetadata(new Thickness(0, 2, 0, 0), FrameworkPropertyMetadataOptions.AffectsArrange, (DependencyObject a, DependencyPropertyChangedEventArgs b) => { ((ListButtonCtrl)a).SubCaptionMargin_Changed(); })
		);

        public Thickness SubCaptionMargin
        {
			get { return (Thickness)GetValue(ListButtonCtrl.SubCaptionMarginProperty); }
			set { SetValue(ListButtonCtrl.SubCaptionMarginProperty, value); }
        }

		private void SubCaptionMargin_Changed()
		{
			if (this.txtSubCaption != null)
				this.txtSubCaption.Margin = this.SubCaptionMargin;
		}

		/// <summary>
		/// Outside job-offer mode this flag can hide a sub-caption that has text. In job-offer mode
		/// the flag is not read, and visibility depends only on whether any offer text was added.
		/// </summary>
		public static readonly DependencyProperty SubCaptionVisibleProperty = DependencyProperty.Register(
			"SubCaptionVisible",
			typeof(bool),
			typeof(ListButtonCtrl),
			new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsArrange, (DependencyObject a, DependencyPropertyChangedEventArgs b) => { ((ListButtonCtrl)a).SubCaptionVisible_Changed(); })
		);

		public bool SubCaptionVisible
		{
			get { return (bool)GetValue(ListButtonCtrl.SubCaptionVisibleProperty); }
			set { SetValue(ListButtonCtrl.SubCaptionVisibleProperty, value); }
		}

        public string JobID
        {
            get { return this.id; }
        }

		/// <summary>
		/// LicenseManager.Validate throws if no license is granted, so a failed check stops the
		/// type from being initialised at all. Overriding the default style key makes WPF look up
		/// the theme style keyed by this type.
		/// </summary>
		static ListButtonCtrl()
		{
            LicenseManager.Validate(typeof(ListButtonCtrl));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ListButtonCtrl), new FrameworkPropertyMetadata(typeof(ListButtonCtrl)));
		}

		public ListButtonCtrl()
		{
			this.txtCaption = null;
			this.txtSubCaption = null;
			this.id = null;
			this.action_ = null;
            // A resource reference, not a one-time lookup, so the Style follows later changes to
            // the MediumButton resource.
            this.SetResourceReference(ListButtonCtrl.StyleProperty, "MediumButton");
		}

        /// <summary>
        /// Chaining to this() first resets the fields. The offer and the module are stored before
        /// the text dictionaries are assigned, so the change callbacks fired by those assignments
        /// already see job-offer mode. Before a template is applied, the UpdateTextValues call
        /// finds null text blocks and does nothing; the real fill happens in OnApplyTemplate.
        /// </summary>
        public ListButtonCtrl(ListItemDefinition listItemDefinition, JobOfferXmlDefinition offer = null, ModuleDefinition md = null)
            : this()
		{
            JobOffer = offer;
            module_ = md;

			if (listItemDefinition != null)
			{
				this.CaptionTexts = listItemDefinition.CaptionTexts;
                this.SubCaptionTexts = listItemDefinition.SubCaptionTexts;
				this.Action = listItemDefinition.Action;

                this.UpdateTextValues();
			}
		}

		/// <summary>
		/// Rebuilds the caption and then the sub-caption. It is called by the constructor, by every
		/// text property change, by UpdateLanguage and by OnApplyTemplate. It is a no-op for each
		/// text block that the template has not yet supplied.
		/// </summary>
		public void UpdateTextValues()
		{
            if (this.txtCaption != null)
            {
                this.txtCaption.Text = "";

                // Caption is used first, then CaptionTexts.Value. With neither set, the text stays
                // empty and the caption is collapsed.
                if (this.Caption != null)
                    this.txtCaption.Text = this.Caption;

                else if (this.CaptionTexts != null)
                    this.txtCaption.Text = this.CaptionTexts.Value;

                this.txtCaption.Text = this.txtCaption.Text.Trim();
                this.txtCaption.Visibility = this.txtCaption.Text.IsEmpty() ? Visibility.Collapsed : Visibility.Visible;

                // In job-offer mode the plain caption computed above is thrown away, and the text
                // block is rebuilt from inline runs.
                if (this.JobOffer != null && this.module_ != null)
                {
                    this.txtCaption.Text = "";

                    bool someTextAdded = false;

                    // When the position is hidden, a lone space is added but someTextAdded stays
                    // false. So with the ID also hidden, the caption collapses.
                    if (module_.JobOffers.ShowOfferedPositionOnButton)
                    {
                        this.txtCaption.Inlines.Add(JobOffer.JobOffer.StanowiskoOferowane + " ");
                        someTextAdded = true;
                    }
                    else
                        this.txtCaption.Inlines.Add(" ");

                    if (module_.JobOffers.ShowIDOnButton)
                    {
                        someTextAdded = true;
                        // The Run built from this string is added after the position text, at
                        // FontSize 17 and centred on the baseline, so it can differ in size from
                        // the rest of the caption.
                        this.id = "(" + string.Format(App.AppText("[DATA_TEK] r."), JobOffer.JobOffer.NrOferty) + ")";

                        Run r = new Run(this.id)
                        {   FontSize = 17, 
                            BaselineAlignment = BaselineAlignment.Center };

                        this.txtCaption.Inlines.Add(r);
                    }

                    this.txtCaption.Visibility = someTextAdded ? Visibility.Visible : Visibility.Collapsed;
                }
            }

			if (this.txtSubCaption != null)
            {
                this.txtSubCaption.Text = "";

                if (this.SubCaption != null)
                    this.txtSubCaption.Text = this.SubCaption;

                else if (this.SubCaptionTexts != null)
                    this.txtSubCaption.Text = this.SubCaptionTexts.Value;

                // Outside job-offer mode, the sub-caption is hidden when its trimmed-free text is
                // empty or when SubCaptionVisible is false. Unlike the caption, this text is not
                // trimmed.
                this.txtSubCaption.Visibility = (this.txtSubCaption.Text.IsEmpty() || !this.SubCaptionVisible) ? Visibility.Collapsed : Visibility.Visible;

                if (this.JobOffer != null && this.module_ != null)
                {
                    bool someTextAdded = false;

                    // The plain sub-caption text is saved before the block is cleared, so it can
                    // come back as the offer description.
                    string desc = this.txtSubCaption.Text;

                    this.txtSubCaption.Text = "";

                    if (module_.JobOffers.ShowOfferDescriptionOnButton)
                    {
                        someTextAdded = true;
                        this.txtSubCaption.Inlines.Add(desc);
                    }

                    // The line break is added whenever the description was shown and either flag
                    // is on. This happens before the code checks whether the place or salary
                    // sections will produce any text.
                    if (module_.JobOffers.ShowSalaryOnButton || module_.JobOffers.ShowPlaceOfWorkOnButton)
                    {
                        if (someTextAdded)
                            this.txtSubCaption.Inlines.Add(new LineBreak());
                    }

                    if (module_.JobOffers.ShowPlaceOfWorkOnButton &&
                        !string.IsNullOrWhiteSpace(JobOffer.JobOffer.MiejsceWykonywaniaPracy))
                    {
                        someTextAdded = true;
                        this.txtSubCaption.Inlines.Add(new Run(App.AppText("[JOB_OFFER_WORK_PLACE]") + " ") { FontWeight = System.Windows.FontWeights.Bold });
                        this.txtSubCaption.Inlines.Add(JobOffer.JobOffer.MiejsceWykonywaniaPracy + ". ");
                    }

                    // Builds for example "monthly (4000 - 5000)" when all three values are
                    // present. With only KwotaWynagrodzeniaDo at 5000 and no SystemWynagrodzenia,
                    // it builds "(5000)". With all three blank, salaryInfo stays empty and the
                    // salary section is skipped.
                    if (module_.JobOffers.ShowSalaryOnButton)
                    {
                        string salaryInfo = "";

                        bool hasFrom = false;
                        bool hasTo = false;

                        if (!string.IsNullOrWhiteSpace(JobOffer.JobOffer.Wynagrodzenie.SystemWynagrodzenia))
                        {
                            salaryInfo = JobOffer.JobOffer.Wynagrodzenie.SystemWynagrodzenia + " ";
                        }

                        if (!string.IsNullOrWhiteSpace(JobOffer.JobOffer.Wynagrodzenie.KwotaWynagrodzeniaOd))
                            hasFrom = true;

                        if (!string.IsNullOrWhiteSpace(JobOffer.JobOffer.Wynagrodzenie.KwotaWynagrodzeniaDo))
                            hasTo = true;

                        // The parentheses are added only when at least one amount exists. The dash
                        // goes in only when both amounts are present, because it is gated by
                        // hasFrom inside the KwotaWynagrodzeniaDo branch.
                        if (hasFrom || hasTo)
                        {
                            salaryInfo += "(";
                        }

                        if (!string.IsNullOrWhiteSpace(JobOffer.JobOffer.Wynagrodzenie.KwotaWynagrodzeniaOd))
                        {
                            salaryInfo += JobOffer.JobOffer.Wynagrodzenie.KwotaWynagrodzeniaOd;
                        }

                        if (!string.IsNullOrWhiteSpace(JobOffer.JobOffer.Wynagrodzenie.KwotaWynagrodzeniaDo))
                        {
                            if (hasFrom)
                                salaryInfo += " - ";
                            salaryInfo += JobOffer.JobOffer.Wynagrodzenie.KwotaWynagrodzeniaDo;
                        }

                        if (hasFrom || hasTo)
                        {
                            salaryInfo += ")";
                        }

                        if (!string.IsNullOrWhiteSpace(salaryInfo))
                        {
                            someTextAdded = true;
                            this.txtSubCaption.Inlines.Add(new Run(App.AppText("[JOB_OFFER_JOB_POSITION_SALARY]") + " ") { FontWeight = System.Windows.FontWeights.Bold });
                            this.txtSubCaption.Inlines.Add(salaryInfo);
                        }
                    }

                    this.txtSubCaption.Visibility = someTextAdded ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Re-reading CaptionTexts.Value and SubCaptionTexts.Value in UpdateTextValues picks up
        /// whatever value those dictionaries return now.
        /// </summary>
        public void UpdateLanguage()
        {
            this.UpdateTextValues();
        }

        /// <summary>
        /// Shared by all four text properties. It ignores which property changed and rebuilds both
        /// text blocks.
        /// </summary>
        private static void CaptionText(DependencyObject a, DependencyPropertyChangedEventArgs b)
		{
			((ListButtonCtrl)a).UpdateTextValues();
		}

		/// <summary>
		/// In job-offer mode, visibility follows whether the sub-caption holds any inlines.
		/// Otherwise it follows SubCaptionVisible alone, so a true flag shows the block even when
		/// its text is empty.
		/// </summary>
		private void SubCaptionVisible_Changed()
		{
            if (this.txtSubCaption != null)
            {
                if (JobOffer != null && module_ != null)
                {
                    this.txtSubCaption.Visibility = this.txtSubCaption.Inlines.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
                }
                else
                {
                    this.txtSubCaption.Visibility = this.SubCaptionVisible ? Visibility.Visible : Visibility.Collapsed;
                }

            }
		}

        /// <summary>
        /// Looks up the template parts by name; a missing part, or one of the wrong type, leaves
        /// that field null. It then fills the text and sets the sub-caption visibility.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Set here, so it runs every time a template is applied and overrides any Focusable
            // value set before that.
            this.Focusable = false;

            this.border = this.GetTemplateChild("PART_Border") as Border;
            this.txtCaption = this.GetTemplateChild("PART_Caption") as TextBlock;
            this.txtSubCaption = this.GetTemplateChild("PART_SubCaption") as TextBlock;
			this.img = this.GetTemplateChild("PART_Icon") as Image;

            // This order matters. UpdateTextValues fills the text and sets visibility, and
            // SubCaptionVisible_Changed then overrides the sub-caption visibility with its own
            // rule.
            this.UpdateTextValues();
			SubCaptionVisible_Changed();
        }
	}
}

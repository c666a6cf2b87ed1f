/*
 * Extends a ComboBox with clear and edit image buttons that are placed into its template's Grid
 * when the template is applied, and each button raises its own bubbling routed event when clicked.
 * Four dependency properties drive the buttons: two booleans toggle their visibility, and two
 * dictionary IDs choose tooltip text through App.ConfigText. The property-changed callbacks and
 * OnApplyTemplate call the same helpers, so a value set before the template exists takes effect
 * once the buttons are built. Tooltips are refreshed again on Loaded and whenever
 * App.ConfigLangChanged fires, and the handler is removed on Unloaded.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.ComponentModel;

namespace LorroTra
{
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class ButtonsComboBox : ComboBox
	{
		/// <summary>
		/// Runs once, before the first instance or static member is used. LicenseManager.Validate
		/// throws a LicenseException if the provider grants no license, so no ButtonsComboBox can
		/// be created without one.
		/// </summary>
		static ButtonsComboBox()
		{
			LicenseManager.Validate(typeof(ButtonsComboBox));
		}

		#region Button Controls
		/// <summary>
		/// Both buttons stay null until OnApplyTemplate finds a Grid in the template. Every helper
		/// below checks for null, so properties set earlier only take effect after the buttons
		/// exist.
		/// </summary>
		private ImageButtonCtrl btnClear = null;
		private ImageButtonCtrl btnEdit = null;
		/// <summary>
		/// Raised with this control as the source and bubbling, so handlers on ancestors receive
		/// them as well.
		/// </summary>
		public static readonly RoutedEvent ClearButtonClickedEvent = EventManager.RegisterRoutedEvent("ClearButtonClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ButtonsComboBox));
		public static readonly RoutedEvent EditButtonClickedEvent = EventManager.RegisterRoutedEvent("EditButtonClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ButtonsComboBox));

		public event RoutedEventHandler ClearButtonClicked
		{
			add { AddHandler(ClearButtonClickedEvent, value); }
			remove { RemoveHandler(ClearButtonClickedEvent, value); }
		}
		public event RoutedEventHandler EditButtonClicked
		{
			add { AddHandler(EditButtonClickedEvent, value); }
			remove { RemoveHandler(EditButtonClickedEvent, value); }
		}
		#endregion

		#region Dependency Properties
		public bool ClearButtonVisible
		{
			get { return (bool)GetValue(ClearButtonVisibleProperty); }
			set { SetValue(ClearButtonVisibleProperty, value); }
		}
		/// <summary>
		/// Defaults to false, so the button starts collapsed. The callback applies later changes to
		/// a button that already exists.
		/// </summary>
		public static readonly DependencyProperty ClearButtonVisibleProperty =
			DependencyProperty.Register("ClearButtonVisible", typeof(bool), typeof(ButtonsComboBox),
				new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsArrange,
					new PropertyChangedCallback(OnClearButtonVisibleChanged), null));

		public bool EditButtonVisible
		{
			get { return (bool)GetValue(EditButtonVisibleProperty); }
			set { SetValue(EditButtonVisibleProperty, value); }
		}
		public static readonly DependencyProperty EditButtonVisibleProperty =
			DependencyProperty.Register("EditButtonVisible", typeof(bool), typeof(ButtonsComboBox),
				new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsArrange,
					new PropertyChangedCallback(OnEditButtonVisibleChanged), null));

		public String ClearButtonToolTipDictionaryID
		{
			get { return (String)GetValue(ClearButtonToolTipDictionaryIDProperty); }
			set { SetValue(ClearButtonToolTipDictionaryIDProperty, value); }
		}
		/// <summary>
		/// The empty default means the button has no tooltip until an ID is set.
		/// </summary>
		public static readonly DependencyProperty ClearButtonToolTipDictionaryIDProperty =
			DependencyProperty.Register("ClearButtonToolTipDictionaryID", typeof(String), typeof(ButtonsComboBox),
				new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsArrange,
					new PropertyChangedCallback(OnClearButtonToolTipDictionaryIDChanged), null));

		public String EditButtonToolTipDictionaryID
		{
			get { return (String)GetValue(EditButtonToolTipDictionaryIDProperty); }
			set { SetValue(EditButtonToolTipDictionaryIDProperty, value); }
		}
		public static readonly DependencyProperty EditButtonToolTipDictionaryIDProperty =
			DependencyProperty.Register("EditButtonToolTipDictionaryID", typeof(String), typeof(ButtonsComboBox),
				new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsArrange,
					new PropertyChangedCallback(OnEditButtonToolTipDictionaryIDChanged), null));
		#endregion

		#region Private functions
        /// <summary>
        /// Uses Collapsed rather than Hidden, so a hidden button gives up its 16 px slot in the
        /// DockPanel and the content gets that width.
        /// </summary>
        private void ReAssignClearButtonVisibility()
		{
			if (this.btnClear != null) btnClear.Visibility = this.ClearButtonVisible ? Visibility.Visible : Visibility.Collapsed;
		}

        private void ReAssignEditButtonVisibility()
		{
			if (this.btnEdit != null) btnEdit.Visibility = this.EditButtonVisible ? Visibility.Visible : Visibility.Collapsed;
        }

		private void RaiseClearButton()
		{
			RoutedEventArgs args = new RoutedEventArgs(ClearButtonClickedEvent, this);
			RaiseEvent(args);
		}

		private void RaiseEditButton()
		{
			RoutedEventArgs args = new RoutedEventArgs(EditButtonClickedEvent, this);
			RaiseEvent(args);
		}

		/// <summary>
		/// Resolves the ID through App.ConfigText on every call, so the tooltip follows the current
		/// language. When the ID fails the emptiness check, the tooltip is removed instead.
		/// </summary>
		private void ReTranslateClearButton()
		{
			if (this.btnClear != null)
			{
				if (!LorroTra.X.String.IsEmpty(this.ClearButtonToolTipDictionaryID)) this.btnClear.ToolTip = App.ConfigText(this.ClearButtonToolTipDictionaryID);
				else this.btnClear.ToolTip = null;
			}
		}

		private void ReTranslateEditButton()
		{
			if (this.btnEdit != null)
			{
				if (!LorroTra.X.String.IsEmpty(this.EditButtonToolTipDictionaryID)) btnEdit.ToolTip = App.ConfigText(this.EditButtonToolTipDictionaryID);
				else this.btnEdit.ToolTip = null;
			}
		}

		#endregion

		#region PropertyChanged

		/// <summary>
		/// The cast holds because the properties are registered with ButtonsComboBox as owner type.
		/// These callbacks only forward to the instance helpers.
		/// </summary>
		private static void OnEditButtonVisibleChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			ButtonsComboBox btnco = (ButtonsComboBox)o;
			btnco.ReAssignEditButtonVisibility();
		}

		private static void OnClearButtonVisibleChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			ButtonsComboBox btnco = (ButtonsComboBox)o;
			btnco.ReAssignClearButtonVisibility();
		}

		private static void OnEditButtonToolTipDictionaryIDChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			ButtonsComboBox btnco = (ButtonsComboBox)o;
			btnco.ReTranslateEditButton();
		}

		private static void OnClearButtonToolTipDictionaryIDChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			ButtonsComboBox btnco = (ButtonsComboBox)o;
			btnco.ReTranslateClearButton();
		}

		#endregion

		/// <summary>
		/// After the base template is applied, moves the template's ContentPresenter into a new
		/// DockPanel with the two buttons docked to the right. It then syncs visibility and
		/// tooltips from the current property values.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Subscribes while the control is loaded and unsubscribes when it is unloaded. Applying
			// the template more than once keeps a single handler.
			App.ConfigLangChanged -= new LanguageChangedDelegate(App_OnLanguageChanged);
			App.ConfigLangChanged += new LanguageChangedDelegate(App_OnLanguageChanged);
			this.Loaded -= new RoutedEventHandler(ButtonsComboBox_Loaded);
			this.Loaded += new RoutedEventHandler(ButtonsComboBox_Loaded);
			this.Unloaded -= new RoutedEventHandler(ButtonsComboBox_Unloaded);
			this.Unloaded += new RoutedEventHandler(ButtonsComboBox_Unloaded);

			// If no Grid is found, no buttons are built, and the four calls at the end change
			// nothing.
			Grid dropDownBoxGrid = LorroTra.X.UI.FindChildOfType<Grid>(this);
			if (dropDownBoxGrid != null)
			{
				// LastChildFill makes the child added last, the moved ContentPresenter, take all
				// space left of the docked items.
				DockPanel contentBorderDockPanel = new DockPanel();
				contentBorderDockPanel.LastChildFill = true;
				contentBorderDockPanel.VerticalAlignment = VerticalAlignment.Center;
				contentBorderDockPanel.HorizontalAlignment = HorizontalAlignment.Stretch; ;

				// An empty border that only draws a 1 px light-gray line on its right side. Docked
				// first, it sits at the far right, with Clear to its left and Edit to the left of
				// Clear.
				Border buttonsBorder = new Border();
				buttonsBorder.BorderBrush = Brushes.LightGray;
				buttonsBorder.BorderThickness = new Thickness(0, 0, 1, 0);
				buttonsBorder.VerticalAlignment = VerticalAlignment.Stretch;
				buttonsBorder.Margin = new Thickness(7, 3, 3, 3);
				DockPanel.SetDock(buttonsBorder, Dock.Right);
				contentBorderDockPanel.Children.Add(buttonsBorder);

				btnClear = new ImageButtonCtrl();
				btnClear.Width = 16;
				btnClear.Height = 16;
				btnClear.MinWidth = 16;
				btnClear.MinHeight = 16;
				btnClear.VerticalAlignment = VerticalAlignment.Center;
				try
				{
					// Each image lookup has its own try, because FindResource throws when a key is
					// missing. A missing or non-BitmapImage resource leaves only that image state
					// unset while the other images still load.
					object resObj = this.FindResource("ImgClearUpName");
					if (resObj != null && resObj is BitmapImage) btnClear.ImageUp = resObj as BitmapImage;
				}
				catch
				{
					// Ignored
				}
				try
				{
					object resObj = this.FindResource("ImgClearDownName");
					if (resObj != null && resObj is BitmapImage) btnClear.ImageDown = resObj as BitmapImage;
				}
				catch
				{
					// Ignored
				}
				try
				{
					object resObj = this.FindResource("ImgClearOverName");
					if (resObj != null && resObj is BitmapImage) btnClear.ImageOver = resObj as BitmapImage;
				}
				catch
				{
					// Ignored
				}
				DockPanel.SetDock(btnClear, Dock.Right);
				// Button clicks are turned into this control's routed events, so consumers
				// subscribe on the combo box and not on the internal buttons.
				btnClear.Click += new RoutedEventHandler(btnClear_Click);
				contentBorderDockPanel.Children.Add(btnClear);

				btnEdit = new ImageButtonCtrl();
				btnEdit.Width = 16;
				btnEdit.Height = 16;
				btnEdit.MinWidth = 16;
				btnEdit.MinHeight = 16;
				btnEdit.VerticalAlignment = VerticalAlignment.Center;
				try
				{
					object resObj = this.FindResource("ImgEditUpName");
					if (resObj != null && resObj is BitmapImage) btnEdit.ImageUp = resObj as BitmapImage;
				}
				catch
				{
					// Ignored
				}
				try
				{
					object resObj = this.FindResource("ImgEditDownName");
					if (resObj != null && resObj is BitmapImage) btnEdit.ImageDown = resObj as BitmapImage;
				}
				catch
				{
					// Ignored
				}
				try
				{
					object resObj = this.FindResource("ImgEditOverName");
					if (resObj != null && resObj is BitmapImage) btnEdit.ImageOver = resObj as BitmapImage;
				}
				catch
				{
					// Ignored
				}
				DockPanel.SetDock(btnEdit, Dock.Right);
				btnEdit.Click += new RoutedEventHandler(btnEdit_Click);
				contentBorderDockPanel.Children.Add(btnEdit);

				// The ContentPresenter that shows the selected item must be removed from the Grid
				// before it is added to the DockPanel, because a visual can have only one parent.
				// Added last, it fills the remaining width.
				ContentPresenter cp = LorroTra.X.UI.FindChildOfType<ContentPresenter>(dropDownBoxGrid);
				if (cp != null)
				{
					dropDownBoxGrid.Children.Remove(cp);
					contentBorderDockPanel.Children.Add(cp);
				}

				// Added without a row or column, so it sits in cell 0,0. As the last child, it
				// draws above the Grid's earlier children.
				dropDownBoxGrid.Children.Add(contentBorderDockPanel);
			}
			// Applies property values that may have been set before the buttons existed.
			ReAssignClearButtonVisibility();
			ReTranslateClearButton();
			ReAssignEditButtonVisibility();
			ReTranslateEditButton();
		}

		private void btnEdit_Click(object sender, RoutedEventArgs e)
		{
			RaiseEditButton();
		}

		private void btnClear_Click(object sender, RoutedEventArgs e)
		{
			RaiseClearButton();
		}

		/// <summary>
		/// Subscribes again because Unloaded removed the handler, and removing first keeps a single
		/// handler if Loaded fires more than once. Tooltips are refreshed because the language may
		/// have changed while the control was unloaded.
		/// </summary>
		private void ButtonsComboBox_Loaded(object sender, RoutedEventArgs e)
		{
			App.ConfigLangChanged -= new LanguageChangedDelegate(App_OnLanguageChanged);
			App.ConfigLangChanged += new LanguageChangedDelegate(App_OnLanguageChanged);
			ReTranslateClearButton();
			ReTranslateEditButton();
		}

		/// <summary>
		/// Removes the handler, so a control that is unloaded no longer reacts to language changes.
		/// </summary>
		private void ButtonsComboBox_Unloaded(object sender, RoutedEventArgs e)
		{
			App.ConfigLangChanged -= new LanguageChangedDelegate(App_OnLanguageChanged);
		}

		/// <summary>
		/// Only the tooltips depend on the language; visibility does not.
		/// </summary>
		private void App_OnLanguageChanged(Lang newLang)
		{
			ReTranslateClearButton();
			ReTranslateEditButton();
		}
	}
}

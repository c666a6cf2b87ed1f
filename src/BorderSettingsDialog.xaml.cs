/*
 * Shows a preview border, and optionally a text block, sized to the given bounds and edited
 * through two property grids. Each property change in either grid calls UpdateControl, which
 * applies both settings objects to the preview and redraws it. The grids are bound on Loaded, so
 * callers use the four-argument constructor and read BorderSettings and TextBlockSettings after
 * ShowDialog returns true.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
	public partial class BorderSettingsDialog : BaseWindow
	{
		/// <summary>
		/// Size of the preview border, applied on Loaded; with the parameterless constructor it
		/// stays default, so width and height become 0.
		/// </summary>
		private Rect m_Bounds;

		public BorderSettings BorderSettings
		{
			get;
			set;
		}

		public TextBlockSettings TextBlockSettings
		{
			get;
			set;
		}

		public BorderSettingsDialog()
		{
			BorderSettings = null;
			TextBlockSettings = null;

			InitializeComponent();
		}

		public BorderSettingsDialog(Rect bounds, BorderSettings borderSettings, TextBlockSettings textBlockSettings, Window owner)
			: this()
		{
			Owner = owner;
			m_Bounds = bounds;
			this.BorderSettings = LorroTra.X.Json.Clone<BorderSettings>(borderSettings);
			this.TextBlockSettings = LorroTra.X.Json.Clone<TextBlockSettings>(textBlockSettings);
		}

		public void InitializeStrings()
		{
			this.Title = App.Title;

			this.btnCancel.Content = App.ConfigText("WEC_44");
			this.btnOK.Content = App.ConfigText("WCL_MSG_7");
		}

		public void UpdateControl()
		{
			if (this.BorderSettings != null)
			{
				this.BorderSettings.Set(border);
				border.InvalidateVisual();
			}
			if (this.TextBlockSettings != null)
			{
				this.TextBlockSettings.Set(textBlock);
				textBlock.InvalidateVisual();
			}
		}

		private void BaseWindow_Loaded(object sender, RoutedEventArgs e)
		{
			InitializeStrings();

			pgBorder.SelectedObject = this.BorderSettings;

			// Without text settings the preview text block and its grid are hidden, and
			// UpdateControl skips them.
			if (this.TextBlockSettings == null)
			{
				this.textBlock.Visibility = Visibility.Collapsed;
				this.pgTextBlock.Visibility = Visibility.Collapsed;
			}
			else
			{
				pgTextBlock.SelectedObject = this.TextBlockSettings;
			}

			this.border.Width = m_Bounds.Width;
			this.border.Height = m_Bounds.Height;
		}

		private void pgTextBlock_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			UpdateControl();
		}

		private void pgTextBlock_PropertyValueChanged(object sender, Xceed.Wpf.Toolkit.PropertyGrid.PropertyValueChangedEventArgs e)
		{
			UpdateControl();
		}

		private void pgBorder_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			UpdateControl();
		}

		private void pgBorder_PropertyValueChanged(object sender, Xceed.Wpf.Toolkit.PropertyGrid.PropertyValueChangedEventArgs e)
		{
			UpdateControl();
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes a dialog shown with ShowDialog and makes it return true;
			// Cancel only closes, so ShowDialog returns false.
			DialogResult = true;
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
	}
}

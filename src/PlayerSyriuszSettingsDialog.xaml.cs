/*
 * Dialog that edits player settings in the property grid pgSyriusz while the syriuszPlayer control
 * previews them. The full constructor stores Json.Clone results of the passed settings and border
 * and exposes them through Syriusz and Border. On load it sets the texts, binds the grid to
 * Syriusz, sizes the preview to Bounds and refreshes it. Each grid change calls UpdateControl
 * again, which pushes Syriusz into the preview.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using LorroTra.X;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace LorroTra
{
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public partial class PlayerSyriuszSettingsDialog : BaseWindow
	{
		static PlayerSyriuszSettingsDialog()
		{
			LicenseManager.Validate(typeof(PlayerSyriuszSettingsDialog));
		}

		Rect _bounds = Rect.Empty;
		public Rect Bounds
		{
			get { return _bounds; }
			set { _bounds = value; }
		}

		PlayerSyriuszSettings _syriusz = null;
		public PlayerSyriuszSettings Syriusz
		{
			get { return _syriusz; }
			set { _syriusz = value; }
		}

		BorderSettings _border = null;
		public BorderSettings Border
		{
			get {
				if(_border == null) _border = new BorderSettings();
				return _border;
			}

			set { _border = value; }
		}

		public PlayerSyriuszSettingsDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Chaining to this() runs InitializeComponent first, so the named controls exist before
		/// the rest of the setup.
		/// </summary>
		public PlayerSyriuszSettingsDialog(Rect bounds, PlayerSyriuszSettings syriusz, BorderSettings borderSettings, Window owner): this()
		{
			this.Owner = owner;
			this.Bounds = bounds;
			this.Syriusz = Json.Clone<PlayerSyriuszSettings>(syriusz);
			this.Border = Json.Clone<BorderSettings>(borderSettings);

			// Leaves a 5% margin on each side of the owner's monitor. For example, a width of 1920
			// gives Left 96 past the monitor's left edge and Width 1728. Without an owner, the XAML size and position stay.
			if(this.Owner != null)
			{
				var screenWorkArea = Screens.GetMonitorBounds(this.Owner);

				this.Left = screenWorkArea.Left + screenWorkArea.Width * 0.05;
				this.Top = screenWorkArea.Top + screenWorkArea.Height * 0.05;
				this.Width = screenWorkArea.Width * 0.9;
				this.Height = screenWorkArea.Height * 0.9;
			}
		}

		public void InitializeStrings()
		{
			this.Title = App.Title;
			btnCancel.Content = App.ConfigText("Cancel");
			btnOK.Content = App.ConfigText("OK");
			this.tbZoom.Text = App.ConfigText("Zoom");
		}

		public void UpdateControl()
		{
			if(this.syriuszPlayer != null)
				this.syriuszPlayer.UpdatePlayer(this.Syriusz);
		}

		private void BaseWindow_Loaded(object sender, RoutedEventArgs e)
		{
			InitializeStrings();

			// The grid edits the Syriusz object directly, so each later UpdateControl shows the
			// current edits.
			this.pgSyriusz.SelectedObject = this.Syriusz;
			
			// The preview takes the size of the passed bounds, not the size of the dialog.
			this.syriuszPlayer.Width = this.Bounds.Width;
			this.syriuszPlayer.Height = this.Bounds.Height;

			UpdateControl();
		}

		private void pgSyriusz_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			UpdateControl();
		}

		private void pgSyriusz_PropertyValueChanged(object sender, Xceed.Wpf.Toolkit.PropertyGrid.PropertyValueChangedEventArgs e)
		{
			UpdateControl();
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult on a window opened with ShowDialog closes it and makes
			// ShowDialog return true.
			this.DialogResult = true;
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			// Closing without setting DialogResult makes ShowDialog return false.
			this.Close();
		}

		private void BtnZoomReset_Click(object sender, RoutedEventArgs e)
		{
			this.zoomSlider.Value = 1;
		}
	}
}

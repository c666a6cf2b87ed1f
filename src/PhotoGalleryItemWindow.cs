using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using LorroTra.X;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.Windows.Controls.Primitives;

namespace LorroTra
{
	/// <summary>
	/// The window to view full-screen photos in the photo gallery.
	/// </summary>
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public partial class PhotoGalleryItemWindow : AppDialog
	{
		private PhotoGalleryItem FPhoto;
		/// <summary>
		/// The photo to be displayed in this window. Must be specified.
		/// </summary>
		public PhotoGalleryItem Photo
		{
			get
			{
				return FPhoto;
			}
			set
			{
				FPhoto = value;
			}
		}
		/// <summary>
		/// Class Constructor.
		/// </summary>
		public PhotoGalleryItemWindow()
			: base()
		{
			InitializeComponent();
			FPhoto = null;
		}
		static PhotoGalleryItemWindow()
		{
			LicenseManager.Validate(typeof(PhotoGalleryItemWindow));
		}
		/// <summary>
		/// Class Constructor.
		/// </summary>
		/// <param name="photo">The photo to be displayed in this window. Must be specified.</param>
		public PhotoGalleryItemWindow(PhotoGalleryItem photo)
			: this()
		{
			Photo = photo;
		}
		/// <summary>
		/// Sets the dialog title.
		/// </summary>
		public void SetTitle()
		{
			string title = null;
			if (Photo != null) title = Photo.Title;
			if (X.String.IsEmpty(title)) title = App.Title;
			dlgTitle.Caption = title;
		}
		/// <summary>
		/// Loads the image into the dialog.
		/// </summary>
		public bool SetImage()
		{
			if (Photo == null) return false;
			// A missing file leaves the image empty, and the dialog still opens with only its
			// title.
			if (!IO.FileExists(Photo.FilePath)) return false;
			try
			{
				BitmapImage bi = Imaging.LoadBitmapImageFromFile(Photo.FilePath, false);
                // A null result counts as failure, just like an exception.
                if (bi == null) return false;
				imgPhoto.Source = bi;
				return true;
			}
			catch (Exception exc)
			{
				// Load errors are reported and turned into false so the dialog stays usable.
				App.ReportException(exc);
				return false;
			}
		}
		/// <summary>
		/// Opens the dialog with the image preview.
		/// </summary>
		/// <param name="owner">The dialog owner.</param>
		/// <param name="photo">The photo to be displayed in this window. Must be specified.</param>
		static public void Execute(Window owner, PhotoGalleryItem photo)
		{
			PhotoGalleryItemWindow dlg = new PhotoGalleryItemWindow(photo);
			dlg.Owner = owner;
			dlg.ShowDialog();
		}
		private void Title_PreviewMouseLeftButtonDown(Object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// Dragging the title bar moves the dialog, which has no system frame to drag.
			DragMove();
		}
		private void AppDialog_Loaded(Object sender, System.Windows.RoutedEventArgs e)
		{
			if (Owner != null)
			{
				// Caps the dialog at 90% of the owner, e.g. a 1920x1080 owner gives at most
				// 1728x972, so it never covers the owner fully.
				this.MaxWidth = Owner.ActualWidth * 0.9;
				this.MaxHeight = Owner.ActualHeight * 0.9;
			}
			// Title and image are applied on Loaded, after Photo has been assigned by the
			// constructor.
			SetTitle();
			SetImage();
		}
		private void btnClose_Click(Object sender, System.Windows.RoutedEventArgs e)
		{
			// Setting DialogResult closes the modal dialog opened by ShowDialog in Execute.
			DialogResult = true;
		}
	}
}

/*
 * Holds the placement and border shadow of a photo on a postcard, shown in a property grid with
 * localized names grouped into a size-and-location category and a border category. A new instance
 * sits at 0,0 with a 100 by 100 size and a z-index of 0. The shadow settings are created on first
 * read.
 */
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
namespace LorroTra
{
	using System;
	using System.ComponentModel;
	using System.Windows.Controls;

	using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

	using LorroTra; 
	using LorroTra.X;

	[LicenseProvider(typeof(Protection.LicenseProvider))]
	[LocalizedDisplayName("Attribute.PostcardPhotoSettings.DisplayName")]
	public class PostcardPhotoSettings
	{
		/// <summary>
		/// PropertyOrder sorts the grid rows, so ZIndex (order 1) appears before Left, Top, Width
		/// and Height (orders 2 to 5).
		/// </summary>
		[LocalizedCategory("Attribute.PostcardTextSettings.SizeLocationCategory")]
		[LocalizedDisplayName("Attribute.PostcardTextSettings.LeftDisplayName")]
		[PropertyOrder(2)]
		public double Left { get; set; }
		[LocalizedCategory("Attribute.PostcardTextSettings.SizeLocationCategory")]
		[LocalizedDisplayName("Attribute.PostcardTextSettings.TopDisplayName")]
		[PropertyOrder(3)]
		public double Top { get; set; }
		[LocalizedDisplayName("Attribute.PostcardTextSettings.WidthDisplayName")]
		[LocalizedCategory("Attribute.PostcardTextSettings.SizeLocationCategory")]
		[PropertyOrder(4)]
		public double Width { get; set; }
		[LocalizedCategory("Attribute.PostcardTextSettings.SizeLocationCategory")]
		[LocalizedDisplayName("Attribute.PostcardTextSettings.HeightDisplayName")]
		[PropertyOrder(5)]
		public double Height { get; set; }
		[LocalizedCategory("Attribute.PostcardTextSettings.SizeLocationCategory")]
		[LocalizedDisplayName("Attribute.PostcardTextSettings.ZIndexDisplayName")]
		[PropertyOrder(1)]
		public int ZIndex { get; set; }
		/// <summary>
		/// ExpandableObject lets the grid open the nested shadow settings in place.
		/// </summary>
		[LocalizedCategory("Attribute.PostcardTextSettings.BorderCategory")]
		[LocalizedDisplayName("Attribute.PostcardTextSettings.BorderDropShadowDisplayName")]
		[ExpandableObject]
		public DropShadowSettings BorderDropShadow
		{
			get
			{
				// Because the object is created on demand, the getter never returns null, even
				// after null was assigned.
				if (borderDropShadow == null) borderDropShadow = new DropShadowSettings();
				return borderDropShadow;
			}
			set { borderDropShadow = value; }
		}

		public PostcardPhotoSettings()
		{
			Left = 0;
			Top = 0;
			Width = 100;
			Height = 100;
			ZIndex = 0;

			borderDropShadow = null;
		}

		/// <summary>
		/// Runs once, before the type is first used, and checks the license for this type.
		/// </summary>
		static PostcardPhotoSettings()
		{
			LicenseManager.Validate(typeof(PostcardPhotoSettings));
		}

		DropShadowSettings borderDropShadow = null;
	}
}

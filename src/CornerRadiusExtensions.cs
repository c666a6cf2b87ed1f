/*
 * Supplies an extension that returns the largest of a CornerRadius's four corner values, and a
 * static constructor runs a license check before the class is first used.
 */
using System.ComponentModel;
using System.Windows;

namespace LorroTra
{
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public static class CornerRadiusExtensions
	{
		static CornerRadiusExtensions()
		{
			LicenseManager.Validate(typeof(CornerRadiusExtensions));
		}

		public static double MaxCorner(this CornerRadius corner)
		{
			var max = corner.BottomLeft;
			if (corner.BottomRight > max) max = corner.BottomRight;
			if (corner.TopLeft > max) max = corner.TopLeft;
			if (corner.TopRight > max) max = corner.TopRight;
			return max;
		}
 
	}
}

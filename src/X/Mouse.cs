/*
 * Returns the current cursor position from Windows Forms converted into a WPF Point, and validates
 * the license once before first use.
 */
namespace LorroTra.X
{
	using System.ComponentModel;
	using System.Net.NetworkInformation;
	using System.Runtime.CompilerServices;
	using System.Windows;

	using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
	
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public static class Mouse
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		static Mouse()
		{
			LicenseManager.Validate(typeof(Mouse));
		}
		
		public static Point MousePosition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Screen coordinates come as integers, and they widen to doubles without loss.
				var pos = System.Windows.Forms.Control.MousePosition;
				return new Point(pos.X, pos.Y);
			}
		}
	}
}

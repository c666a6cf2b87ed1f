/*
 * Plain settings holders that are edited through a property grid. OpacitySettings keeps an enabled
 * flag and two opacity values, both starting at 1.0. MenuButtonBorderSettings groups one
 * BorderSettings per button state and creates each on first read; its grid attributes fix their
 * order and their custom editor. Margins stores four float sides and derives the horizontal and
 * vertical totals. None of these types raise change notifications, and each validates its license
 * in a static constructor that runs once before first use.
 */
namespace LorroTra
{
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
	
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class OpacitySettings
	{
		bool enabled;
		double defaultValue;
		double activeValue;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OpacitySettings()
		{
			enabled = false;
			defaultValue = 1.0;
			activeValue = 1.0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static OpacitySettings()
		{
			// LicenseManager.Validate throws when no valid license is granted. A throw here fails
			// type initialization, and every later use of the type fails as well.
			LicenseManager.Validate(typeof(OpacitySettings));
		}
		
		public bool Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return enabled; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { enabled = value; }
		}

		public double DefaultValue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return defaultValue; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { defaultValue = value; }
		}

		public double ActiveValue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return activeValue; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { activeValue = value; }
		}  
	}

	[LicenseProvider(typeof(Protection.LicenseProvider))]
	[LocalizedDescription("Attribute.MenuButtonBorderSettings.DisplayName")] 
	public class MenuButtonBorderSettings 
	{  
		BorderSettings @default;
		BorderSettings pressed;
		BorderSettings over;
		BorderSettings disabled;

		/// <summary>
		/// ExpandableObject lets the grid unfold the nested settings. PropertyOrder 1 to 4 lists
		/// the states as Default, Pressed, Over, Disabled.
		/// </summary>
		[Editor(typeof(BorderSettingsEditor), typeof(BorderSettingsEditor))]
		[ExpandableObject]
		[LocalizedDescription("Attribute.Common.ButtonStateDefaultDisplayName")]
		[PropertyOrder(1)]
		public BorderSettings Default
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Assigning null through the setter is allowed, because the next read replaces it
				// with a new BorderSettings and the grid always gets an object.
				if (@default == null) @default = new BorderSettings();
				return @default;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				@default = value;
			}
		} 


		[Editor(typeof(BorderSettingsEditor), typeof(BorderSettingsEditor))]
		[ExpandableObject]
		[LocalizedDescription("Attribute.Common.ButtonStatePressedDisplayName")]
		[PropertyOrder(2)]
		public BorderSettings Pressed
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (pressed == null) pressed = new BorderSettings();
				return pressed;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				pressed = value;
			}
		}

		[Editor(typeof(BorderSettingsEditor), typeof(BorderSettingsEditor))]
		[ExpandableObject]
		[LocalizedDescription("Attribute.Common.ButtonStateOverDisplayName")]
		[PropertyOrder(3)]
		public BorderSettings Over
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (over == null) over = new BorderSettings();
				return over;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				over = value;
			}
		}

		[Editor(typeof(BorderSettingsEditor), typeof(BorderSettingsEditor))]
		[ExpandableObject]
		[LocalizedDescription("Attribute.Common.ButtonStateDisabledDisplayName")]
		[PropertyOrder(4)]
		public BorderSettings Disabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (disabled == null) disabled = new BorderSettings();
				return disabled;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				disabled = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// Builds the row text through String.Format from the display name held in
			// configuration.
			return String.Format("Строка[{0}]", App.ConfigText("Attribute.MenuButtonBorderSettings.DisplayName"));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MenuButtonBorderSettings()
		{
			// All four start null, and the getters fill them on demand.
			@default = null;
			pressed = null;
			over = null;
			disabled = null;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		static MenuButtonBorderSettings()
		{
			LicenseManager.Validate(typeof(MenuButtonBorderSettings));
		}
	}
 
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class Margins
	{
		float left;
		float right;
		float top;
		float bottom;

		public float Left { 
			[MethodImpl(MethodImplOptions.NoInlining)] 
			get { return left; }
			[MethodImpl(MethodImplOptions.NoInlining)] 
			set { left = value; }
		} 

		public float Right
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)] 
			get { return right; } 
			[MethodImpl(MethodImplOptions.NoInlining)] 
			set { right = value; } 
		}
 
		public float Top 
		{
			[MethodImpl(MethodImplOptions.NoInlining)] 
			get { return top; } 
			[MethodImpl(MethodImplOptions.NoInlining)] 
			set { top = value; } 
		}

		public float Bottom 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)] 
			get { return bottom; } 
			[MethodImpl(MethodImplOptions.NoInlining)] 
			set { bottom = value; } 
		}

		public float Horizontal 
		{
			// Sum of the two sides, recomputed on each read; for example, Left 5 and Right 7 give
			// 12.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return left + right; }
		} 

		public float Vertical
		{ 
			// For example, Top 3 and Bottom 4 give 7.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return top + bottom; } 
		}
 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Margins()
		{
			// All sides start at zero, so both totals also start at zero.
			left = 0;
			right = 0;
			top = 0;
			bottom = 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static Margins()
		{
			LicenseManager.Validate(typeof(Margins));
		}
	}
}

/*
 * Stores the parameters of a radial gradient in plain serializable form and builds a WPF
 * RadialGradientBrush from them on request. Each GradientColors key is a stop offset, paired with
 * the color at that offset.
 */
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning restore 1587 // XML comment is not placed on a valid language element
namespace LorroTra
{
	using LorroTra; 
	using LorroTra.X; 

	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Media;

	using Newtonsoft.Json;

	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class RadialGradientSettings
	{
		public Dictionary<double, Color> GradientColors { get; set; }
		public Point GradientOrigin { get; set; }
		public Point Center { get; set; }
		public double RadiusX { get; set; }
		public double RadiusY { get; set; }

		/// <summary>
		/// The brush is derived data, so it is kept out of the grid and JSON. Each read builds a
		/// fresh brush: for example, {0: White, 1: Black} gives two stops, at offsets 0 and 1.
		/// </summary>
		[Browsable(false), JsonIgnore]
		public RadialGradientBrush Brush
		{
			get
			{
				RadialGradientBrush Result = new RadialGradientBrush
				{
					GradientOrigin = GradientOrigin,
					Center = Center,
					RadiusX = RadiusX,
					RadiusY = RadiusY
				};

				double offset;
				foreach(double key in GradientColors.Keys)
				{
					offset = (double) key;
					Result.GradientStops.Add(new GradientStop(GradientColors[offset], offset));
				}

				return Result;
			}
		}

		public override string ToString()
		{
			// Returns configured text instead of the type name.
			return App.ConfigText("RadialGradientSettings.ToString");
		}

		public RadialGradientSettings()
		{
			GradientColors = new Dictionary<double, Color>();
			GradientOrigin = new Point();
			Center = new Point();
			RadiusX = 0;
			RadiusY = 0;
		}

		static RadialGradientSettings()
		{
			LicenseManager.Validate(typeof(RadialGradientSettings));
		}
	}
}

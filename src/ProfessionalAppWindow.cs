/*
 * Defines the professional-mode application window: an AppWindow subclass whose only members are a
 * constructor and a static license check.
 */
using System.Windows;
using System.IO.Pipes;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Microsoft.Win32;
using System.ComponentModel;
using System.Diagnostics.PerformanceData;
using System.Runtime.InteropServices.ComTypes;

using System.Windows.Controls;
using System.Windows.Media.Animation;

using System.Windows.Threading;
using System.Security.Principal;
using LorroTra.X;

namespace LorroTra
{
	/// <summary>
	/// Professional mode application window.
	/// </summary>
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class ProfessionalAppWindow : AppWindow
	{
		/// <summary>
		/// Class Constructor.
		/// </summary>
		public ProfessionalAppWindow()
			: base()
		{
		}

		static ProfessionalAppWindow()
		{
			// Runs once, before the type is first used; if Validate throws a LicenseException, it
			// surfaces as a TypeInitializationException and the window cannot be created.
			LicenseManager.Validate(typeof(ProfessionalAppWindow));
		}
	}
}

using System.Windows;
using System.Windows.Controls;

using System.ComponentModel;
#if TRIAL
#endif

namespace LorroTra {
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class ReadMailParams {
		static ReadMailParams() {
			LicenseManager.Validate(typeof(ReadMailParams));
		}

		public ReadMailParams() {
#if TRIAL 
			LicFile.Verify(); 
#endif
		}
	}
}

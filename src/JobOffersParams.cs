namespace LorroTra {
	using System.ComponentModel;

	/// <summary>************************************************************** 
	/// Parametros de ofertas de empleo.
	/// *************************************************************</summary>
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class JobOffersParams {
	}
}

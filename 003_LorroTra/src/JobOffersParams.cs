namespace LorroTra {
	using System.ComponentModel;

	/// <summary>************************************************************** 
	/// Parametros de ofertas de empleo.
	/// *************************************************************</summary>
	[LicenseProvider(typeof(Lc))]
	public class JobOffersParams {
	}
}

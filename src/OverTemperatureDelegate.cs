namespace LorroTra
{
	/// <summary>
	/// Raised by TemperatureManager when the CPU stays above its limit (the temperature).
	/// </summary>
	public delegate void OverTemperatureDelegate(object sender, int temperature);
}

namespace LorroTra
{
	/// <summary>
	/// A kiosk's reply to a LAN message, packed as JSON into the reply zip: whether it succeeded,
	/// a number (the click count), a text (a serialized DataSet) and a screen capture (Base64).
	/// </summary>
	public class LanResult
	{
		public bool Result { get ; set ; } = false;
		public int IntResult { get ; set ; } = 0;
		public string StringResult { get ; set ; } = null;
		public string Image { get ; set ; } = null;
	}
}
